/*
 * Each test builds a fresh Play, which runs the game from its first scene, and can seed
 * PlayerPrefs before the game starts. The test then drives the game with text commands such as
 * "wait", "send", "click", "key", "touch", "move" and "slide". It asserts on objects found by
 * scene path, on saved PlayerPrefs values and on the lines the game printed. Play clears the
 * billing paid and owned sets and calls Engine.Reset on construction, and the assembly attribute
 * in Play turns off parallel test runs, so the steps inside one test share static state such as
 * PlayerPrefs, Time.timeScale and Play.Serve. Race skips past the menu's loading and loads scene 2
 * with a chosen level and car.
 */
using System.Net;
using System.Text;
using org.roid.hms.billing;
using TorteTo;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

/// <summary>One test for each job of JOBS.md, driven through the scenes the start builds.</summary>
public class JobTests {
	/// <summary>
	/// Scene paths reused as prefixes for their children; the garage path contains spaces, so
	/// commands that target it wrap it in escaped quotes.
	/// </summary>
	const string Garage = "Menus/Vehicle Selection Canvas", Store = "Menus/Store Screen/Store Scrol/Store";

	[Fact]
	public void SplashLoadsTheMainMenu() {
		// The constructor alone runs until the menu scene has loaded, so Engine.scene is already 1
		// with no wait.
		Play game = new Play();
		Assert.Equal(1, Engine.scene);
		Assert.NotNull(game["Menus"]);
	}

	[Fact]
	public void MainMenuOpens() {
		Play game = new Play().Do("wait 1");
		Menus_Script_Handler menu = game.Get<Menus_Script_Handler>("Menus");
		Assert.Equal(menu.privacyLinks[1], menu.currentPrivacyLink);
		Assert.True(game.Active("Menus/About Us/Facebook"));
		game.Printed("Sound: Menu Music");
		game.Printed("Ad: banner");
		// The loading overlay is still shown after 1 second and gone after 5.1 seconds, so its
		// timer ends between those two points.
		Assert.True(game.Active("Menus/Loading"));
		game.Do("wait 4.1");
		Assert.False(game.Active("Menus/Loading"));
		// A fresh run starts with 500 coins, and the main menu label shows the same number as
		// text.
		Assert.Equal(500, game.Coins);
		Assert.Equal("500", game.Get<Text>("Menus/Main Menu/Coins").text);
		Assert.Equal("1500金币", game.Get<Text>(Store + "/Pack 1/Text").text);
		Assert.Equal(new Vector3(900, 0, 0), game[Store + "/Vid for Coins"].transform.localPosition);
	}

	[Fact]
	public void SoundSettingsAreSavedAndComeBack() {
		// Each slide runs the slider's handler, which moves the listener volume and the music
		// source right away.
		Play game = new Play().Do("wait 0.1", "slide Menus/Settings/Volume 0.25", "slide Menus/Settings/Music 0.5");
		Assert.Equal(0.25f, AudioListener.volume);
		Assert.Equal(0.5f, game.Get<AudioSource>("SoundManager/Music").volume);
		// Reloading scene 1 inside the same run keeps PlayerPrefs, so the sliders and the music
		// source must read the saved values back.
		UnityEngine.SceneManagement.SceneManager.LoadScene(1);
		game.Do("wait 0.1");
		Assert.Equal(0.25f, game.Get<Slider>("Menus/Settings/Volume").value);
		Assert.Equal(0.5f, game.Get<Slider>("Menus/Settings/Music").value);
		Assert.Equal(0.5f, game.Get<AudioSource>("SoundManager/Music").volume);
		game.Do("slide Menus/Settings/Volume 0.75");
		Assert.Equal(0.75f, PlayerPrefs.GetFloat("savedVolume"));
	}

