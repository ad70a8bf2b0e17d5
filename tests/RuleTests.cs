/*
 * Checks the rules the jobs rest on by calling the underlying objects directly instead of going
 * through menus. Ad adapters are built by hand and initialized inside a running Play, so that
 * waits advance their loads and shows and their printed lines are captured. Mediation is driven
 * through the per-scene settings of ConsoliAds.Instance. The stored-block encoder's output is
 * inflated with System.IO.Compression's DeflateStream and compared with its input. Game rules are
 * checked by calling gameplay handlers after Race.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using org.roid.hms.billing;
using Unity.IO.Compression;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: the ad adapters and mediation, deflate, and the game's rules.</summary>
public class RuleTests {
	/// <summary>
	/// Counts the rewarded-video shown events; it is static because the handler is a static method,
	/// and it is reset before each use.
	/// </summary>
	static int rewards;
	static void Rewarded() { rewards++; }

	[Fact]
	public void FacebookInterstitialLoadsShowsAndReloadsUnlessRtb() {
		Play game = new Play().Do("wait 0.1");
		CAFacebookInterstitial ad = new CAFacebookInterstitial { appKey = "placement", type = 1 };
		ad.initialize("ConsoliAds", "device");
		// Before requestAd nothing is loaded, so showAd returns false.
		Assert.False(ad.IsAdAvailable(1));
		Assert.False(ad.showAd(1));
		ad.requestAd(1);
		game.Do("wait 0.05");
		Assert.True(ad.IsAdAvailable(1));
		// Showing prints the ad, reports shown 1 and clears availability; after another 0.01
		// seconds the ad has reloaded by itself.
		Assert.True(ad.showAd(1));
		game.Do("wait 0.01");
		game.Printed("Ad: Facebook interstitial placement");
		game.Printed("ConsoliAds: interstitial shown 1");
		Assert.False(ad.IsAdAvailable(1));
		game.Do("wait 0.01");
		Assert.True(ad.IsAdAvailable(1));
		// With RTB on, the ad is shown but no reload follows.
		ConsoliAds.Instance.isRTB = true;
		Assert.True(ad.showAd(1));
		game.Do("wait 0.05");
		Assert.False(ad.IsAdAvailable(1));
		// An adapter with no appKey fails to load and reports load failed 1.
		CAFacebookInterstitial empty = new CAFacebookInterstitial { type = 1 };
		empty.initialize("ConsoliAds", "device");
		game.Do("wait 0.05");
		Assert.False(empty.IsAdAvailable(1));
		game.Printed("ConsoliAds: load failed 1");
	}

	[Fact]
	public void FacebookRewardedVideoRewardsOnceAndDoesNotReload() {
		Play game = new Play().Do("wait 0.1");
		CAFacebookRewardedVideo ad = new CAFacebookRewardedVideo { appKey = "placement", type = 1 };
		ad.initialize("ConsoliAds", "device");
		game.Do("wait 0.05");
		Assert.False(ad.IsAdAvailable(0));
		// Two requests in a row still end in one loaded ad: the first show succeeds, the second
		// returns false, and the reward fires once.
		ad.requestAd(0);
		ad.requestAd(0);
		game.Do("wait 0.05");
		Assert.True(ad.IsAdAvailable(0));
		rewards = 0;
		ConsoliAds.onRewardedVideoAdShownEvent += Rewarded;
		try {
			Assert.True(ad.showAd(0));
			game.Do("wait 0.01");
			Assert.False(ad.showAd(0));
		}
		finally { ConsoliAds.onRewardedVideoAdShownEvent -= Rewarded; }
		Assert.Equal(1, rewards);
		Assert.Single(game.Output.Split('\n'), l => l == "Ad: Facebook rewarded video placement");
		game.Do("wait 0.05");
		Assert.False(ad.IsAdAvailable(0));
	}

	[Fact]
	public void ConsoliAdsRewardedVideoAndIronSourceStartOnce() {
		// ironSource starts once a run; this run starts it anew.
		typeof(CASupersonicManager).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		Play game = new Play().Do("wait 0.1");
		// Unlike the Facebook adapters, this one is available right after requestAd, with no wait.
		CARewardedVideo video = new CARewardedVideo { appKey = "app", type = 2 };
		video.initialize("ConsoliAds", "device");
		video.requestAd(0);
		Assert.True(video.IsAdAvailable(0));
		Assert.True(video.showAd(0));
		game.Printed("ConsoliAds: rewarded video shown 2");
		// Pausing the app sends the stats for the device ID given to initialize.
		game.Do("send ConsoliAds OnApplicationPause true");
		game.Printed("ConsoliAds: stats sent for device");
		game.Printed("ironSource: user " + SystemInfo.deviceUniqueIdentifier);
		// A second start with another key must not initialize ironSource again.
		CASupersonicManager.Instance.startSupersonic("another");
		Assert.DoesNotContain("ironSource: init another", game.Output);
	}

	[Fact]
	public void ConsoliAdsChoosesBySceneSettings() {
		Play game = new Play().Do("wait 0.1");
		CAScene scene = ConsoliAds.Instance.scenes[1];
		// With skipFirst set, the first interstitial request is skipped and the second is shown.
		scene.interstitialAndVideo.skipFirst = true;
		Assert.False(ConsoliAds.Instance.ShowInterstitial(1));
		Assert.True(ConsoliAds.Instance.ShowInterstitial(1));
		CARewardedVideoSettings videos = ConsoliAds.Instance.scenes[0].rewardedVideo;
		// The shown counter goes to 1 after the first show and back to 0 after the second; the
		// third show fails over to the ConsoliAds rewarded video.
		Assert.True(ConsoliAds.Instance.ShowRewardedVideo(0));
		game.Do("wait 0.01");
		Assert.Equal(1, videos.Count);
		Assert.True(ConsoliAds.Instance.ShowRewardedVideo(0));
		Assert.Equal(0, videos.Count);
		Assert.True(ConsoliAds.Instance.ShowRewardedVideo(0));
		game.Printed("ConsoliAds: no ad from FACEBOOKREWARDEDVIDEO, fail over to CONSOLIADSREWARDEDVIDEO");
		// With the failover set to EMPTY and the counter reset to 0, no network is left and the
		// show returns false.
		videos.failOver = AdNetworkTypeRewardedVideo.EMPTY;
		videos.Count = 0;
		Assert.False(ConsoliAds.Instance.ShowRewardedVideo(0));
	}

	/// <summary>
	/// Inflates only the first length bytes as raw deflate data, with no zlib header.
	/// </summary>
	static byte[] Inflate(byte[] data, int length) {
		using (DeflateStream inflate = new DeflateStream(new MemoryStream(data, 0, length), CompressionMode.Decompress)) {
			MemoryStream output = new MemoryStream();
			inflate.CopyTo(output);
			return output.ToArray();
		}
	}

	[Fact]
	public void CopyEncoderStoredBlocksInflate() {
		// The bytes are 300 values of i * 7, wrapped to a byte; the 400-byte buffer holds them
		// plus the block headers.
		byte[] data = Enumerable.Range(0, 300).Select(i => (byte)(i * 7)).ToArray();
		byte[] buffer = new byte[400];
		OutputBuffer output = new OutputBuffer(buffer);
		DeflateInput input = new DeflateInput { Buffer = data, StartIndex = 0, Count = data.Length };
		// The first call writes a non-final stored block; the second call, with null input and
		// final set, ends the stream.
		new CopyEncoder().GetBlock(input, output, false);
		Assert.Equal(0, input.Count);
		new CopyEncoder().GetBlock(null, output, true);
		Assert.Equal(data, Inflate(buffer, output.BytesWritten));
		// Bit 0 of the first byte is the final-block flag, which must be clear for the first
		// block.
		Assert.Equal(0, buffer[0] & 1);
	}

	[Fact]
	public void CopyEncoderCapsABlockAt65531Bytes() {
		byte[] data = new byte[70000];
		// Seed 1 makes the random data the same on every run.
		new System.Random(1).NextBytes(data);
		byte[] buffer = new byte[80000];
		OutputBuffer output = new OutputBuffer(buffer);
		DeflateInput input = new DeflateInput { Buffer = data, Count = data.Length };
		new CopyEncoder().GetBlock(input, output, false);
		// One call takes at most 65531 bytes, so 70000 - 65531 = 4469 bytes remain for the next
		// call.
		Assert.Equal(70000 - 65531, input.Count);
		// Bytes 1 and 2 hold the block length in little-endian order, here 65531.
		Assert.Equal(65531, buffer[1] | buffer[2] << 8);
		new CopyEncoder().GetBlock(input, output, true);
		Assert.Equal(data, Inflate(buffer, output.BytesWritten));
		// A 20-byte buffer bounds the write: the block is cut to fit, and exactly 20 bytes are
		// written.
		OutputBuffer small = new OutputBuffer(new byte[20]);
		new CopyEncoder().GetBlock(new DeflateInput { Buffer = data, Count = 100 }, small, true);
		Assert.Equal(20, small.BytesWritten);
	}

	[Fact]
	public void NextLevelUnlocksOnlyFromTheHighest() {
		// Completing level 2 while level 3 is already open leaves unlockLevel at 3; only the
		// highest open level raises it.
		new Play(0, () => PlayerPrefs.SetInt("unlockLevel", 3)).Race(2).Do("send Gameplay level_complete_dailoug");
		Assert.Equal(3, PlayerPrefs.GetInt("unlockLevel"));
	}

	[Fact]
	public void StarsAndCoinsByRacePosition() {
		Play game = new Play().Race(1);
		// Positions 0, 1 and 2 give 1000, 700 and 300 coins and light stars up to 3 - position;
		// position 1, for example, gives 700 coins and lights stars 1 and 2.
		int[] coins = { 1000, 700, 300 };
		for (int position = 0; position < 3; position++) {
			PlayerPrefs.SetInt("totalCoins_Earned", 0);
			Gameplay_Script_Handler.gsh.ssh.initializeStars(position);
			Assert.Equal(coins[position], game.Coins);
			for (int star = 1; star <= 3; star++)
				Assert.Equal(star <= 3 - position, game.Active("Gameplay/Level Complete/Star " + star + "/Lit"));
		}
		PlayerPrefs.SetInt("totalCoins_Earned", 0);
		// Position -1 gives no coins and saves -1 as the level's stars.
		Gameplay_Script_Handler.gsh.ssh.initializeStars(-1);
		Assert.Equal(0, game.Coins);
		Assert.Equal(-1, PlayerPrefs.GetInt("levelStars1"));
	}

	[Fact]
	public void CarOfferOnlyOnceAndOnlyWithEnoughCoins() {
		Play game = new Play().Race(1);
		// With 0 coins no car is offered, with 1500 coins it is, and a third completion offers
		// nothing even though coins remain.
		PlayerPrefs.SetInt("totalCoins_Earned", 0);
		game.Do("send Gameplay level_complete_dailoug");
		Assert.False(game.Active("Gameplay/Car Unlocked"));
		game.Race(1);
		PlayerPrefs.SetInt("totalCoins_Earned", 1500);
		game.Do("send Gameplay level_complete_dailoug");
		Assert.True(game.Active("Gameplay/Car Unlocked"));
		game.Race(1).Do("send Gameplay level_complete_dailoug");
		Assert.False(game.Active("Gameplay/Car Unlocked"));
	}

	[Fact]
	public void CompleteThenFailCountsOnlyComplete() {
		// Once the level is complete, a fail is ignored: no fail panel appears, and Vibrate is
		// printed exactly once.
		Play game = new Play().Race(1).Do("send Gameplay level_complete_dailoug", "send Gameplay level_fail_dailoug");
		Assert.False(game.Active("Gameplay/Level Failed"));
		Assert.Single(game.Output.Split('\n'), l => l == "Vibrate");
	}

	[Fact]
	public void LevelCheckStaysWithinTheLevels() {
		// unlockLevel 20 is above the 12 levels; the menu must clamp it without exceptions and
		// hide both unlock buttons.
		Play game = new Play(0, () => PlayerPrefs.SetInt("unlockLevel", 20)).Do("wait 0.1", "send Menus playButton");
		Assert.DoesNotContain("Exception", game.Output);
		Assert.True(game.Active("Menus/Level Selection/Level 12/Unlocked"));
		Assert.False(game.Active("Menus/Main Menu/MM_Buttons/Unlock Levels"));
		Assert.False(game.Active("Menus/Main Menu/MM_Buttons/Rewarded Ad"));
		game.Race(12).Do("send Gameplay yesDialoug", "wait 0.1");
		Assert.DoesNotContain("Exception", game.Output);
		Assert.True(game.Active("Menus/Vehicle Selection Canvas"));
	}

	[Fact]
	public void EachProductUnpaidThenPaid() {
		Play game = new Play().Do("wait 0.1");
		// Products 0 to 6 are indexed through Scenes.SkuIds; unpaid, each prints its billing line
		// and grants nothing.
		for (int i = 0; i < 7; i++) {
			game.Do("send Store buyInProduct " + i);
			Assert.Contains("Billing: " + Scenes.SkuIds[i] + " unpaid", game.Output);
		}
		Assert.Equal(500, game.Coins);
		Assert.Equal(0, PlayerPrefs.GetInt("unlockAllCars"));
		foreach (string id in Scenes.SkuIds) HMSBillingManager.paid.Add(id);
		game.Do("send Store buyInProduct 0");
		Assert.Equal(1, PlayerPrefs.GetInt("removeAds"));
		// After remove ads, going back to the menu must print no new banner line.
		int banners = game.Output.Split('\n').Count(l => l == "Ad: banner");
		game.Do("send Menus backButton");
		Assert.Equal(banners, game.Output.Split('\n').Count(l => l == "Ad: banner"));
		game.Do("send Store buyInProduct 1");
		Assert.Equal(12, PlayerPrefs.GetInt("unlockLevel"));
		Assert.False(game.Active("Menus/Main Menu/MM_Buttons/Unlock Levels"));
		game.Do("send Store buyInProduct 2", "send Store buyInProduct 3", "send Store buyInProduct 4");
		// Products 2 to 4 add 1500, 4000 and 10000, so the balance reaches 500 + 15500 = 16000.
		Assert.Equal(500 + 1500 + 4000 + 10000, game.Coins);
		game.Do("send Store buyInProduct 5");
		Assert.Equal(1, PlayerPrefs.GetInt("Car4"));
		Assert.False(game.Active("Menus/Store Screen/Store Scrol/Store/Unlock Cars Only"));
		Assert.False(game.Active("Menus/Main Menu/MM_Buttons/Unlock All"));
		// unlockLevel is reset to 1 so that product 6 can be shown to unlock all 12 levels again.
		PlayerPrefs.SetInt("unlockLevel", 1);
		game.Do("send Store buyInProduct 6");
		Assert.Equal(12, PlayerPrefs.GetInt("unlockLevel"));
	}

	[Fact]
	public void RemovedAdsShowNoInterstitialOrBanner() {
		// With removeAds saved before start, the steps that would show interstitials and banners
		// print none, but a rewarded video still plays.
		Play game = new Play(0, () => PlayerPrefs.SetInt("removeAds", 1)).Do("wait 0.1", "send Menus playButton", "send Menus settingsDialoug true");
		ConsoliGSSUtills.showAd(2);
		Assert.DoesNotContain("Ad: banner\n", game.Output);
		Assert.DoesNotContain("Ad: interstitial", game.Output);
		Assert.DoesNotContain("Ad: Facebook interstitial", game.Output);
		ConsoliGSSUtills.showRewardedVideo();
		game.Do("wait 0.01");
		game.Printed("Ad: Facebook rewarded video fb-rewarded");
	}

	[Fact]
	public void FirstLaunchGrantsCoinsOnce() {
		Play game = new Play().Do("wait 0.1");
		// A saved balance of 100 survives a reload of the menu, so the first-launch coins are
		// granted only once.
		PlayerPrefs.SetInt("totalCoins_Earned", 100);
		UnityEngine.SceneManagement.SceneManager.LoadScene(1);
		game.Do("wait 0.1");
		Assert.Equal(100, game.Coins);
		Assert.Equal("100", game.Get<UnityEngine.UI.Text>("Menus/Main Menu/Coins").text);
	}
}
