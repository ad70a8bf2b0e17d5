/*
 * Keeps the player's coin balance in PlayerPrefs, prices store items from inspector arrays, and
 * grants in-app purchase rewards. One instance is meant to stay alive across scenes through the
 * static myStoreInstance. A purchase starts in buyInProduct, which turns an index into an SKU ID
 * and hands it to Java billing classes, with this GameObject's name and the PurchaseSuccessful
 * method name registered as the callback target. PurchaseSuccessful compares the returned ID
 * against SKUS entries 0 to 6 and writes unlock flags and coins to PlayerPrefs. A finished
 * rewarded video adds videoReward coins through the ad event subscribed in OnEnable.
 */
using System;
using UnityEngine.Purchasing;
using UnityEngine;
using Object = System.Object;
using ConsoliPELDERIXUtills = ConsoliGSSUtills;
using PELDERIXInAppPurchases = GSSInAppPurchases;


public class MyStoreHandler : MonoBehaviour  , IGSSInAppPurchases  {
	/// <summary>
	/// Holds the last balance passed to setTotalCoins; every read goes to PlayerPrefs instead, so
	/// this field is only a copy.
	/// </summary>
	int totalCoins;
	[Header ("######### Rewards per Level #########")]
	public int[] totalRewardsPerLevel;
	[Header ("######### Cost of Product #########")]
	public int[] costOfProduct;
	[Header ("######### Video Ads Rewards and Coins Packs #########")]
	[SerializeField]
	bool inMyStoreRewardedAds;
	public int videoReward;
	public int firstPack;
	public int secondPack;
	public int thirdPack;
	[Header ("######### Store Related Buttons #########")]
	public GameObject RemoveAdsButton;
	public GameObject unlockAllButton;
	public GameObject inAppSheet;

	[Header("######### PELDERIX-INAPPS Script Reference #########")] 
	public PELDERIXInAppPurchases pelderixInApp;

	public static MyStoreHandler myStoreInstance;
		
	void Awake()
	{
		// The first instance to wake becomes the shared instance; a later copy destroys its own
		// GameObject.
		if (myStoreInstance == null)
		{
			myStoreInstance = this;
		}
		else if (myStoreInstance != this)
		{
			Destroy(gameObject);
		}
		DontDestroyOnLoad(gameObject);
	}
	
	void OnEnable() {

		// Subscribing here and unsubscribing in OnDisable stops a disabled handler from receiving
		// ad callbacks.
		ConsoliAds.onRewardedVideoAdShownEvent += rewardedAdCompleted;
	}

	void OnDisable() {
		
		ConsoliAds.onRewardedVideoAdShownEvent -= rewardedAdCompleted;

	}


	void Start()
	{
		Debug.Log("sasa--MyStoreHandler--Start--adPurchase");
	    // Registers this GameObject's name and the PurchaseSuccessful method name with the Java
	    // helper so purchase results can be addressed back to this script by name.
	    AndroidJavaClass purchaseObj = new AndroidJavaClass("org.roid.purchase.PurchaseHelper");
	    purchaseObj.SetStatic("purchaseObject",this.gameObject.name); 
	    purchaseObj.SetStatic("purchaseFunction","PurchaseSuccessful"); 
        purchaseObj.CallStatic("addPurchase"); 

        RemoveAdsButton.SetActive (false);
	}

	public int getTotalCoins()
	{
		// The balance reads as 0 when the key has never been written.
		return PlayerPrefs.GetInt ("totalCoins_Earned");
	}

	public void setTotalCoins(int temp)
	{
		
		totalCoins = temp;
		// No Save call here, so the value reaches disk only on a later PlayerPrefs.Save or when
		// the application quits.
		PlayerPrefs.SetInt ("totalCoins_Earned", totalCoins);
	}

	///Reward Player With coins according to level


	public int assignCoinsPerLevel(int levelNumber)
	{

		return totalRewardsPerLevel [levelNumber];


	}




///We carr out actions , this  function says if player has enough coins