	[Fact]
	public void SettingsDialogAndQuality() {
		// "send" names an object, a method on it and an optional argument; opening settings is
		// also expected to request an interstitial with argument 5.
		Play game = new Play().Do("wait 0.1", "send Menus settingsDialoug true");
		Assert.True(game.Active("Menus/Settings"));
		game.Printed("Ad: interstitial 5");
		string[] checks = { "Low Check", "Medium Check", "High Check" };
		// Buttons 1 to 3 map to quality levels 1, 3 and 5 by quality * 2 - 1 (button 2 gives level
		// 3), and only the check mark of the chosen button stays active.
		for (int quality = 1; quality <= 3; quality++) {
			game.Do("send Menus changeQuality_Settings " + quality);
			Assert.Equal(quality * 2 - 1, QualitySettings.GetQualityLevel());
			for (int i = 0; i < 3; i++) Assert.Equal(i == quality - 1, game.Active("Menus/Settings/" + checks[i]));
		}
		game.Do("send Menus settingsDialoug false");
		Assert.False(game.Active("Menus/Settings"));
	}

	[Fact]
	public void AboutUsAndTheLinksOpen() {
		Play game = new Play().Do("wait 0.1", "send Menus aboutUsDialoug true");
		Assert.True(game.Active("Menus/About Us"));
		Assert.Equal("A racing game: twelve tracks, five cars.", game.Get<Text>("Menus/About Us/Text").text);
		// Each link method prints one OpenURL line; the four social links share one pattern, which
		// the loop below checks.
		game.Do("send Menus rateUSButton", "send Menus moreAppsButton", "send Menus visitFacebook", "send Menus visitYoutube",
			"send Menus visitTwitter", "send Menus visitGooglePlus", "send Menus privacyButton_Click");
		game.Printed("OpenURL: https://play.google.com/store/apps/details?id=com.example.racing");
		game.Printed("OpenURL: https://play.google.com/store/apps/developer?id=Example+Studio");
		foreach (string link in new[] { "facebook", "youtube", "twitter", "plus" }) game.Printed("OpenURL: https://" + link + ".example/racing");
		game.Printed("OpenURL: https://example.com/privacy/1");
	}

	[Fact]
	public void LevelSelectionShowsUnlockedLevelsAndStars() {
		// The values are seeded before the game starts because the level selection reads them when
		// it is built: levels 1 to 3 are open, a stored 0 for level 1 lights its third star, and a
		// stored 1 for level 2 leaves it dark.
		Play game = new Play(0, () => { PlayerPrefs.SetInt("unlockLevel", 3); PlayerPrefs.SetInt("levelStars1", 0); PlayerPrefs.SetInt("levelStars2", 1); });
		game.Do("wait 0.1", "send Menus playButton");
		Assert.True(game.Active("Menus/Level Selection/Level 3/Unlocked"));
		Assert.True(game.Active("Menus/Level Selection/Level 4/Locked"));
		Assert.True(game.Active("Menus/Level Selection/Level 1/Star 3/Lit"));
		Assert.False(game.Active("Menus/Level Selection/Level 2/Star 3/Lit"));
		// Level 4 is locked, so asking to play it must not open the garage.
		game.Do("send Menus PlayLevel 4");
		Assert.False(game.Active(Garage));
		// This value is set before leaving the level selection; the back step is then expected to
		// print a Facebook interstitial.
		PlayerPrefs.SetInt("ChartBoastPart", 1);
		// The short wait lets the Escape handling finish in the following frames before the menus
		// are checked.
		game.Do("key Escape", "wait 0.01");
		Assert.True(game.Active("Menus/Main Menu"));
		Assert.False(game.Active("Menus/Level Selection"));
		game.Printed("Ad: Facebook interstitial fb-interstitial");
		game.Do("send Menus playButton", "send Menus backButton");
		Assert.True(game.Active("Menus/Main Menu"));
	}

	[Fact]
	public void WatchingAVideoUnlocksTheNextLevel() {
		// The click target is quoted because its path contains spaces; from a fresh run it raises
		// unlockLevel to 2.
		Play game = new Play().Do("wait 0.1", "send Menus playButton", "click \"Menus/Level Selection/Watch Vid to Unlock\"");
		Assert.Equal(2, PlayerPrefs.GetInt("unlockLevel"));
		Assert.True(game.Active("Menus/Level Selection/Level 2/Unlocked"));
		game.Printed("Toast: 恭喜你解锁了新的关卡");
	}

