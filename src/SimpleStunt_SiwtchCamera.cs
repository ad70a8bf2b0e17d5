/*
 * When the Player enters, slows time to half speed and turns on child 0 as a camera following the
 * player. After a random delay it restores normal time and hides that camera.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SimpleStunt_SiwtchCamera : MonoBehaviour 
{





	private void OnTriggerEnter(Collider col)
	{

		if (col.transform.CompareTag ("Player")) {
			Debug.Log ("lordetec--SimpleStunt_SiwtchCamera--OnTriggerEnter");


			Time.timeScale = 0.5f;
			transform.GetChild (0).gameObject.SetActive (true);
			transform.GetChild (0).GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().target = col.transform;


			StartCoroutine (delayedCameraDisabled ());


		}



	}
	private IEnumerator delayedCameraDisabled()
	{
		// WaitForSeconds counts scaled time, so at timeScale 0.5 this 1–2 second wait lasts about
		// 2–4 real seconds.
		yield return new WaitForSeconds (UnityEngine.Random.Range (1f,2f));
		Time.timeScale = 1f;
		transform.GetChild (0).gameObject.SetActive (false);


	}
}