	bool returnCheckTotalCoinsForProduct(int productNumber)
	{
		// Example: with a balance of 500 and costOfProduct[2] of 500, the check passes, since an
		// equal balance counts as enough.
		if (getTotalCoins () >= costOfProduct [productNumber])
			return true;
		else
			return false;
	}


///we carry out actions , this  function says if player has enough coins and allow then complex operations

	public bool buyProduct(int productNumber)
	{
        Debug.Log("sas--MyStoreHandler--buyProduct:" + returnCheckTotalCoinsForProduct(productNumber));
        // Only reports whether the product is affordable; no coins are deducted here.
        return returnCheckTotalCoinsForProduct (productNumber);
	}

///we carry out actions , this  function return the cost in coins of the product

	public int returnCostOfProduct(int productNumber)
	{
		return costOfProduct [productNumber];
	}
	public void showRewardedAd()
	{
		ConsoliPELDERIXUtills.showRewardedVideo ();
	}
	void rewardedAdCompleted() {
		if (inMyStoreRewardedAds){
			ConsoliPELDERIXUtills.logScreen("Rewarded video ad completed now giving reward of: "+videoReward+" Coins");
			// Goes through the static instance, so the coins land on the shared handler; for
			// example, 200 coins and a videoReward of 50 become 250.
			myStoreInstance.setTotalCoins(myStoreInstance.getTotalCoins()+videoReward);
		}




		// Runs whether or not a reward was granted above.
		Menus_Script_Handler.msh.updateAllCoins ();
	}



	public void buyInApp(int temp){
		Debug.Log("sasa--BuyInApp--temp:" + temp);
	}

    public void handlerIAPItem(string id)
    {
        Debug.Log("sasa--MyStoreHandler-------->handlerIAPItem：" +id);

        // Sets the callback target again just before paying, not only at Start.
        AndroidJavaClass purchaseObj = new AndroidJavaClass("org.roid.purchase.PurchaseHelper");
        purchaseObj.SetStatic("purchaseObject",this.gameObject.name); 
        purchaseObj.SetStatic("purchaseFunction","PurchaseSuccessful"); 

	    AndroidJavaClass iapObj = new AndroidJavaClass("org.roid.hms.billing.HMSBillingManager");

        // Starts payment for the given SKU ID; a success comes back later through
        // PurchaseSuccessful.
        iapObj.CallStatic("payNew", id); 
    }