	[Fact]
	public void RewardedAdUnlocksALevelAndGivesCoins() {
		// One rewarded video both unlocks level 2 and adds 250 coins (500 + 250 = 750), and the
		// store's coin label follows.
		Play game = new Play().Do("wait 0.1", "send Menus playButton", "send Menus showRewardedAd");
		game.Printed("Ad: Facebook rewarded video fb-rewarded");
		Assert.Equal(2, PlayerPrefs.GetInt("unlockLevel"));
		Assert.True(game.Active("Menus/Level Selection/Level 2/Unlocked"));
		Assert.Equal(750, game.Coins);
		Assert.Equal("750", game.Get<Text>("Menus/Store Screen/Coins").text);
	}

	[Fact]
	public void GarageBrowsesAndUnlocksCars() {
		// Level 6 must be open before it can be played; its garage uses the City set and the City
		// skybox.
		Play game = new Play(0, () => PlayerPrefs.SetInt("unlockLevel", 6));
		game.Do("wait 0.1", "send Menus playButton", "send Menus PlayLevel 6");
		Assert.True(game.Active("Vehicle Selection/City"));
		Assert.Equal("City Sky", RenderSettings.skybox.name);
		// Moving right shows car 1: it plays that car's engine sound, shows its stats and its 1500
		// price, and moves the camera to z 10.
		game.Do("send \"" + Garage + "\" SelectionButtonEvent Right");
		game.Printed("Sound: Engine 1");
		Assert.True(game.Active(Garage + "/Stats 1"));
		Assert.Equal("1500", game.Get<Text>(Garage + "/Locked/Price").text);
		Assert.Equal(10, game["Vehicle Selection/Camera"].transform.position.z);
		// 500 coins is less than the 1500 price, so unlocking shows the Insufficient Coins panel;
		// openStore hides that panel and opens the store.
		game.Do("send \"" + Garage + "\" unlockCar");
		Assert.True(game.Active(Garage + "/Insufficient Coins"));
		game.Do("send \"" + Garage + "\" openStore");
		Assert.True(game.Active("Menus/Store Screen"));
		Assert.False(game.Active(Garage + "/Insufficient Coins"));
		// With 2000 coins the second attempt succeeds: 2000 - 1500 = 500 remain, Car1 is saved as
		// 1, and the Select button appears.
		PlayerPrefs.SetInt("totalCoins_Earned", 2000);
		game.Do("send \"" + Garage + "\" unlockCar");
		Assert.Equal(1, PlayerPrefs.GetInt("Car1"));
		Assert.Equal(500, game.Coins);
		Assert.True(game.Active(Garage + "/Select"));
		game.Do("send \"" + Garage + "\" SelectionButtonEvent Left", "send \"" + Garage + "\" backVehicleSelection");
		Assert.False(game.Active(Garage));
		Assert.True(game.Active("Menus/Level Selection"));
	}

	[Fact]
	public void ChoosingACarOpensItsColoursThenTheRace() {
		// Car 0 is open from the start; selecting it first opens its colour picker instead of the
		// race.
		Play game = new Play().Do("wait 0.1", "send Menus playButton", "send Menus PlayLevel 1", "send \"" + Garage + "\" selectCurrentCar");
		Assert.True(game.Active(Garage + "/Color Picker 0"));
		// Going back from the picker closes it and hides the Left arrow but stays in the garage.
		game.Do("send \"" + Garage + "\" backVehicleSelection");
		Assert.False(game.Active(Garage + "/Color Picker 0"));
		Assert.False(game.Active(Garage + "/Left"));
		Assert.True(game.Active(Garage));
		// Selecting again and waiting 0.3 seconds plays the voice line and loads scene 2 with a
		// clone of player car 0.
		game.Do("send \"" + Garage + "\" selectCurrentCar", "wait 0.3");
		game.Printed("Sound: Voice Male 1");
		Assert.Equal(2, Engine.scene);
		Assert.NotNull(game["Player Car 0(Clone)"]);
	}

