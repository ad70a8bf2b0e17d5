/*
 * Runs the main-menu scene by showing and hiding screen GameObjects: main menu, level selection,
 * vehicle selection, store and dialogs. Awake picks a privacy link and sprite from the store
 * flags. Start wires up the sound sliders, the store buttons and the ad listeners, restyles the
 * store screen in place, and may jump straight into level selection based on PlayerPrefs flags.
 * Level progress is kept in the PlayerPrefs key "unlockLevel": rewarded-ad callbacks increment it,
 * then level_selection_initaliztion re-reads it and levelCheck reveals that many level buttons.
 * Coins live in MyStoreHandler and are copied to three labels by updateAllCoins, while
 * inLevelSelection and notInStore decide what Escape does in Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class  Menus_Script_Handler : MonoBehaviour{
	[Header("######### Main Menu Screen Stuff #########")]
	public  GameObject PlayButton;					        // Reference of Play Button
	public  GameObject inAppSheet;					// Reference of In App Sheet
	public  GameObject loadingScreenObject;			// Reference of Loading Screen Object
	public  GameObject main_menu_screen;			// Reference of Main Menu Screen
	public  GameObject level_selection;				// Reference of Level Selection Screen
	public  GameObject unlockLevelsButton;			// Reference of Unlock LEvels Button
	public  GameObject restore;						// Reference of Restore Button
	public  GameObject rewardedAdsButton;			// Reference of Rewarded Ads Button
	public  GameObject privacyButton;				//Privacy Button 

	[Header("######### About Us Screen Stuff #########")]
	public  GameObject aboutUs_Dialoug;				// Refrence of About Us Dialog 
	public  GameObject aboutUsButton;				// Refrence of About Us Buttons
	public  string aboutUs_text;					// All the text of about us as string
	public Text aboutUs_Text_UI;					// Text UI Component reference
	public GameObject[] aboutUsDialoug_InteractiveButtons;	// Array of of all Interactive Buttons in the About Us Dialogue
	[Header("######### Settings Screen Stuff #########")]
	public  GameObject settings_Dialoug;			// Reference of Settings Dialog
	public GameObject lowCheck;						// Reference of LowCheck Button to show Toggle
	public GameObject mediumCheck;					// Reference of MediumCheck Button to show Toggle
	public GameObject highCheck;					// Reference of HighCheck Button to show Toggle
	public string fb_Link;							// Requried Link for open Facebook
	public string youTube_Link;						// Requried Link for open YouTube
	public string gPlus_Link;						// Requried Link for open GooglePlus
	public string twitterLink;

	[Header("######### Level Selection Screen Stuff #########")]
	public GameObject[] level;
	/// <summary>
	/// Cached copy of "unlockLevel", refreshed by Start and level_selection_initaliztion;
	/// levelCheck reads only this field, so it must be set before levelCheck runs.
	/// </summary>
	public int playerPrefUnlockValue;

	[Header("######### Other Important Variables Stuff #########")]
	public bool inLevelSelection;
	/// <summary>
	/// Awake checks these five flags in order and the first true one wins, selecting index 0 to 4
	/// of privacyLinks and privacyImages; both arrays need an entry at the chosen index, and if no
	/// flag is set the Inspector values of currentPrivacyLink and showSocialMediaButtons are kept.
	/// </summary>
	public bool vitalStore;
	public bool gssStore;
	public bool titanStore;
	public bool whiplashStore;
	public bool tgfStore;
	public GSSInAppPurchases gssInApp;
	public Slider volumeSilder_ref;
	public Slider musicSilder_ref;
	public bool showSocialMediaButtons;
	/// <summary>
	/// Gates rewardedAdCompleted's level unlock and the Escape-to-back handling in level selection;
	/// in this file only backFromVehicleSelection sets it, to true.
	/// </summary>
	public bool notInStore;
	public string currentPrivacyLink;
	public string[] privacyLinks;
	public Sprite[] privacyImages;
	public GameObject vehicleSelection_Canvas;
	public GameObject vehicleSelection_GameObject;

	[Header("######### Store Screen Stuff #########")]
	public GameObject StoreScreen;
	public Text storeCoinBar;
	public Text mainMenuCoinBar;
	public Text vehicleSelectionCoinBar;

	[Header("######### CLEAR ALL DATA (EDITOR ONLY) #########")]
	public bool clearData;
	public VehicleSelection_Handler vsh;
	public GameObject consoliAds;
	public GameObject crossPromo;
	public GameObject removeAdsButton;
	public GameObject unlockAllButton;
	public GameObject InAppSheet;
	/// <summary>
	/// Static handle to the instance assigned in Awake; if several instances run Awake, the last
	/// one wins. WatchVideoComplete refreshes the coin labels through it.
	/// </summary>
	public static Menus_Script_Handler msh;

	void Awake()
	{
		// WaitForSeconds counts scaled time, so a time scale left at 0 would stop
		// loadScreenDisplay from ever hiding the loading screen.
		Time.timeScale=1f;
		msh=this;
		consoliAds.SetActive(true);
		crossPromo.SetActive(true);
		aboutUs_Text_UI.text = aboutUs_text;

        if (vitalStore)
        {

			currentPrivacyLink = privacyLinks[0];
			privacyButton.GetComponent<Image>().sprite = privacyImages[0];
			showSocialMediaButtons = false;
		}
		else if (gssStore)
        {
			currentPrivacyLink = privacyLinks[1];
			privacyButton.GetComponent<Image>().sprite = privacyImages[1];
			showSocialMediaButtons = true;
        }
		else if (titanStore)
        {
			currentPrivacyLink = privacyLinks[2];
			privacyButton.GetComponent<Image>().sprite = privacyImages[2];
			showSocialMediaButtons = true;
		}
		else if (whiplashStore)
        {
			currentPrivacyLink = privacyLinks[3];
			privacyButton.GetComponent<Image>().sprite = privacyImages[3];
			showSocialMediaButtons = true;
		}
		else if (tgfStore)
        {
			currentPrivacyLink = privacyLinks[4];
			privacyButton.GetComponent<Image>().sprite = privacyImages[4];
			showSocialMediaButtons = true;
		}

		// SetNativeSize resizes the button to the pixel size of the sprite picked above, so each
		// store's image keeps its own proportions.
		if (privacyButton.GetComponent<Image>() != null)
		{
			privacyButton.GetComponent<Image>().SetNativeSize();
		}

		// Only the vitalStore branch turns this off; then every entry in the About Us button array
		// is deactivated.
		if (!showSocialMediaButtons)
		{
			for (int i = 0; i < aboutUsDialoug_InteractiveButtons.Length; i++)
			{
				aboutUsDialoug_InteractiveButtons[i].SetActive(false);
			}
		}
	}

    private void OnEnable()
    {
		// The handler subscribes to the static event on enable and unsubscribes on disable, so a
		// disabled or destroyed menu stops receiving the call.
		ConsoliAds.onRewardedVideoAdShownEvent += rewardedAdCompleted;
	}
    private void OnDisable()
    {
		ConsoliAds.onRewardedVideoAdShownEvent -= rewardedAdCompleted;
	}
    /// <summary>
    /// Reads the total once per label, so call this after any coin change to keep the store, main
    /// menu and vehicle selection labels equal.
    /// </summary>
    public void updateAllCoins()
    {
		storeCoinBar.text = MyStoreHandler.myStoreInstance.getTotalCoins().ToString();
		mainMenuCoinBar.text = MyStoreHandler.myStoreInstance.getTotalCoins().ToString();
		vehicleSelectionCoinBar.text = MyStoreHandler.myStoreInstance.getTotalCoins().ToString();
		
	}

	public void privacyButton_Click()
	{
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
		}
		
		Application.OpenURL(currentPrivacyLink);
	}

    /// <summary>
    /// Start runs after every Awake in the scene, and unlike the button handlers it uses the sound
    /// manager and store singletons without a null check.
    /// </summary>
    void Start () {
        SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.mmSound);
		SoundManager_Script._instance.volumeSilder = volumeSilder_ref;          //scene初始化的时候音量设置为储存的音量、
		SoundManager_Script._instance.musicSilder = musicSilder_ref;            //scene初始化的时候音乐设置为储存的音乐大小
		// Saved volumes default to 1 (full) when the keys were never written.
		SoundManager_Script._instance.set_AudioListinerVolume(PlayerPrefs.GetFloat("savedVolume",1f));
		SoundManager_Script._instance.set_AudioListinerMusic(PlayerPrefs.GetFloat("savedMusicVolume",1f));
        
		// Hands this scene's button objects to the store handler, which keeps them in its own
		// fields.
		MyStoreHandler.myStoreInstance.RemoveAdsButton = removeAdsButton;       //将ads赋值给商店处理的removeAdsButton
		MyStoreHandler.myStoreInstance.unlockAllButton = unlockAllButton;       //将unlockAllButton赋值给商店处理的unlockAllButton
		MyStoreHandler.myStoreInstance.inAppSheet = InAppSheet;                 //将InAppSheet赋值给商店处理的inAppSheet




        Debug.Log("lordetec--MenuScriptHandler--Start--主界面:"+PlayerPrefs.GetInt("unlockLevel") +"长度："+ level.Length);
        MyAdvertisementManager.OnShowBannerAds(true);                             //加载banner广告
        
            
		// Runs as a coroutine, so the rest of Start continues while the loading overlay is shown
		// for five seconds.
		StartCoroutine(loadScreenDisplay());                                //加载界面显示

		// Shows an ad only when a previous run left ChartBoastPart at 1.
		showMainMenuAds();

		// Opens level selection and goes straight to the stored level (at most the last one), then
		// clears the flag so this happens once. ChartBoastPart set to 1 makes the next
		// showMainMenuAds call show an ad.
		if (PlayerPrefs.GetString("Coming_From_GP").Equals("Yes"))
		{
			playButton();
			playerPrefUnlockValue = PlayerPrefs.GetInt("unlockLevel", 1);
			// Example: unlockLevel 15 with 12 level buttons gives PlayLevel(12), which checks
			// level[11].
			PlayLevel(System.Math.Min(playerPrefUnlockValue, level.Length));
			// Runs after PlayLevel has activated vehicle selection and called vsh.initializeData.
			vsh.SelectionButtonEvent("Right");
			PlayerPrefs.DeleteKey("Coming_From_GP");
			PlayerPrefs.SetInt("ChartBoastPart", 1);
			
		}
		// On first launch the key is missing and reads 0, so the flag is set once and 500 is
		// passed to setTotalCoins.
		if (PlayerPrefs.GetInt("newDownload",0) == 0)
        {
			PlayerPrefs.SetInt("newDownload", 1);
            MyStoreHandler.myStoreInstance.setTotalCoins(500);
        }
		// Open directly at first level checker
		if (PlayerPrefs.GetString("Coming_From_GP_Next").Equals("Yes"))
		{
			playButton();
			// Unlike the branch above, this one only opens level selection and refreshes the
			// cached value; it does not pick a level.
			playerPrefUnlockValue = PlayerPrefs.GetInt("unlockLevel", 1);
			PlayerPrefs.DeleteKey("Coming_From_GP_Next");
			PlayerPrefs.SetInt("ChartBoastPart", 1);
		}
		updateAllCoins();
		// Scaling to zero hides these buttons but keeps them active and in place, so their layout
		// and references stay intact.
		main_menu_screen.transform.Find("MM_Buttons/Rate Us").localScale = Vector2.zero;
		main_menu_screen.transform.Find("MM_Buttons/More Apps").localScale = Vector2.zero;
		settings_Dialoug.transform.Find("Privacy Button").localScale = Vector2.zero;

		// Find looks the child up by its exact name, so a rename in the hierarchy makes it return
		// null and the chained calls throw. The listener starts the rewarded video that unlocks a
		// level through getUnlockLevelCallBack.
		level_selection.transform.Find("Watch Vid to Unlock").GetComponent<Button>().onClick.AddListener(()=> {
			loadVideoAd();
		});
		// Places the watch-video button 400 units to the right of the sibling Back button.
		level_selection.transform.Find("Watch Vid to Unlock").localPosition=level_selection.transform.Find("Watch Vid to Unlock").parent.Find("Back").transform.localPosition+new Vector3(400,0,0);
		
		// The threshold of 12 is fixed and does not depend on level.Length, and a missing key
		// reads 0 here, so both buttons stay visible.
		if (PlayerPrefs.GetInt("unlockLevel") >= 12)
		{
			unlockLevelsButton.SetActive(false);

			if (PlayerPrefs.GetInt("unlockAllCars") == 1)
			{
				unlockAllButton.gameObject.SetActive(false);
			}
		}

		// Scrolling is disabled and the scroll view and store content get fixed x positions after
		// onChinesizationStore has scaled the store to 0.8.
		StoreScreen.transform.Find("Store Scrol/Store/Remove Ads Only").gameObject.SetActive(false);
		StoreScreen.transform.Find("Store Scrol").GetComponent<ScrollRect>().enabled= false;
		onChinesizationStore();
		Transform parent_tr = StoreScreen.transform.Find("Store Scrol").transform;
		parent_tr.localPosition=new Vector3(0, parent_tr.localPosition.y, 0);
		Transform tr = StoreScreen.transform.Find("Store Scrol/Store");
		tr.transform.localPosition = new Vector3(130, tr.transform.localPosition.y, 0);
		Debug.Log("lordetec--Menus_Script_Handler--Start:" + StoreScreen.transform.Find("Store Scrol").transform.localPosition.x+ "子对象：" + StoreScreen.transform.Find("Store Scrol/Store").transform.localPosition.x+"宽度："+ StoreScreen.transform.Find("Store Scrol").GetComponent<RectTransform>().rect.width);

	}

    public void showRewardedAd()
    {
        ConsoliGSSUtills.showRewardedVideo();
    }

    /// <summary>
    /// Example: with unlockLevel 11 and 12 level buttons, the key becomes 12, which reaches
    /// level.Length, so both unlock buttons are hidden before the screen is refreshed.
    /// </summary>
    void rewardedAdCompleted()
    {
        if (notInStore)
        {
            PlayerPrefs.SetInt("unlockLevel", PlayerPrefs.GetInt("unlockLevel", 1) + 1);
            ConsoliGSSUtills.logScreen("User Unlocked Level No: " + PlayerPrefs.GetInt("unlockLevel", 1) + " from Rewarded Ad");

            if (PlayerPrefs.GetInt("unlockLevel") >= level.Length)
            {
                unlockLevelsButton.SetActive(false);
                rewardedAdsButton.SetActive(false);
            }

            level_selection_initaliztion();
            }
    }

    /// <summary>
    /// The banner call is made only when the store opens; closing just deactivates the screen.
    /// </summary>
    public void storeStatus(bool temp)
	{
		Debug.Log("lordetec--MenuScriptHandler--storeStatus--商店界面:"+temp);
		if (temp)
        {
			MyAdvertisementManager.OnShowBannerAds(true);
		}

		StoreScreen.SetActive(temp);
	}

	/// <summary>
	/// 主界面执行关卡界面展示视频广告
	/// </summary>
	void showMainMenuAds()
	{
		if (PlayerPrefs.GetInt("ChartBoastPart") == 1)
		{
			ConsoliGSSUtills.showAd(1);
			PlayerPrefs.SetInt("ChartBoastPart", 0);
		}
	}

	/// <summary>
	/// Re-enters level selection through playButton, which re-reads progress, then hides both
	/// vehicle selection objects; notInStore becomes true, enabling Escape-to-back and rewarded
	/// unlocks.
	/// </summary>
	public void backFromVehicleSelection()
	{
		playButton();
		notInStore = true;
		vehicleSelection_Canvas.SetActive(false);
		vehicleSelection_GameObject.SetActive(false);
	}

	/// <summary>
	/// Only toggles the overlay; it has no link to any real loading progress.
	/// </summary>
	IEnumerator loadScreenDisplay()
	{

		loadingScreenObject.SetActive(true);
		yield return new WaitForSeconds(5.0f);
		loadingScreenObject.SetActive(false);

		Debug.Log("Banner Call Sent Now Show Ad = Banner");

	}
	// Update is called once per frame
	void Update()
	{
		// On the main menu Escape calls the Android bridge's exit with the current activity; in
		// level selection it goes back only while notInStore is true, and otherwise Escape is
		// ignored.
		if (inLevelSelection == false)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				Debug.Log("Interstitial Call Sent Now Show Ad = AppExit Interstitial");
				// AndroidJavaClass works only in an Android player, so this branch depends on
				// running on a device.
				AndroidJavaObject _currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"); (new AndroidJavaClass("org.roid.sharp.ILBridge")).CallStatic("exit", _currentActivity);
			}
		}
		if (inLevelSelection == true)
		{
			if (notInStore == true)
			{
				if (Input.GetKeyDown(KeyCode.Escape))
				{
					backButton();
				}
			}
		}
	}


	public void aboutUsDialoug(bool temp)
	{
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
		}

		if (temp == true)
		{
			aboutUs_Dialoug.SetActive(true);
		}
		else if (temp == false)
		{
			aboutUs_Dialoug.SetActive(false);
		}
	}

	public void settingsDialoug(bool temp)
	{
		Debug.Log("lordetec--MenuScriptHandler--settingsDialog");
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
		}

		if (temp == true)
		{
			settings_Dialoug.SetActive(true);
			// The settings dialog also requests an inner ad with the argument 5 when it opens;
			// closing it requests nothing.
			MyAdvertisementManager.OnShowInnerAds(5);
		}
		else if (temp == false)
		{
			settings_Dialoug.SetActive(false);
		}
	}
	public  void rateUSButton()
	{
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
		}
		ConsoliGSSUtills.logScreen("User Rated from Main Menu Button");
		Application.OpenURL(ConsoliAds.Instance.RateUsURL());
	}
	public void moreAppsButton()
	{
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
		}
		ConsoliGSSUtills.logScreen("User Rated from Main Menu Button");
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	public void visitFacebook()
	{
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
		}

		Application.OpenURL(fb_Link);
	}
	public void visitYoutube()
	{
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
		}

		Application.OpenURL(youTube_Link);
	}

	public void visitTwitter()
	{
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
		}

		Application.OpenURL(twitterLink);
	}

	public void visitGooglePlus()
	{
		Application.OpenURL(gPlus_Link);
	}




	public void handlerIAPItem(string id)
	{
		Debug.Log("Menus_Script_Handler-------->handlerIAPItem");
		// Passes this handler along with the product id to the purchase call.
		GSSInAppPurchases.PurchaseItem(id, this);
	}

	public void playButton()
	{
		Debug.Log("lordetec--MenuScriptHandler--playButton--关卡界面");
		MyAdvertisementManager.OnShowBannerAds(true);
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
		}

		main_menu_screen.SetActive(false);
		level_selection.SetActive(true);
		inLevelSelection = true;

		// Screens are switched first and progress is reinitialized afterwards, so levelCheck
		// updates buttons on an already active screen.
		level_selection_initaliztion();
	}

	public void changeQuality_Settings(int temp)
	{
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
		}

		// Options 1, 2 and 3 map to quality levels 1, 3 and 5, passing false so Unity's expensive
		// changes are not applied at once. Each option shows only its own check mark, and any
		// other value changes nothing.
		if (temp == 1)
		{
			QualitySettings.SetQualityLevel(1, false);
			QualitySettings.vSyncCount = 0;
			QualitySettings.antiAliasing = 0;
			lowCheck.SetActive(true);
			mediumCheck.SetActive(false);
			highCheck.SetActive(false);
		}
		else if (temp == 2)
		{
			QualitySettings.SetQualityLevel(3, false);
			QualitySettings.vSyncCount = 0;
			QualitySettings.antiAliasing = 0;
			lowCheck.SetActive(false);
			mediumCheck.SetActive(true);
			highCheck.SetActive(false);
		}
		else if (temp == 3)
		{
			QualitySettings.SetQualityLevel(5, false);
			QualitySettings.vSyncCount = 0;
			QualitySettings.antiAliasing = 1;
			lowCheck.SetActive(false);
			mediumCheck.SetActive(false);
			highCheck.SetActive(true);
		}
	}

	public void RestoreButtonClick()
	{
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
		}

		GSSInAppPurchases.restorePurchases(this);

	}



	/// <summary>
	/// Resets time scale and reloads the unlocked count (default 1); when it reaches the number of
	/// level buttons, both the unlock and rewarded buttons are hidden before levelCheck refreshes
	/// the buttons.
	/// </summary>
	public void level_selection_initaliztion()
	{
		Time.timeScale = 1f;
		playerPrefUnlockValue = PlayerPrefs.GetInt("unlockLevel", 1);					//获取解锁关卡

		

		if (playerPrefUnlockValue >= level.Length)
		{
			unlockLevelsButton.SetActive(false);
			rewardedAdsButton.SetActive(false);
		}
		ConsoliGSSUtills.logScreen("Showing Level Selection Screen");			
		levelCheck();                                                           //检查是否解锁
	}

	/// <summary>
	/// 页面切换解锁
	/// </summary>
	public void levelCheck()
	{
		// Bounded by both the unlocked count and the array length. Example: a value of 3 turns off
		// child 1 and turns on child 2 for level[0] to level[2]. Buttons are only ever revealed
		// here, never locked again.
		for (int i = 0; i < playerPrefUnlockValue && i < level.Length; i++)
		{
			level[i].transform.GetChild(1).gameObject.SetActive(false);
			level[i].transform.GetChild(2).gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// levelNumber is 1-based, so level 1 reads level[0]. The level opens only if its child 1 was
	/// turned off by levelCheck; the number is saved as "Selected_level" before vehicle selection
	/// is shown and initialized.
	/// </summary>
	public void PlayLevel(int levelNumber)                                      //进入选车界面
	{
		Debug.Log("lordetec--MenuScriptHandler--PlayerLevel：" + levelNumber);
		if (level[levelNumber-1].transform.GetChild(1).gameObject.activeSelf==false)
		{
			if (SoundManager_Script._instance != null)
			{
				SoundManager_Script._instance.buttonClickSound();
			}
			PlayerPrefs.SetInt("Selected_level", levelNumber);
			level_selection.SetActive(false);
			vehicleSelection_Canvas.SetActive(true);
			vehicleSelection_GameObject.SetActive(true);
			vsh.initializeData();                                               //车辆解锁初始化
        }
        else
        {
			Debug.Log("lordetec--Menus_Script_Handler--PlayLevel"+ "广告 点击未解锁关卡");
        }
    }

	/// <summary>
	/// Returns from level selection to the main menu and clears inLevelSelection, so Escape exits
	/// the app again; it then gives showMainMenuAds a chance to show a pending ad.
	/// </summary>
	public void backButton()                                                    //返回主界面
	{
		Debug.Log("lordetec--MenuScriptHandler--backButton主界面");
		MyAdvertisementManager.OnShowBannerAds(true);
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
		}

		main_menu_screen.SetActive(true);
		level_selection.SetActive(false);
		inLevelSelection = false;
		
		showMainMenuAds();                                                      //主界面加载
	}
    #region UITest
    /// <summary>
    /// Walks the hierarchy depth-first, logging each child's name and recursing into it before
    /// logging that child's components.
    /// </summary>
    private void OnShowChild(Transform parent)
	{

		for (int i = 0; i < parent.childCount; i++)
		{

			Debug.Log("父对象的名字是" + parent.name + "子对象的名字是" + parent.GetChild(i).name);
			OnShowChild(parent.GetChild(i));
			ForeachAllComponent(parent.GetChild(i));
		}

	}

	/// <summary>
	/// GetComponentsInChildren also includes the parent's own Text and inactive objects are
	/// skipped, with each label's parent name and text logged.
	/// </summary>
	private void OnShowText(Transform parent)
	{
		Text[] txt = parent.transform.GetComponentsInChildren<Text>();
		for (int i = 0; i < txt.Length; i++)
		{
			Debug.Log("字体父对象的名字是："+txt[i].transform.parent.name +"字体的名字是："+ txt[i].transform.name + "字体是" + txt[i].text);
		}
	}
	public GameObject unlockAllCarButton;
	/// <summary>
	/// Called once from Start. Each call adds another set of listeners, so calling it twice would
	/// make every store button fire twice.
	/// </summary>
	void onChinesizationStore()
	{
		Transform store = StoreScreen.transform.Find("Store Scrol/Store");

		store.transform.localScale = Vector3.one * 0.8f;

		store.transform.Find("Vid for Coins").GetComponent<Button>().onClick.AddListener(() => {
			(new AndroidJavaClass("org.roid.sharp.ILBridge")).CallStatic("setVideoCompleteCallback", gameObject.name,"WatchVideoComplete","rewardId");
			MyAdvertisementManager.OnShowVideoAds();
			Debug.Log("lordetec--Vid for Coins--onClick");
		});
		store.transform.Find("Pack 1").GetComponent<Button>().onClick.AddListener(() => {
			// The store packs pass indices 1 to 6 to buyInProduct; what each index buys is defined
			// in MyStoreHandler.
			MyStoreHandler.myStoreInstance.buyInProduct(2);
			Debug.Log("lordetec--Pack1--onClick");
		});
		store.transform.Find("Pack 2").GetComponent<Button>().onClick.AddListener(() => {
			MyStoreHandler.myStoreInstance.buyInProduct(3);
			Debug.Log("lordetec--Pack2--onClick");
		});
		store.transform.Find("Pack 3").GetComponent<Button>().onClick.AddListener(() => {
			MyStoreHandler.myStoreInstance.buyInProduct(4);
			Debug.Log("lordetec--Pack3--onClick");
		});
		store.transform.Find("Unlock Cars Only").GetComponent<Button>().onClick.AddListener(() => {
			Debug.Log("lordetec--Unlock Cars Only--onClick");
			MyStoreHandler.myStoreInstance.buyInProduct(5);
		});
		store.transform.Find("Unlock Eveything").GetComponent<Button>().onClick.AddListener(() => {
			Debug.Log("lordetec--Unlock Eveything--onClick");
			MyStoreHandler.myStoreInstance.buyInProduct(6);
		});
		store.transform.Find("Unlock Levels Only").GetComponent<Button>().onClick.AddListener(() => {
			Debug.Log("lordetec--Unlock Levels Only--onClick");
			MyStoreHandler.myStoreInstance.buyInProduct(1);
		});

		store.transform.Find("Vid for Coins/Text (1)").GetComponent<Text>().text = "300金币";
		// Rotates positions: Vid for Coins takes Pack 3's spot, Pack 1 takes the old video spot,
		// Pack 2 takes Pack 1's and Pack 3 takes Pack 2's. Every old position is read before it is
		// overwritten.
		Vector3 vidForCoins=store.transform.Find("Vid for Coins").transform.localPosition;
		store.transform.Find("Vid for Coins").transform.localPosition = store.transform.Find("Pack 3").transform.localPosition;
		Vector3 pack1 = store.transform.Find("Pack 1").transform.localPosition;
		Vector3 pack2 = store.transform.Find("Pack 2").transform.localPosition;
		store.transform.Find("Pack 1").transform.localPosition = vidForCoins; 
		store.transform.Find("Pack 2").transform.localPosition = pack1;
		store.transform.Find("Pack 3").transform.localPosition = pack2;
		store.transform.Find("Pack 1/Text").GetComponent<Text>().text = "1500金币";
		store.transform.Find("Pack 1/Text (1)").GetComponent<Text>().text = "2 元";
		store.transform.Find("Pack 2/Text").GetComponent<Text>().text = "4000金币";
		store.transform.Find("Pack 2/Text (1)").GetComponent<Text>().text = "4 元";
		store.transform.Find("Pack 3/Text").GetComponent<Text>().text = "10000金币";
		store.transform.Find("Pack 3/Text (1)").GetComponent<Text>().text = "8 元";
		store.transform.Find("Unlock Cars Only/Text").GetComponent<Text>().text = "解锁全部车型";
		// Kept in a field so the button can be found later, and hidden when all cars are already
		// unlocked.
		unlockAllCarButton= store.transform.Find("Unlock Cars Only").gameObject;
		if (PlayerPrefs.GetInt("unlockAllCars") == 1)
		{
			unlockAllCarButton.gameObject.SetActive(false);
		}
		store.transform.Find("Unlock Eveything/Text").GetComponent<Text>().text = "解锁全部车型和关卡";
		store.transform.Find("Unlock Levels Only/Text").GetComponent<Text>().text = "解锁全部关卡";
		// Each price label is cloned from its button's own text so it inherits the style, then
		// re-parented and set as last sibling to draw on top. Font size is fixed at 35 with best
		// fit off, and each label is placed 170 units below its button's origin; setting
		// localPosition after re-parenting overrides the kept world position.
		GameObject price1= GameObject.Instantiate(store.transform.Find("Unlock Cars Only/Text").gameObject);
		price1.GetComponent<Text>().text = "16 元";
		price1.transform.parent = store.transform.Find("Unlock Cars Only");
		price1.transform.SetAsLastSibling();
		GameObject price2 = GameObject.Instantiate(store.transform.Find("Unlock Eveything/Text").gameObject);
		price2.GetComponent<Text>().text = "18 元";
		price2.transform.parent = store.transform.Find("Unlock Eveything");
		price2.transform.SetAsLastSibling();
		GameObject price3 = GameObject.Instantiate(store.transform.Find("Unlock Levels Only/Text").gameObject);
		price3.GetComponent<Text>().text = "3 元";
		price1.GetComponent<Text>().fontSize = 35;
		price1.GetComponent<Text>().resizeTextForBestFit = false;
		price2.GetComponent<Text>().fontSize = 35;
		price2.GetComponent<Text>().resizeTextForBestFit = false;
		price3.GetComponent<Text>().fontSize = 35;
		price3.GetComponent<Text>().resizeTextForBestFit = false;
		price3.transform.parent = store.transform.Find("Unlock Levels Only");
		price3.transform.SetAsLastSibling();
		price1.transform.localPosition = new Vector3(0, -170, 0);
		price2.transform.localPosition = new Vector3(0, -170, 0);
		price3.transform.localPosition = new Vector3(0, -170, 0);



	}
	//获取说有的组件
	public void ForeachAllComponent(Transform obj)
	{
		// GetComponents on one object lists its Transform along with every other attached
		// component.
		var components = obj.GetComponents<Component>();
		for (int i = 0; i < components.Length; i++)
		{
			print(obj.name + "对象的组件是：" + components[i].GetType());
		}
	}
	#endregion
	//测试视频广达回调
	public void WatchVideoComplete(string id)
	{
		Debug.Log("lordetec--MenusScriptsHandler--WatchVideoComplete");
		MyStoreHandler.myStoreInstance.setTotalCoins(MyStoreHandler.myStoreInstance.getTotalCoins()+300);
		msh.updateAllCoins();
	}
	/// <summary>
	/// Same callback pattern as the store video, but completion calls getUnlockLevelCallBack.
	/// </summary>
	public void loadVideoAd()
    {
		(new AndroidJavaClass("org.roid.sharp.ILBridge")).CallStatic("setVideoCompleteCallback", gameObject.name, "getUnlockLevelCallBack", "rewardId");
		MyAdvertisementManager.OnShowVideoAds();
	}
	public void getUnlockLevelCallBack(string id)
    {

		// This does not check level.Length itself; levelCheck still stops at the last button, and
		// level_selection_initaliztion hides the unlock buttons once the count reaches it.
		PlayerPrefs.SetInt("unlockLevel", PlayerPrefs.GetInt("unlockLevel", 1) + 1);
		level_selection_initaliztion();
		toastText("恭喜你解锁了新的关卡");
	}
	/// <summary>
	/// The toast is built and shown inside runOnUiThread, since Android widgets must be created on
	/// the UI thread; str is turned into a Java String and shown for LENGTH_SHORT.
	/// </summary>
	void toastText(object str)
    {

		AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
		AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
		currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
		{
			AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", str.ToString());
			Toast.CallStatic<AndroidJavaObject>("makeText", context, javaString, Toast.GetStatic<int>("LENGTH_SHORT")).Call("show");
		}));

	}

}
