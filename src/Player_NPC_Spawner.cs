/*
 * Spawns the saved player car at the player spawn point and one NPC car for each npcCars entry,
 * skipping the index equal to the selected car. It then gives the player car to the camera and the
 * gameplay handler, and car 0 gets fixed speed, RPM and torque values.
 */
using UnityEngine;

public class Player_NPC_Spawner : MonoBehaviour {

	public GameObject[] playerCars;
	public GameObject[] npcCars;
	public GameObject[] spawnPositions_NPC;
	public GameObject spawnPositions_Player;
	public GameObject mainCamera;
	public RPS_Storage rpsStorage;

	public int selectedCar_Number;


	void Start () {
		 // Defaults to car 0 when nothing is saved; the same index picks the prefab from
		 // playerCars and the NPC to skip.
		 selectedCar_Number = PlayerPrefs.GetInt ("selectedCar", 0);
		Debug.Log("sasa--选择的汽车是：" + selectedCar_Number);
		GameObject car = Instantiate (playerCars[selectedCar_Number], spawnPositions_Player.transform.position, spawnPositions_Player.transform.rotation);

		RCC_CarControllerV3 car_script;

		mainCamera.GetComponent<RCC_Camera> ().SetPlayerCar (car);

		for (int i = 0; i < npcCars.Length; i++) {

			// Example: with car 2 selected and four NPC prefabs, NPCs 0, 1 and 3 spawn, each at
			// its matching spawnPositions_NPC slot, so that array needs at least as many entries
			// as npcCars.
			if (i != selectedCar_Number) {
				Instantiate (npcCars [i], spawnPositions_NPC [i].transform.position, spawnPositions_NPC [i].transform.rotation);
			}

		}


		car.GetComponent<RPS_ScreenUI> ().positionImage = Gameplay_Script_Handler.gsh.positionImage;
		Gameplay_Script_Handler.gsh.depthOfField.objectFocus = car.transform;
		Gameplay_Script_Handler.gsh.player = car;


		car_script = Gameplay_Script_Handler.gsh.player.GetComponent<RCC_CarControllerV3> ();

		if (selectedCar_Number == 0)
		{
			car_script.maxspeed = 230;
			car_script.maxEngineRPM = 6000f;
			car_script.engineTorque = 6000f;
		}






        Debug.Log("sasa汽车最大速度是：" + car_script.maxspeed + "加速度：" + car_script.maxEngineRPM +"引擎：" + car_script.engineTorque);
	}


}