	[Fact]
	public void StoreVideoTileGivesThreeHundredCoins() {
		// The video tile adds 300 coins (500 + 300 = 800), and the main menu label updates even
		// while the store is open.
		Play game = new Play().Do("wait 0.1", "send Menus storeStatus true");
		Assert.True(game.Active("Menus/Store Screen"));
		game.Do("click \"" + Store + "/Vid for Coins\"");
		Assert.Equal(800, game.Coins);
		Assert.Equal("800", game.Get<Text>("Menus/Main Menu/Coins").text);
		game.Do("send Menus storeStatus false");
		Assert.False(game.Active("Menus/Store Screen"));
	}

	[Fact]
	public void InAppPurchasesGoToBilling() {
		// With the car unlock already marked owned before start, opening the store is expected to
		// set Car4 to 1 and print no exception.
		Play game = new Play(0, () => HMSBillingManager.owned.Add("com.example.racing.unlockcars")).Do("wait 0.1", "send Menus storeStatus true");
		Assert.DoesNotContain("Exception", game.Output);
		Assert.Equal(1, PlayerPrefs.GetInt("Car4"));
		// The purchase sheet is switched on by hand so that the click below can be checked for
		// closing it.
		game["Menus/In App Sheet"].SetActive(true);
		// An unpaid product prints its billing line, closes the sheet and leaves the coins at 500.
		game.Do("click \"" + Store + "/Pack 1\"");
		game.Printed("Billing: com.example.racing.coins1500 unpaid");
		Assert.False(game.Active("Menus/In App Sheet"));
		Assert.Equal(500, game.Coins);
		// Once the product is marked paid, the purchase handler adds 1500 coins: 500 + 1500 =
		// 2000.
		HMSBillingManager.paid.Add("com.example.racing.coins1500");
		game.Do("send Menus handlerIAPItem com.example.racing.coins1500");
		Assert.Equal(2000, game.Coins);
		// RestoreButtonClick picks up the remove-ads product from the owned set and saves
		// removeAds as 1.
		HMSBillingManager.owned.Add("com.example.racing.removeads");
		game.Do("send Menus RestoreButtonClick");
		Assert.Equal(1, PlayerPrefs.GetInt("removeAds"));
	}

	[Fact]
	public void RaceStarts() {
		// Race(9, 2) loads level 9 with car 2; the level uses the rain skybox while the Rain
		// object stays off, and no NPC clone numbered 2 exists.
		Play game = new Play().Race(9, 2);
		Gameplay_Script_Handler race = Gameplay_Script_Handler.gsh;
		Assert.True(game.Active("Levels/Level 9"));
		Assert.Equal("Rain Sky", RenderSettings.skybox.name);
		Assert.False(game.Active("Gameplay/Rain"));
		Assert.Equal("   关卡 9", race.trackText.text);
		Assert.True(race.NosButton.interactable);
		Assert.Equal("Player Car 2(Clone)", race.player.name);
		Assert.Null(game["NPC Car 2(Clone)"]);
		Assert.True(game.Active("Gameplay/Loading"));
		// After 2.1 seconds loading has ended: five cars are ranked, the countdown reads 3, its
		// camera is on and the AI is still disabled.
		game.Do("wait 2.1");
		Assert.Equal(5, race.rpsStorage.positionScript.Count);
		Assert.Equal("3", race.setGo_text.text);
		Assert.True(game.Active("Levels/Level 9/Countdown Camera"));
		Assert.False(game["NPC Car 0(Clone)"].GetComponent<RCC_AICarController>().enabled);
		// After 3 more seconds the countdown is over, the AI cars drive and the controls are
		// shown.
		game.Do("wait 3");
		Assert.False(game.Active("Levels/Level 9/Countdown Camera"));
		Assert.True(game["NPC Car 0(Clone)"].GetComponent<RCC_AICarController>().enabled);
		Assert.True(game.Active("Gameplay/Controls"));
		game.Do("send Gameplay initializeObjective_Text");
		Assert.Equal("Level 9: finish first", game.Get<Text>("Gameplay/Objective/Panel/Text").text);
		// Confirming the objective closes it; openSecondaryObjective 1 then shows the text of the
		// first secondary objective.
		game.Do("send Gameplay Ok_dailoug_pressed", "send Gameplay openSecondaryObjective 1");
		Assert.False(game.Active("Gameplay/Objective"));
		Assert.Equal("Mind the falls", game.Get<Text>("Gameplay/Secondary Objective/Panel/Text").text);
	}

