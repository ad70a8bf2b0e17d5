/*
 * Drives the car picker in the menu, where a camera slides along Z between cars. Each index
 * shownId picks a camera Z, a stats panel, a color picker, an engine-sound object and a
 * PlayerPrefs unlock key. Buttons call unlockCar, SelectionButtonEvent, selectCurrentCar and
 * backVehicleSelection, and most of these re-run leftRight_Button_Activity to redraw the left,
 * right, lock and select controls. Coins are read and spent through the store singleton. Choosing
 * a car that already has its color flag saves it as selectedCar and loads scene 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class VehicleSelection_Handler : MonoBehaviour {

    public int shownId;
    /// <summary>
    /// One camera Z per car. Its length sets the highest shownId, so the other per-car arrays must
    /// have at least as many entries.
    /// </summary>
    public float[] cameraLookAt_ZAxis;
    public GameObject rightButton,leftButton, vehicleSelection_Cam, selectButton;
    public GameObject carLocked, unlockButton, insufficientCoins;
    public GameObject videoCoins,unlockCarsOnly;
    public GameObject coinBar;

    public bool showStats,inColorPicker;

    public GameObject[] vehicleStats;
    public GameObject[] colorPicker;
    public GameObject[] vehicleRev;
    public GameObject mountains,City;

    public int selectedLevel_Prefs;

    public Material citySkybox,MountainSkybox;

    public void initializeData(){
        Menus_Script_Handler.msh.notInStore = false;

        ConsoliGSSUtills.hideBanner();   

        leftRight_Button_Activity();

        // Levels 6, 7, 9 and 10 show the city scenery and skybox. Every other level, including the
        // default of 1 when none is saved, shows the mountains.
        selectedLevel_Prefs = PlayerPrefs.GetInt("Selected_level",1);
        if(selectedLevel_Prefs == 6 || selectedLevel_Prefs == 7 || selectedLevel_Prefs == 9 || selectedLevel_Prefs == 10){
            City.SetActive(true);
            mountains.SetActive(false);
            RenderSettings.skybox = citySkybox;
        }
        else{
            mountains.SetActive(true);
            City.SetActive(false);
            RenderSettings.skybox = MountainSkybox;
        }
        
    }

    void leftRight_Button_Activity(){

        // Car 0 is always treated as owned, so its lock UI is cleared here and checkCarUnlock is
        // skipped for it.
        if(shownId == 0){                                       //condition for left button
            leftButton.SetActive(false);
            carLocked.SetActive(false);
            selectButton.SetActive(true);
            unlockButton.SetActive(false);
        }
        else{
            leftButton.SetActive(true);
        }

        // Hiding the edge buttons is what keeps SelectionButtonEvent from moving shownId outside
        // cameraLookAt_ZAxis.
        if(shownId == cameraLookAt_ZAxis.Length-1){             //condition for right button
            rightButton.SetActive(false);
        }
        else{
            rightButton.SetActive(true);
        }

        if(showStats){
            showVehicleStats(shownId);
        }

        if(shownId != 0){                                       //check all other cars at not first position
            checkCarUnlock();
        }

    }

    void checkCarUnlock(){
        // An unsaved key reads 0, so every car past the first starts locked. The lock panel's
        // first child shows the car's store price.
        if(PlayerPrefs.GetInt("Car" + shownId) == 0){
            carLocked.SetActive(true);
            unlockButton.SetActive(true);
            selectButton.SetActive(false);
            carLocked.transform.GetChild(0).GetComponent<Text>().text = (MyStoreHandler.myStoreInstance.returnCostOfProduct(shownId)).ToString();
        }
        else{
            carLocked.SetActive(false);
            selectButton.SetActive(true);
            unlockButton.SetActive(false);
        }
    }

    void showVehicleStats(int vehicleId){
        for(int i =0; i < vehicleStats.Length; i++){
            vehicleStats[i].SetActive(false);
        }
        vehicleStats[vehicleId].SetActive(true);
    }

    public void unlockCar(){

        if(SoundManager_Script._instance != null){
            SoundManager_Script._instance.buttonClickSound();
        }

        // Spends the price only when the balance covers it: 500 coins and a cost of 400 leaves 100
        // and saves Car{id}=1. Otherwise only the insufficient-coins prompt opens.
        if(MyStoreHandler.myStoreInstance.getTotalCoins() >= MyStoreHandler.myStoreInstance.returnCostOfProduct(shownId)){
            //unlock if have coins
            Debug.Log("sasa--VehicleSelection_Handler--unlockCar");
            MyStoreHandler.myStoreInstance.setTotalCoins(MyStoreHandler.myStoreInstance.getTotalCoins() - MyStoreHandler.myStoreInstance.returnCostOfProduct(shownId));
            carLocked.SetActive(false);
            selectButton.SetActive(true);
            unlockButton.SetActive(false);
            PlayerPrefs.SetInt("Car" + shownId,1);

            Menus_Script_Handler.msh.updateAllCoins();
        }
        else{
            insufficientCoins.SetActive(true);           
        }
    }

    public void openStore(){
        if(SoundManager_Script._instance != null){
            SoundManager_Script._instance.buttonClickSound();
        }
        insufficientCoins.SetActive(false);
        Menus_Script_Handler.msh.storeStatus(true);
    }

    public void notOpenStore(){

        if(SoundManager_Script._instance != null){
            SoundManager_Script._instance.buttonClickSound();
        }

        insufficientCoins.SetActive(false);
    }

    public void SelectionButtonEvent(string temp){//move camera to show the next car in viewport

        Debug.Log("sasa-VehicleSelection_Handler--SelectionButtonEvent");

       

        MyAdvertisementManager.OnShowInnerAds(2);

        if(SoundManager_Script._instance != null){
            SoundManager_Script._instance.buttonClickSound();
        }

        // Silences the old car's engine sound before shownId changes. Any string other than Left
        // or Right leaves shownId as is and just turns the same sound back on.
        vehicleRev[shownId].GetComponent<AudioSource>().enabled = false;

        if(temp.Equals("Left")){
            shownId--;

            leftRight_Button_Activity();

            // Glides the camera to the new car's Z over 2 seconds, keeping X and Y.
            iTween.MoveTo(vehicleSelection_Cam,new Vector3(vehicleSelection_Cam.transform.position.x,vehicleSelection_Cam.transform.position.y,cameraLookAt_ZAxis[shownId]),2f);

        }
        else if(temp.Equals("Right")){
            shownId++;
            
            leftRight_Button_Activity();

            iTween.MoveTo(vehicleSelection_Cam,new Vector3(vehicleSelection_Cam.transform.position.x,vehicleSelection_Cam.transform.position.y,cameraLookAt_ZAxis[shownId]),2f);
        }

        vehicleRev[shownId].GetComponent<AudioSource>().enabled = true;

    }

    public void backVehicleSelection(){
        // Outside the color picker, Back leaves the screen. Inside it, Back closes every picker
        // and restores the browsing controls instead.
        if(inColorPicker == false){

            if(SoundManager_Script._instance != null){
                SoundManager_Script._instance.buttonClickSound();
            }

            Menus_Script_Handler.msh.backFromVehicleSelection();
        }
        else{
            inColorPicker = false;

            leftRight_Button_Activity();
            videoCoins.SetActive(true);
            unlockCarsOnly.SetActive(false);
            coinBar.SetActive(true);
            selectButton.SetActive(true);
            for(int i = 0; i < colorPicker.Length; i++){
                colorPicker[i].SetActive(false);
            }
        }
    }

    public void selectCurrentCar(){

        // The first select of a car opens its color picker and sets its color flag. The next
        // select, from within the picker or after leaving it, saves the car and starts the game.
        if(PlayerPrefs.GetInt("Car"+ shownId + " Color") == 1){
        
            if(SoundManager_Script._instance != null){
                SoundManager_Script._instance.buttonClickSound();
            }

            PlayerPrefs.SetInt("selectedCar", shownId);

            StartCoroutine(delayedSceneStart());
        }
        else{
            inColorPicker = true;

            leftButton.SetActive(false);   
            rightButton.SetActive(false);
            videoCoins.SetActive(false);
            unlockCarsOnly.SetActive(false);
            coinBar.SetActive(false);
            selectButton.SetActive(true);
            colorPicker[shownId].SetActive(true);
            PlayerPrefs.SetInt("Car"+shownId+ " Color",1);
        }
    }

    IEnumerator delayedSceneStart(){
        // Ids 0 to 4 each play a voice line, and higher ids play none.
        if(shownId == 0){
            SoundManager_Script._instance.otherGP_Sound(SoundManager_Script._instance.maleSound1,false);
        }
        else if(shownId == 1){
            SoundManager_Script._instance.otherGP_Sound(SoundManager_Script._instance.maleSound2,false);
        }
        else if(shownId == 2){
            SoundManager_Script._instance.otherGP_Sound(SoundManager_Script._instance.maleSound3,false);
        }
        else if(shownId == 3){
            SoundManager_Script._instance.otherGP_Sound(SoundManager_Script._instance.femaleSound1,false);
        }
        else if(shownId == 4){
            SoundManager_Script._instance.otherGP_Sound(SoundManager_Script._instance.femaleSound2,false);
        }

        
        // The select button is hidden first, so it cannot start this coroutine again during the
        // 0.2 s wait before scene 2 loads.
        selectButton.SetActive(false);

        yield return new WaitForSeconds(0.2f);

        Menus_Script_Handler.msh.loadingScreenObject.SetActive(true);
        SceneManager.LoadScene(2);
    }

  


    void Start(){
        // Starts both panels shrunk to zero scale, so they stay invisible until something scales
        // them up.
        videoCoins.transform.localScale = Vector2.zero;
        unlockCarsOnly.transform.localScale = Vector2.zero;
    }

    /// <summary>
    /// Logs the name of every descendant of parent together with its direct parent's name, depth
    /// first, by recursing into each child.
    /// </summary>
    void OnShowChild(Transform parent){
        for (int i = 0; i < parent.childCount; ++i){
            Debug.Log("父对象的名字是"+parent.name+"子对象的名字是"+parent.GetChild(i).name);
            OnShowChild(parent.GetChild(i));
        }
    }

}
