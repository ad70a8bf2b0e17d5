/*
 * Sends any car that enters this trigger back to CheckPointStart. A car counts when it carries
 * RCC_CarControllerV3, and the Player-tagged car also gets a log line and an Android toast.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RespawnCheckPoint : MonoBehaviour {

	public Transform CheckPointStart;



	public void OnTriggerEnter(Collider other){

		if (other.GetComponent<RCC_CarControllerV3> ()) {
			StartCoroutine (DelayedRespawn (other.gameObject));
			if (other.GetComponent<RCC_CarControllerV3> ().CompareTag ("Player")) {
			
				Debug.Log("lordetec--RespawnCheckPoint--失败掉坑了:");
				toastText("注意合理使用氮气或升级赛车哦!");
			}


		}



	}
	IEnumerator DelayedRespawn(GameObject temp)
	{



		// Random.Range with int arguments excludes the maximum, so the x offset is -2, -1, 0 or 1,
		// and the car is dropped 2 units above the checkpoint.
		temp.transform.position = new Vector3 (CheckPointStart.position.x+UnityEngine.Random.Range(-2,2), CheckPointStart.position.y+2f, CheckPointStart.position.z);
		temp.transform.eulerAngles = new Vector3 (CheckPointStart.eulerAngles.x, CheckPointStart.eulerAngles.y,CheckPointStart.eulerAngles.z);
		// The body is kept kinematic for a short wait so physics does not act on it right after
		// the teleport.
		temp.GetComponent<Rigidbody> ().isKinematic = true;
		yield return new WaitForSeconds(0.01f);
		temp.GetComponent<Rigidbody> ().isKinematic = false;

	}
	private void toastText(object str)
	{
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
		AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");

		// The toast is built and shown inside runOnUiThread on the current activity, which needs
		// an Android player.
		currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
			{
				AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", str.ToString());
				AndroidJavaObject javaObject = Toast.CallStatic<AndroidJavaObject>("makeText", context, javaString, Toast.GetStatic<int>("LENGTH_LONG"));
				javaObject.Call("show");
			}));
	}



}