	[Fact]
	public void NitroStartsAndTheBarFollows() {
		// A 6 second wait passes both the 2.1 second loading and the 3 second countdown seen in
		// RaceStarts, so the nitro button can be used.
		Play game = new Play().Race(5).Do("wait 6");
		RCC_CarControllerV3 car = Gameplay_Script_Handler.gsh.player.GetComponent<RCC_CarControllerV3>();
		game.Do("click \"Gameplay/Nitro Controls/NOS\"");
		Assert.True(car.startUseNOS);
		Assert.False(Gameplay_Script_Handler.gsh.NosButton.interactable);
		game.Do("wait 1");
		// One second of nitro leaves NoS between 70 and 80, and the bar shows NoS / 100, so 75
		// would give a fill of 0.75.
		Assert.InRange(car.NoS, 70, 80);
		Assert.Equal(car.NoS / 100f, game.Get<Image>("Gameplay/Nitro Controls/Nitro Bar").fillAmount);
	}

	[Fact]
	public void PauseResumeRestartAndHome() {
		Play game = new Play().Race(1);
		GameObject before = game["Gameplay"];
		// Restarting replaces the Gameplay object with a new instance.
		game.Do("send Gameplay restart_game_play");
		Assert.NotSame(before, game["Gameplay"]);
		game.Do("wait 5", "key Escape");
		Assert.True(game.Active("Gameplay/Pause"));
		game.Printed("Sound stopped: Race Music");
		// Right after the pause, time still runs at 1; it is near zero only after half a second,
		// so the pause slows time gradually.
		Assert.Equal(1, Time.timeScale);
		game.Do("wait 0.5");
		Assert.True(Time.timeScale < 0.001f);
		game.Do("wait 0.01");
		game.Printed("Ad: Facebook interstitial fb-interstitial");
		game.Do("send Gameplay resume_game_play");
		Assert.Equal(1, Time.timeScale);
		Assert.False(game.Active("Gameplay/Pause"));
		// A resume sent 0.2 seconds into the slowdown must hold time at 1 even after another 0.5
		// seconds.
		game.Do("key Escape", "wait 0.2", "send Gameplay resume_game_play", "wait 0.5");
		Assert.Equal(1, Time.timeScale);
		game.Do("send Gameplay home");
		Assert.Equal(1, Engine.scene);
	}

	[Fact]
	public void FinishCompletesTheLevel() {
		// Two NPC cars are moved ahead, and NPC 1 crosses first; a finishing NPC gets its
		// handbrake set but does not switch on the finish camera.
		Play game = new Play().Race(1).Do("wait 5", "move \"NPC Car 1(Clone)\" 4 0 900", "move \"NPC Car 3(Clone)\" 8 0 800", "touch Finish \"NPC Car 1(Clone)\"");
		// The saved coins are set to 1200 before the player finishes; the later asserts match
		// third place (position 2): 1200 + 300 = 1500, star 2 stays dark, and levelStars1 is saved
		// as 2.
		PlayerPrefs.SetInt("totalCoins_Earned", 1200);
		Assert.Equal(1, game["NPC Car 1(Clone)"].GetComponent<RCC_CarControllerV3>().handbrakeInput);
		Assert.False(game.Active("Finish/Finish Camera"));
		// The player's finish sets its handbrake and points the finish camera at the player.
		game.Do("touch Finish \"Player Car 0(Clone)\"");
		GameObject player = Gameplay_Script_Handler.gsh.player;
		Assert.Equal(1, player.GetComponent<RCC_CarControllerV3>().handbrakeInput);
		Assert.Same(player.transform, game.Get<SmoothFollow>("Finish/Finish Camera/Camera").target);
		// The Level Complete panel appears between 3.9 and 4.1 seconds after the finish.
		game.Do("wait 3.9");
		Assert.False(game.Active("Gameplay/Level Complete"));
		game.Do("wait 0.2");
		Assert.True(game.Active("Gameplay/Level Complete"));
		Assert.Equal(2, PlayerPrefs.GetInt("unlockLevel"));
		Assert.Equal(2, PlayerPrefs.GetInt("levelStars1", -1));
		Assert.False(game.Active("Gameplay/Level Complete/Star 2/Lit"));
		game.Printed("Sound: Level Complete");
		// Two seconds later time is near zero, an interstitial has been requested, and with 1500
		// coins the car offer is shown.
		game.Do("wait 2");
		Assert.Equal("1500", game.Get<Text>("Gameplay/Level Complete/Coins").text);
		Assert.True(Time.timeScale < 0.001f);
		game.Printed("Ad: Facebook interstitial fb-interstitial");
		Assert.True(game.Active("Gameplay/Car Unlocked"));
		game.Do("send Gameplay noDialoug");
		Assert.False(game.Active("Gameplay/Car Unlocked"));
		game.Do("send Gameplay next_button_pressed", "wait 0.1");
		Assert.True(game.Active("Menus/Level Selection"));
		game.Do("wait 5");
		// Race runs another race of level 1 in the same run; accepting the car offer there opens
		// the garage.
		game.Race(1).Do("send Gameplay yesDialoug", "wait 0.1");
		Assert.True(game.Active(Garage));
	}

