/*
 * Runs one race level of the driving game. On Awake it reads the selected and unlocked level
 * numbers from PlayerPrefs, activates the matching entry of totalLevels, and picks the skybox and
 * weather. It then starts a two-second loading coroutine that registers the player and every
 * NPC-tagged car with the race position system before the ReadySetGo camera intro begins. UI
 * buttons call the public methods to pause, resume, restart, go home or move on, and each sets
 * Time.timeScale back to 1 before any scene load. The race ends through level_complete_dailoug or
 * level_fail_dailoug, which share the level_complete_or_fail_event flag so only the first one to
 * run takes effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

using UnityStandardAssets.ImageEffects;
using UnityEngine.Purchasing;
public class Gameplay_Script_Handler : MonoBehaviour
{

    public GameObject objective_dailoug;
    public GameObject  secObjective_dailoug;
    /// <summary>
    /// Indexed by level number minus one, so level 1 shows element 0.
    /// </summary>
    public string[] objectiveText;
    /// <summary>
    /// Indexed directly by the integer passed to openSecondaryObjective, with no offset.
    /// </summary>
    public string[] secObjective;
    public GameObject gp_1, gp_2, gp_3;

    public GameObject loadingScreenObject;
    public GameObject pause_dailoug, level_fail, level_complete;
    /// <summary>
    /// Indexed directly by the level number, not minus one, so level 1 activates element 1. The
    /// last child of each entry must carry a ReadySetGo component, which loadScreenDisplay starts.
    /// </summary>
    public GameObject[] totalLevels;
    public Image nosFiller;
    /// <summary>
    /// level_complete_or_fail_event lets only the first end-of-race call run. displayAdsOnce limits
    /// showAds to one interstitial per scene instance.
    /// </summary>
    public bool level_complete_or_fail_event=false ,displayAdsOnce = false;
    /// <summary>
    /// Inspector triggers. Update clears each one in the same frame it fires, so a dialog opens
    /// once per tick of the box.
    /// </summary>
    public bool level_complete_test, level_fail_test;
    public GameObject rate_us_dialoug;
    public GameObject player;
    public GameObject rainStorm;
    /// <summary>
    /// Read from the "Selected_level" and "unlockLevel" keys, both defaulting to 1.
    /// </summary>
    public int selectedLevel_Prefs, unlockedLevel_Prefs;
    public DepthOfFieldDeprecated depthOfField;
    /// <summary>
    /// Overwritten in loadScreenDisplay with every object tagged NPC. Until then it holds whatever
    /// the inspector assigned.
    /// </summary>
    public GameObject[] npcCars;
    public RPS_Storage rpsStorage;
    public Image positionImage;
    public  Material rainShowers;
    public Material citySkybox;
    public StarSystem_Handler ssh;
    public Text setGo_text;
    public Text trackText;
    public AudioListener mainCameraAudioList;
    public GameObject carUnlocked;
    
    public Button NosButton;
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static Gameplay_Script_Handler gsh;
    void Awake()
    {
        gsh = this;
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.gpSound);
            SoundManager_Script._instance.gameObject.GetComponent<AudioListener>().enabled = true;
            SoundManager_Script._instance.gameObject.transform.GetChild(0).GetComponent<AudioSource>().volume = 0.5f;
        }
        selectedLevel_Prefs = PlayerPrefs.GetInt("Selected_level", 1);
        unlockedLevel_Prefs = PlayerPrefs.GetInt("unlockLevel", 1);

        // Time.timeScale is global and survives scene loads, so it is reset here and a level never
        // starts frozen.
        Time.timeScale = 1;
        PlayerPrefs.SetInt("ChartBoastPart", 1);
        Debug.Log("Hide Banner and Log Screen Event Call Sent");
        ConsoliGSSUtills.logScreen("User started playing : " + selectedLevel_Prefs);
        ConsoliGSSUtills.hideBanner();
        // Activates the selected level only when the number is no larger than the array length.
        if (selectedLevel_Prefs <= this.totalLevels.Length)
        {
            loadNextLevel(selectedLevel_Prefs);
        }

        // Level 4 gets the rain skybox and the storm object. Levels 3 and 7 get the city skybox.
        // Levels 9 and 10 set the city skybox and then replace it with the rain skybox, without
        // the storm object.
        if (selectedLevel_Prefs == 4)
        {
            RenderSettings.skybox = rainShowers;
            rainStorm.SetActive(true);
        }
        if (selectedLevel_Prefs == 3 || selectedLevel_Prefs == 7 || selectedLevel_Prefs == 9 || selectedLevel_Prefs == 10)
        {
            RenderSettings.skybox = citySkybox;
            if (selectedLevel_Prefs == 9 || selectedLevel_Prefs == 10)
            {
                RenderSettings.skybox = rainShowers;
            }
        }
      trackText.text = "   关卡 " + selectedLevel_Prefs;
        // Shifts the label's parent 80 units right on each Awake.
        trackText.transform.parent.localPosition +=new Vector3(80,0,0);
        trackText.fontSize = 30;
        trackText.resizeTextForBestFit = false;
        mainCameraAudioList.enabled = true;
        // The scene must contain an object tagged PositionSystem, or GetComponent on the null
        // result throws.
        rpsStorage = GameObject.FindGameObjectWithTag("PositionSystem").GetComponent<RPS_Storage>();
        // NOS starts usable only from level 5 upward. Levels 1 to 4 leave the button as the scene
        // set it.
        if (selectedLevel_Prefs != 1 && selectedLevel_Prefs != 2 && selectedLevel_Prefs != 3 && selectedLevel_Prefs != 4)
        {
            NosButton.interactable = true;
        }
        Debug.Log("dbg--selectedLevel_Prefs:"+selectedLevel_Prefs);
        StartCoroutine(loadScreenDisplay());
        // One press starts NOS on the player's controller with nosTime 100 and disables the
        // button, so it cannot be pressed again until something re-enables it.
        NosButton.onClick.AddListener(() => { player.GetComponent<RCC_CarControllerV3>().startUseNOS = true; player.GetComponent<RCC_CarControllerV3>().nosTime = 100f; NosButton.interactable = false; } );

    }
    
    IEnumerator loadScreenDisplay()
    {
        loadingScreenObject.SetActive(true);
        yield return new WaitForSeconds(2);
        loadingScreenObject.SetActive(false);
        // The player is added to the position list before the NPCs, and rpsStorage is enabled only
        // after the list is complete.
        rpsStorage.positionScript.Add(player.GetComponent<RPS_Position>());
       

        npcCars = GameObject.FindGameObjectsWithTag("NPC");
        for (int i = 0; i < npcCars.Length; i++)
        {
            rpsStorage.positionScript.Add(npcCars[i].GetComponent<RPS_Position>());
        }
        player.GetComponent<RPS_Inspector>().screenUIImage = positionImage;
        player.GetComponent<RPS_ScreenUI>().positionImage = positionImage;
        rpsStorage.enabled = true;

        hide_all_game_play_buttons();
        // Hides the driving buttons, then runs the camera intro stored on the last child of the
        // active level object.
        StartCoroutine(totalLevels[selectedLevel_Prefs].transform.GetChild(totalLevels[selectedLevel_Prefs].transform.childCount - 1).GetComponent<ReadySetGo>().StartMoveCamera());

    }
    void initializeObjective_Text() {
        // Uses the same minus-one offset as objectiveText.
        objective_text(objectiveText[selectedLevel_Prefs-1]);
        objective_dailoug.SetActive(true);
    }
    private void Update()
    {
        // Escape is also the Android back button, so it pauses the game.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            pause_game_play();
        }
      
        if (level_complete_test) {
            level_complete_test = false;
            level_complete_dailoug();
        } 
        if (level_fail_test)
        {
            level_fail_test = false;
            level_fail_dailoug();
        }


    }
    /// <summary>
    /// Maps the controller's NoS (0 to 100) onto the fill bar. For example, NoS 8 gives a fill of
    /// 0.08, which is below 0.1, so the button is disabled.
    /// </summary>
    public void nosFiller_Decreased()
    {
        nosFiller.fillAmount = player.GetComponent<RCC_CarControllerV3>().NoS / 100f;
        if ((nosFiller.fillAmount) < 0.1f)
        {
            NosButton.interactable = false;
        }
    }
    public void rateUSButton() {

        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        ConsoliGSSUtills.logScreen("User Rated from Gameplay");
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
    }

    public void dislikeButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        ConsoliGSSUtills.logScreen("User Rated from Gameplay");
        ConsoliGSSUtills.sendFeedbackEmail();

    }
  
    public void hide_all_game_play_buttons() {
    
        gp_1.SetActive(false);
        gp_2.SetActive(false);
        gp_3.SetActive(false);
    }
    public void show_all_game_play_buttons()
    {
        gp_1.SetActive(true);
        gp_2.SetActive(true);
        gp_3.SetActive(true);
    }
    void objective_text(string temp) {
        Debug.Log("....................)" + temp);
        objective_dailoug.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = temp;
    }
    void objective_textSec(int temp)
    {

        Debug.Log("...........222.........)" + temp);
        secObjective_dailoug.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = secObjective[temp];
    }
    public void openSecondaryObjective(int temp)
    {
        secObjective_dailoug.SetActive(true);
        objective_textSec(temp);
    }
    /// <summary>
    /// Each pass picks four NPCs at random and sets engine values from the player's car plus a
    /// level-scaled offset, then enables the AI on car i. On level 5 with a player maxEngineRPM of
    /// 7000, a car gets 7500 or 12000 depending on which draw picked it last. An empty npcCars does
    /// nothing.
    /// </summary>
    public void enableAllCars() {

        {
            for (int i = 0; i < npcCars.Length; i++)
            {

                npcCars[UnityEngine.Random.Range(0, this.npcCars.Length)].GetComponent<RCC_CarControllerV3>().maxEngineRPM = player.GetComponent<RCC_CarControllerV3>().maxEngineRPM + 100 * selectedLevel_Prefs;
                npcCars[UnityEngine.Random.Range(0, this.npcCars.Length)].GetComponent<RCC_CarControllerV3>().engineTorque = player.GetComponent<RCC_CarControllerV3>().engineTorque + 100 * selectedLevel_Prefs;
                npcCars[UnityEngine.Random.Range(0, this.npcCars.Length)].GetComponent<RCC_CarControllerV3>().maxEngineRPM = player.GetComponent<RCC_CarControllerV3>().maxEngineRPM + 1000 * selectedLevel_Prefs;
                npcCars[UnityEngine.Random.Range(0, this.npcCars.Length)].GetComponent<RCC_CarControllerV3>().engineTorque = player.GetComponent<RCC_CarControllerV3>().engineTorque + 1000 * selectedLevel_Prefs;
                // Only this line uses the loop index, so every NPC has its AI switched on exactly
                // once.
                npcCars[i].GetComponent<RCC_AICarController>().enabled = true;
            }
        }
    }
    public void Ok_dailoug_pressed() {
        objective_dailoug.SetActive(false);
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // The driving buttons reappear two seconds after the objective dialog closes.
        StartCoroutine(disable_game_play_buttons_on_start(2));
    }
    public void Ok_dailoug_pressedSec()
    {

        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        secObjective_dailoug.SetActive(false);
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
    }
    IEnumerator disable_game_play_buttons_on_start(float disable_time) {
        yield return new WaitForSeconds(disable_time);
        show_all_game_play_buttons();
    }
    public void pause_game_play() {

        Debug.Log("dbg-GameplayerScriptHandler--pause");
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
            SoundManager_Script._instance.gp_Sound_Stop();

        }
        hide_all_game_play_buttons();
        
        // The game keeps running for half a second before it freezes, unless resumed by then. The
        // pause dialog is shown at once, before the freeze.
        StartCoroutine(delayedTimeScaler_Pause());

        pause_dailoug.SetActive(true);
      
        // Inner ads are requested at once, separate from the interstitial shown after the freeze.
        MyAdvertisementManager.OnShowInnerAds(5);
    }
    IEnumerator delayedTimeScaler_Pause()
    {
        yield return new WaitForSeconds(0.5f);
        if (!pause_dailoug.activeSelf)
            yield break;
        // A near-zero scale rather than 0 effectively freezes physics and scaled-time coroutines.
        // Any WaitForSeconds that is still running barely advances until the scale goes back to 1.
        Time.timeScale = 0.0000001f;
       
        Debug.Log("Interstitial Call Sent Now Show Ad = Pause Interstitial");
        ConsoliGSSUtills.showAd(3);
        

    }
    /// <summary>
    /// Clearing pause_dailoug here also cancels a pending freeze, because delayedTimeScaler_Pause
    /// checks that dialog before freezing.
    /// </summary>
    public void resume_game_play() {

        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
            SoundManager_Script._instance.gp_Sound_Resume(); 
        }
        show_all_game_play_buttons();
        Time.timeScale =1;
        pause_dailoug.SetActive(false);
    }
    public void restart_game_play() {

        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();

        }
        

                // The scale must be 1 before reloading, because it would carry over into the new
                // scene.
                Time.timeScale = 1;
                if (player != null)
                {
                    // Cars are torn down through their controllers before the scene is reloaded.
                    destroyCars();
                }
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
      
    }
    public void home() {

        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();

        }
        Time.timeScale = 1;
        // Build index 1 is the scene that all the exit paths here return to.
        SceneManager.LoadScene(1);
    }
    public void not_now_rate() {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();

        }
        rate_us_dialoug.SetActive(false);
        // Closing the rate dialog brings back the level-complete panel.
        level_complete.SetActive(true);
    }
    /// <summary>
    /// Runs only if no completion or failure has been handled yet. It stops the race music, hides
    /// the controls, deactivates the level and then freezes time with an ad.
    /// </summary>
    public void level_fail_dailoug()
    {
        if (!level_complete_or_fail_event)
        {
            ConsoliGSSUtills.logScreen("User Failed LevelNo : " + selectedLevel_Prefs);
            level_complete_or_fail_event = true;
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.gp_Sound_Stop();
                SoundManager_Script._instance.levelFail_Or_CompleteSound(SoundManager_Script._instance.levelFail); 
            }
            hide_all_game_play_buttons();
            Handheld.Vibrate();
            Debug.Log("dbg-GameplayerScriptHandler--level_fail_dailoug");
            level_fail.SetActive(true);
            // Uses the same direct index as loadNextLevel, so it turns off the level that Awake
            // activated.
            totalLevels[selectedLevel_Prefs].SetActive(false);
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.gameObject.GetComponent<AudioListener>().enabled = false;
            }
            StartCoroutine(delayedTimeScaler_CompleteFail());
        }
    }
    public void level_complete_dailoug()
    {
        Debug.Log("dbg-GameplayerScriptHandler--levelcomplete");
        // Runs before the guard, so inner ads are requested on every call, even after the race has
        // already ended.
        MyAdvertisementManager.OnShowInnerAds(10);
        if (!level_complete_or_fail_event)
        {
            level_complete_or_fail_event = true;

            ConsoliGSSUtills.logScreen("User Completed LevelNo : " + selectedLevel_Prefs);
            // Unlocking happens only when the played level is the highest unlocked one. Selected 3
            // with unlock 3 makes unlock 4, while replaying level 2 in that state changes nothing.
            if (PlayerPrefs.GetInt("Selected_level", 1) == PlayerPrefs.GetInt("unlockLevel", 1))
            {
                PlayerPrefs.SetInt("unlockLevel", PlayerPrefs.GetInt("unlockLevel", 1) + 1);
                unlockedLevel_Prefs = PlayerPrefs.GetInt("unlockLevel", 1);
            }
            Handheld.Vibrate();
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.gp_Sound_Stop();
                SoundManager_Script._instance.levelFail_Or_CompleteSound(SoundManager_Script._instance.levelComplete); 

            }

            hide_all_game_play_buttons();

            // The final race position from the player's RPS_Position decides the stars awarded.
            ssh.initializeStars(player.GetComponent<RPS_Position>().currentRacePosition);
            rate_us_dialoug.SetActive(false);
            level_complete.SetActive(true);


            {
                // The car-unlocked prompt appears at most once across all sessions, the first time
                // coins reach the cost of product 1. The "shownDialoug" key blocks it afterwards.
                if (MyStoreHandler.myStoreInstance.getTotalCoins()>=MyStoreHandler.myStoreInstance.returnCostOfProduct(1) && PlayerPrefs.GetInt("shownDialoug", 0) == 0)
                {
                    carUnlocked.SetActive(true);
                    PlayerPrefs.SetInt("shownDialoug",1);
                }
            }
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.gameObject.GetComponent<AudioListener>().enabled = false;
            }
            totalLevels[selectedLevel_Prefs].SetActive(false);
            // Completion destroys all cars here. Failure only deactivates the level object.
            destroyCars();
        }
    }
   

    public void yesDialoug() {
        // These PlayerPrefs flags tell scene 1 how the player arrived.
        PlayerPrefs.SetString("Coming_From_GP", "Yes");
        PlayerPrefs.SetInt("ChartBoastPart", 0);
        SceneManager.LoadScene(1);
    }
    public void noDialoug()
    {
        carUnlocked.SetActive(false);
    }
    /// <summary>
    /// Calls destroyObject on the player and on each entry of npcCars, so the array must hold no
    /// missing objects.
    /// </summary>
    public void destroyCars() {
        player.GetComponent<RCC_CarControllerV3>().destroyObject();
        for (int i = 0; i < npcCars.Length; i++)
        {
            npcCars[i].GetComponent<RCC_CarControllerV3>().destroyObject();
        }
    }
    public IEnumerator delayedTimeScaler_CompleteFail()
    {
        // The delay lets the end-of-race dialog and sounds start before time is nearly stopped.
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 0.0000001f;
        showAds();
    }
    public void next_button_pressed() {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();

        }
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
           
            // Stops the result jingle before leaving, and marks the exit as a "next" move for
            // scene 1.
            SoundManager_Script._instance.Stop_levelFail_Or_CompleteSound();
        }
        PlayerPrefs.SetString("Coming_From_GP_Next", "Yes");
        PlayerPrefs.SetInt("ChartBoastPart", 0);
        SceneManager.LoadScene(1);
    }

    void loadNextLevel(int levelNumber) {
        // Activates the level object only. Weather and the race start are handled in Awake and
        // loadScreenDisplay.
        totalLevels[levelNumber].SetActive(true);
    }
    void showAds() {
        // The flag keeps repeated end-of-race calls from requesting more than one interstitial. It
        // resets only when the scene reloads.
        if (!displayAdsOnce)
        {
            displayAdsOnce = true;
            PlayerPrefs.SetInt("ChartBoastPart",1);
            {
                Debug.Log("Interstitial Call Sent Now Show Ad = Gameplay(Fail/Complete) Interstitial");
                ConsoliGSSUtills.showAd(2);
            }

        }
    }
}
