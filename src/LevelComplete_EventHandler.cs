/*
 * When a Player-tagged car enters this trigger, it is braked and steered, gameplay buttons hide, a
 * follow camera targets it, and the level-complete dialog opens four seconds later; other cars are
 * only braked.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Utility;

public class LevelComplete_EventHandler : MonoBehaviour {
	public GameObject levelCompleteCamera;
	void OnTriggerEnter(Collider col)
	{
		Debug.Log("sasa--LevelComplete_EventHandler--OnTriggerEnter");
		if(col.transform.CompareTag("Player")) {
			if(col.transform.GetComponent<RCC_CarControllerV3>()) {
				col.transform.GetComponent<RCC_CarControllerV3>().gasInput = 0;
				col.transform.GetComponent<RCC_CarControllerV3>().handbrakeInput = 1;
				col.transform.GetComponent<RCC_CarControllerV3>().steerInput = -1;
				Gameplay_Script_Handler.gsh.hide_all_game_play_buttons();
				levelCompleteCamera.SetActive(true);
				// Child 0 of the camera object must carry a SmoothFollow component.
				levelCompleteCamera.transform.GetChild(0).GetComponent<SmoothFollow>().target = col.transform.GetComponent<RCC_CarControllerV3>().gameObject.transform;
				
				StartCoroutine(delayedLevelComplete(col.transform.gameObject));
			}
		}
		else if(col.transform.GetComponent<RCC_CarControllerV3>()) {
			col.transform.GetComponent<RCC_CarControllerV3>().handbrakeInput = 1;
			// Integer Random.Range excludes the upper bound, so steer becomes -1 or 0, never 1.
			col.transform.GetComponent<RCC_CarControllerV3>().steerInput = Random.Range(-1,1);
		}
	}
	IEnumerator delayedLevelComplete(GameObject temp)
	{
		yield return new WaitForSeconds(4f);
		Gameplay_Script_Handler.gsh.level_complete_dailoug();
	}
}