	[Fact]
	public void LevelFailCountsOnlyFirst() {
		Play game = new Play().Race(1).Do("wait 5", "send Gameplay level_fail_dailoug");
		Assert.True(game.Active("Gameplay/Level Failed"));
		game.Printed("Sound: Level Failed");
		game.Printed("Vibrate");
		game.Do("wait 0.5");
		Assert.True(Time.timeScale < 0.001f);
		game.Printed("Ad: Facebook interstitial fb-interstitial");
		// A complete sent after a fail is ignored: no Level Complete panel appears and unlockLevel
		// stays at 1.
		game.Do("send Gameplay level_complete_dailoug");
		Assert.False(game.Active("Gameplay/Level Complete"));
		Assert.Equal(1, PlayerPrefs.GetInt("unlockLevel", 1));
	}

	[Fact]
	public void CheckpointPutsFallenCarsBack() {
		// An NPC touching a checkpoint is put back at height 2 and z 500 without any toast.
		Play game = new Play().Race(1).Do("wait 5", "touch Checkpoint \"NPC Car 1(Clone)\"");
		Assert.Equal(new Vector3(0, 2, 500).z, game["NPC Car 1(Clone)"].transform.position.z);
		Assert.Equal(2, game["NPC Car 1(Clone)"].transform.position.y);
		Assert.DoesNotContain("Toast", game.Output);
		// The player is put back at z 500 as well, but also gets a toast, and its rigidbody is
		// left non-kinematic.
		game.Do("touch Checkpoint \"Player Car 0(Clone)\"");
		Assert.Equal(500, game["Player Car 0(Clone)"].transform.position.z);
		game.Printed("Toast: 注意合理使用氮气或升级赛车哦!");
		Assert.False(game["Player Car 0(Clone)"].GetComponent<Rigidbody>().isKinematic);
	}

	[Fact]
	public void StuntCameraSlowsTimeForAWhile() {
		// The stunt trigger halves the time scale and points the stunt camera at the player; 4.1
		// seconds later both are undone.
		Play game = new Play().Race(1).Do("wait 5", "touch Stunt \"Player Car 0(Clone)\"");
		Assert.Equal(0.5f, Time.timeScale);
		Assert.True(game.Active("Stunt/Stunt Camera"));
		Assert.Same(Gameplay_Script_Handler.gsh.player.transform, game.Get<SmoothFollow>("Stunt/Stunt Camera").target);
		game.Do("wait 4.1");
		Assert.Equal(1, Time.timeScale);
		Assert.False(game.Active("Stunt/Stunt Camera"));
	}

	[Fact]
	public void BrakeLightsAndRotation() {
		// Pressing down and then showing the brake lights twice prints the renderer as on the
		// first time and off the second time.
		Play game = new Play().Race(1).Do("wait 0.1", "key DownArrow", "show \"Player Car 0(Clone)/Brake Lights\"", "show \"Player Car 0(Clone)/Brake Lights\"");
		game.Printed("Brake Lights: active, renderer on");
		game.Printed("Brake Lights: active, renderer off");
		float z = game["Windmill"].transform.eulerAngles.z;
		game.Do("wait 1");
		// The windmill turns by about 90 degrees in one second of waiting.
		Assert.InRange(game["Windmill"].transform.eulerAngles.z - z, 85, 95);
	}