    public void PurchaseSuccessful(string Id)
    {
        Debug.Log("sasa--MyStoreHandler-------->PurchaseSuccessful：" + Id);

		// Each SKU check is a separate if, so the ID is compared against all seven entries; SKUS
		// needs at least seven items or this throws.
		if (Id.Equals(pelderixInApp.SKUS[0].ID)) {
            Debug.Log("In Apps Purchased Successfully: Remove Ads");
            ConsoliPELDERIXUtills.removeAds();
    		RemoveAdsButton.SetActive (false);
		}
        
		if (Id.Equals(pelderixInApp.SKUS[1].ID)) {
            Debug.Log("In Apps Purchased Successfully: Unlock All Levels");
			Menus_Script_Handler.msh.unlockLevelsButton.gameObject.SetActive (false);
			// Level 12 is stored as the unlock marker; the combined unlock button hides only if
			// cars were already unlocked.
			PlayerPrefs.SetInt ("unlockLevel",12);
			PlayerPrefs.Save ();
			if (PlayerPrefs.GetInt ("unlockAllCars") == 1) {
				unlockAllButton.SetActive (false);
			}

			Menus_Script_Handler.msh.levelCheck ();
		}

		if (Id.Equals(pelderixInApp.SKUS[2].ID)) {
            Debug.Log("In Apps Purchased Successfully Pack of "+firstPack+" Coins");
			myStoreInstance.setTotalCoins(myStoreInstance.getTotalCoins()+firstPack);
			Menus_Script_Handler.msh.updateAllCoins ();
		}
		if (Id.Equals(pelderixInApp.SKUS[3].ID)) {
            Debug.Log("In Apps Purchased Successfully Pack of  "+secondPack+" Coins");
			myStoreInstance.setTotalCoins(myStoreInstance.getTotalCoins()+secondPack);
			Menus_Script_Handler.msh.updateAllCoins ();
		}
		if (Id.Equals(pelderixInApp.SKUS[4].ID)) {
            Debug.Log("In Apps Purchased Successfully Pack of  "+thirdPack+" Coins");
			myStoreInstance.setTotalCoins(myStoreInstance.getTotalCoins()+thirdPack);
			Menus_Script_Handler.msh.updateAllCoins ();
		}
		if (Id.Equals(pelderixInApp.SKUS[5].ID)) {
            Debug.Log("In Apps Purchased Successfully: Unlock All Cars");
			PlayerPrefs.SetInt ("unlockAllCars",1);

			Menus_Script_Handler.msh.unlockAllCarButton.gameObject.SetActive (false);

			PlayerPrefs.Save ();
			// Mirrors the check in the levels branch, so the combined button hides once both
			// levels (12 or more) and cars are unlocked, in whichever order they were bought.
			if(PlayerPrefs.GetInt ("unlockLevel") >= 12){
				unlockAllButton.SetActive (false);
			}
			// Marks Car0 through Car4 as owned.
			for(int i = 0;i<5;i++)
				PlayerPrefs.SetInt ("Car"+i, 1);
		}
		if (Id.Equals(pelderixInApp.SKUS[6].ID)) {
            ConsoliPELDERIXUtills.logScreen("In Apps Purchased Successfully: Unlock Everything");
			PlayerPrefs.SetInt ("unlockLevel",12);
			Menus_Script_Handler.msh.levelCheck ();
			ConsoliPELDERIXUtills.removeAds();
			for(int i = 0;i<5;i++)
				PlayerPrefs.SetInt ("Car"+i, 1);
			RemoveAdsButton.SetActive (false);
			unlockAllButton.SetActive (false);
		}


		// One Save after all the branches persists the coin and flag writes made above.
		PlayerPrefs.Save ();

			
	}
	public void RestoreButtonClick() {
		// Passes this handler as the receiver for restored purchases.
		PELDERIXInAppPurchases.restorePurchases (this);
	}
	public void PurchaseFailed(string Id) {
		if (pelderixInApp.SKUS[0].ID.Equals(Id)){
            Debug.Log("######################## Remove Ads InApp Canceled ###########################");
		}
		if (pelderixInApp.SKUS[1].ID.Equals(Id)){
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
		}
		if (pelderixInApp.SKUS[2].ID.Equals(Id)){
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
		}
		if (pelderixInApp.SKUS[3].ID.Equals(Id)){
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
		}
		if (pelderixInApp.SKUS[4].ID.Equals(Id)){
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
		}
		if (pelderixInApp.SKUS[5].ID.Equals(Id)){
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
		}
		if (pelderixInApp.SKUS[6].ID.Equals(Id)){
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
		}

		// Closes the in-app sheet for any failed ID, including one that matches no entry.
		inAppSheet.SetActive (false);
	}


	/// <summary>
	/// Shows a short Android toast; the Java calls run inside runOnUiThread because the toast is
	/// built and shown on the activity's UI thread.
	/// </summary>
	void toastText(object str)
	{
		var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");  
		AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
		currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
			AndroidJavaObject javaString = new AndroidJavaObject ("java.lang.String", str.ToString());
			Toast.CallStatic<AndroidJavaObject>("makeText", context, javaString, Toast.GetStatic<int>("LENGTH_SHORT")).Call("show");
		})); 
	}



    public void buyInProduct(int temp){

         Debug.Log("sasa--buyInProduct--temp:" + temp);
         // temp indexes SKUS: 0 removes ads, 1 unlocks levels, 2 to 4 are the coin packs, 5
         // unlocks cars and 6 unlocks everything, as PurchaseSuccessful handles them.
         this.handlerIAPItem(pelderixInApp.SKUS[temp].ID);    
    }



}	
