/*
 * Runs a pre-race countdown. A camera flies from Target1 to Target2 to the Player while the shared
 * countdown text shows 3, 2, 1, then Go!. After that the camera is hidden, the text removed, and
 * the gameplay buttons and cars are enabled through Gameplay_Script_Handler.gsh. Being a
 * coroutine, it runs only when started with StartCoroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReadySetGo : MonoBehaviour {

	public GameObject Target1;
	public GameObject Target2;
	public GameObject Player;
	public GameObject Camera;



	public IEnumerator StartMoveCamera()
	{



		Camera.SetActive(true);
		gameObject.GetComponent<AudioSource>().Play();
		iTween.MoveTo(Camera, new Vector3(Target1.transform.position.x, Target1.transform.position.y, Target1.transform.position.z), 2f);
		Gameplay_Script_Handler.gsh.setGo_text.text = "3";
		// Each move is given 2 seconds, but the next one is issued 0.9 seconds later, so the
		// camera is still travelling when its target changes.
		yield return new WaitForSeconds (0.9f);
		iTween.MoveTo(Camera, new Vector3(Target2.transform.position.x, Target2.transform.position.y, Target2.transform.position.z), 2f);
		Gameplay_Script_Handler.gsh.setGo_text.text = "2";
		yield return new WaitForSeconds (0.9f);
		iTween.MoveTo(Camera, new Vector3(Player.transform.position.x, Player.transform.position.y, Player.transform.position.z), 2f);
		Gameplay_Script_Handler.gsh.setGo_text.text = "1";
		yield return new WaitForSeconds (0.9f);
		Gameplay_Script_Handler.gsh.setGo_text.text = "Go!";
		Gameplay_Script_Handler.gsh.setGo_text.resizeTextForBestFit = false;
		Gameplay_Script_Handler.gsh.setGo_text.fontSize = 65;
		Camera.SetActive(false);
		yield return new WaitForSeconds (0.5f);
		Gameplay_Script_Handler.gsh.setGo_text.gameObject.SetActive(false);
		Gameplay_Script_Handler.gsh.show_all_game_play_buttons();
		Gameplay_Script_Handler.gsh.enableAllCars();
	}
}