	[Fact]
	public void GameplayRateUsAndDislike() {
		Play game = new Play().Race(1).Do("send Gameplay rateUSButton", "send Gameplay dislikeButton");
		game.Printed("OpenURL: https://play.google.com/store/apps/details?id=com.example.racing");
		game.Printed("OpenURL: mailto:feedback@example.com?subject=Feedback");
	}

	/// <summary>The cross promotion keeps its icons for the whole run; each of its tests downloads anew.</summary>
	static void ForgetIcons() {
		// The private static icon cache is set to null by reflection; if the field is renamed,
		// GetField returns null and SetValue throws.
		typeof(CustomCrossPromo).GetField("promotionalSprites", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
	}

	[Fact]
	public void CrossPromotionShowsIconsAndReports() {
		ForgetIcons();
		// The list is cleared under the same lock that the server thread uses when it adds a
		// request.
		lock (Play.Requests) Play.Requests.Clear();
		// The package list mixes CRLF and LF line ends and includes the game's own package; icon
		// paths get a fixed byte table, and any other path gets an empty 200 reply, since only a
		// null body makes the server answer 404.
		Play.Serve = url => url.EndsWith("crossPromo.txt") ? Encoding.ASCII.GetBytes("com.example.one\r\ncom.example.two\ncom.example.racing")
			: url.EndsWith(".png") ? new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 64, 0, 0, 0, 32 } : new byte[0];
		try {
			// After 3.1 seconds the first icon is shown with a texture width of 64.
			Play game = new Play().Do("wait 3.1");
			Image image = game.Get<Image>("Menus/Cross Promo");
			Assert.Equal(64, image.sprite.texture.width);
			game.Do("wait 6");
			Assert.Equal(32, image.sprite.texture.height);
			// Clicking opens the first package's store page; it must be reported once as an
			// impression and at least once as a click, while the game's own package is never
			// reported.
			game.Do("send \"Menus/Cross Promo\" onClick", "wait 0.1");
			game.Printed("OpenURL: http://play.google.com/store/apps/details?id=com.example.one");
			lock (Play.Requests) {
				Assert.Single(Play.Requests, u => u.Contains("package_id=com.example.one&click=0&impression=1"));
				Assert.Single(Play.Requests, u => u.Contains("package_id=com.example.two&click=0&impression=1"));
				Assert.Contains(Play.Requests, u => u.Contains("package_id=com.example.one&click=1"));
				Assert.DoesNotContain(Play.Requests, u => u.Contains("package_id=com.example.racing"));
			}
		}
		finally { Play.Serve = null; }
	}

	[Fact]
	public void CrossPromotionDownloadErrorStopsIt() {
		ForgetIcons();
		// With no Serve set, every download gets 404; the error is printed and the promotion image
		// keeps no sprite.
		Play game = new Play().Do("wait 4");
		game.Printed("Error .. 404 Not Found");
		Assert.Null(game.Get<Image>("Menus/Cross Promo").sprite);
	}

	[Fact]
	public void EscapeOnTheMainMenuExits() {
		// Escape on the main menu prints Exit and sets Engine.quit.
		Play game = new Play().Do("wait 0.1", "key Escape");
		game.Printed("Exit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ITweenSamplesMoveTurnAndLink() {
		// Play(3) starts directly at scene 3; clicking the link moves the move sample to x 2 and
		// turns the rotate sample to 90 degrees.
		Play game = new Play(3).Do("click http://itween.pixelplacement.com");
		Assert.Equal(2, game["Move Sample"].transform.position.x);
		Assert.Equal(90, game["Rotate Sample"].transform.eulerAngles.x);
		game.Printed("GUI: iTween can spin, shake, punch, move, handle audio, fade color and transparency \nand much more with each task needing only one line of code.");
		game.Printed("OpenURL: http://itween.pixelplacement.com");
	}
}
