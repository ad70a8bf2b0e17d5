/*
 * Enabling the component downloads a newline-separated list of package identifiers, then one icon
 * per package, turning each icon into a sprite. Once loading is done, verifyTextures runs every
 * three seconds, cycling the attached Image through the sprites and reporting each package's first
 * impression. A click opens the store page for the package on show and reports a click. The sprite
 * list is static, so a later enable reuses it and goes straight to the rotation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

namespace TorteTo
{
public class CustomCrossPromo : MonoBehaviour {
	
	static string platform;
	static List<string> packages;
	static List<CustomSprite> promotionalSprites;
	string url;
	/// <summary>
	/// A value of -1 means nothing has been shown yet, and onClick ignores clicks until
	/// verifyTextures moves the index to 0.
	/// </summary>
	int currentPromotionIndex = -1;
	public bool is3DGame = false;

	/// <summary>
	/// Holds the packages whose impression has already been reported. start recreates it, so
	/// reporting begins again on each enable.
	/// </summary>
	List<string> packageCheck ;

	IEnumerator makeTextures()
	{
		for (int i=0; i<packages.Count; i ++)
		{
			if(is3DGame){
				url = "http://crosspromo.example/CrossPromotion/"+platform+"/icons/"+packages[i]+".png";
			}
			else
			{
				url = "http://crosspromo.example/CrossPromotion/2D/"+platform+"/icons/"+packages[i]+".png";
			}
			log(url);

			Texture2D icon = new Texture2D (4, 4, TextureFormat.Alpha8, false); 
			WWW www = new WWW(url);
			yield return www;

			if(www.error != null){
				Debug.Log("Error .. "+www.error);
				haltEverything = true;
			}
			else{
				log("Done.."+icon.texelSize);
				if(icon != null)
				{
					www.LoadImageIntoTexture(icon);
		
					// The running app's own package gets no sprite, so it never promotes itself.
					if(ApplicationPackage.Equals(packages[i]))
					{
					}
					else
						promotionalSprites.Add (new CustomSprite(icon,packages[i]));
				}
			}
		}	

		Debug.Log("Promotions"+promotionalSprites.Count);
		log("Packages::"+packages.Count);
		// The rotation starts only after every download has finished, including failed ones, which
		// add no sprite.
		InvokeRepeating ("verifyTextures", 3.0f, 3.0f);

	}

	IEnumerator start()
	{
		Debug.Log("CustomCrossPromoStarted..");

		platform = "Android";
		
		if(promotionalSprites == null)
			promotionalSprites = new List<CustomSprite> ();

		packageCheck = new List<string>();
	
		// A non-empty static list left from an earlier enable skips the download and only restarts
		// the rotation.
		if(promotionalSprites.Count == 0)
		{
			if(is3DGame){
				url = "http://crosspromo.example/CrossPromotion/"+platform+"/Settings/crossPromo.txt";
			}
			else
			{
				url	= "http://crosspromo.example/CrossPromotion/2D/"+platform+"/Settings/crossPromo.txt";
			}
			WWW www = new WWW(url);
			
			yield return www;

			if(www.error == null){
				// Splitting on both CR and LF and dropping empty entries handles CRLF text, so
				// "a\r\nb\r\n" gives [a, b].
				packages = new List<string>(www.text.Split (new string[]{"\r", "\n"}, StringSplitOptions.RemoveEmptyEntries));
				
				if(packages.Count > 0)
				StartCoroutine (makeTextures());
			} else {
				Debug.Log("Error .. "+www.error);
				haltEverything = true;
			}
  		}
		else InvokeRepeating ("verifyTextures", 3.0f, 3.0f);
	}

	void OnEnable () {
		StartCoroutine (start ());	//Method is not being called if you don't use this line.
	}

	void OnDisable () {
		// Stops the rotation; re-enabling starts start again, which schedules it anew. Before the
		// rotation is scheduled the icons are still downloading, so the partial list is dropped.
		if (!IsInvoking ("verifyTextures"))
			promotionalSprites.Clear ();
		CancelInvoke ("verifyTextures");
	}

	void verifyTextures()
	{
		try{
			// Wraps the index: with 3 sprites, after index 2 it resets to -1 and the increment
			// shows 0. With no sprites the index becomes 0, the indexing throws, and the outer
			// catch logs it.
			if(currentPromotionIndex >= promotionalSprites.Count - 1)	{
				currentPromotionIndex = -1;
			}

			currentPromotionIndex ++;
			log(currentPromotionIndex+string.Empty);

			GetComponent<Image> ().color = new Color (1, 1, 1, 1);
			GetComponent<Image> ().sprite = promotionalSprites [currentPromotionIndex]._sprite;
			log ("verifyTextures " + currentPromotionIndex + " SIZE" + promotionalSprites.Count);
			try{
				StartCoroutine(updateImpressionsCounter());
			}catch(Exception e){}

		} catch(Exception e) {Debug.Log ("Error in verifyTextures:"+e.ToString ());}
	}
	static bool haltEverything = false;
	void log(string msg)
	{		
	}

	public void onClick()
	{
		if (currentPromotionIndex < 0)
			return;
		try{
			StartCoroutine(updateClickCounter());
		}catch(Exception e){}
		Application.OpenURL("http://play.google.com/store/apps/details?id="+promotionalSprites[currentPromotionIndex]._package);

		try{
			ConsoliGSSUtills.logScreen("CustomCrossPromotionClicked");
		}catch(Exception e){}
	}

	public string ApplicationPackage;
	IEnumerator updateClickCounter()
	{
			string url = "http://crosspromo.example/ads_mgmt/controllers/set_ads_stats.php?package_id="+promotionalSprites[currentPromotionIndex]._package+"&click=1&impression=0";
			log(url);
			WWW stats = new WWW(url);
			yield return stats;
	}
	IEnumerator updateImpressionsCounter()
	{
		// The impression is reported only the first time a package is shown during this enable.
		if(!packageCheck.Contains(promotionalSprites[currentPromotionIndex]._package))
		{
			
			string url = "http://crosspromo.example/ads_mgmt/controllers/set_ads_stats.php?package_id="+promotionalSprites[currentPromotionIndex]._package+"&click=0&impression=1";
			log(url);
			WWW stats = new WWW(url);
			packageCheck.Add(promotionalSprites[currentPromotionIndex]._package);
			yield return stats;
		}
	}
}

class CustomSprite{
	public Sprite _sprite;
	public string _package;

	public CustomSprite(Texture2D tex, string package)
	{
		_sprite = Sprite.Create (tex,new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f,0.5f));
		_package = package;
	}
}

}
