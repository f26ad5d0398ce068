/*
 * xUnit tests that drive the game scripts the way Program does. GameTest's constructor calls
 * Scenes.Start, so each test begins at the splash with the engine and library state reset. The
 * tests play words through Program.Do or call script methods directly, then check positions,
 * renderers, texts, saved values and Engine.Log. Parallel test runs are switched off for the
 * assembly because the engine, the scenes and the saved values are static and shared.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the player afresh at the splash and plays the example's words.</summary>
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this runs once before every test.
	/// </summary>
	protected GameTest() { Scenes.Start(); }
	/// <summary>
	/// Runs after each test and fails it when any log line records an exception, even if its
	/// assertions passed.
	/// </summary>
	public void Dispose() { Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error: Exception")); }

	/// <summary>
	/// Unlike Main, Play does not catch NullReferenceException, so a word with nothing to act on
	/// fails the test.
	/// </summary>
	protected static void Play(params string[] words) { foreach (string w in words) Program.Do(w); }
	protected static T Get<T>(string name) where T : Component { return Scenes.Get<T>(name); }
	protected static string Text(string name) { return Get<tk2dTextMesh>(name).text; }
	protected static Vector3 At(string name) { return GameObject.Find(name).transform.localPosition; }
	/// <summary>
	/// Throws when the object is missing, unlike Program's Shown, which reports hidden.
	/// </summary>
	protected static bool Shown(string name) { return GameObject.Find(name).renderer.enabled; }
	protected static int Gold { get { return CryptoPlayerPrefs.GetInt("Gold"); } }
	/// <summary>
	/// Counts whole log lines that match exactly.
	/// </summary>
	protected static int Count(string line) { return Engine.Log.Count(l => l == line); }
}

public class JobTests : GameTest
{
	[Fact]
	public void SplashShowsEachSpriteAloneThenLoads()
	{
		// Logo1 is shown alone at first and Logo2 alone after 3 s. By 6.1 s in total, Loading has
		// run and MainMenu is loaded.
		Assert.True(Shown("Logo1") && !Shown("Logo2"));
		Engine.Run(3);
		Assert.True(!Shown("Logo1") && Shown("Logo2"));
		Engine.Run(3.1f);
		Assert.Contains("Loaded scene Loading", Engine.Log);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingRestoresTimeAndLoadsTheSavedStage()
	{
		// Time is stopped first, to see Loading set timeScale back to 1.
		Time.timeScale = 0;
		Play("play");
		Assert.Equal("L1", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Play("menu");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeQuits()
	{
		Play("menu", "back");
		Assert.Contains("Application.Quit", Engine.Log);
	}

	[Fact]
	public void MusicMutesByTheSavedValueEveryFrame()
	{
		// Each Play steps frames, and that is when the muting follows the saved value.
		Play("menu");
		Assert.False(Get<AudioSource>("Music").mute);
		Play("pref:Music:1");
		Assert.True(Get<AudioSource>("Music").mute);
		Play("pref:Music:0");
		Assert.False(Get<AudioSource>("Music").mute);
	}

	[Fact]
	public void CarCollectsEachCoinOnceAndANewShapeFollows()
	{
		// Each coin is worth 10, and triggering the collected Coin1 again adds nothing. Its
		// renderer stays on for the first second and is off after it. Three coins make 30. The
		// shape is still the same object at 4.9 s and has been replaced by a fresh one with live
		// colliders by 5.1 s.
		Play("play", "coin");
		GameObject first = GameObject.Find("Coin1");
		Engine.Trigger(first, GameObject.Find("Car"));
		Assert.Equal(10, Get<CoinsScore>("Score").CurrentScore);
		Assert.True(first.renderer.enabled);
		Engine.Run(1);
		Assert.False(first.renderer.enabled);
		Play("coin", "coin", "wait:4.9");
		Assert.Equal(first, GameObject.Find("Coin1"));
		Play("wait:0.2");
		Assert.NotEqual(first, GameObject.Find("Coin1"));
		Assert.True(GameObject.Find("Coin1").collider.enabled);
		Assert.Equal(30, Get<CoinsScore>("Score").CurrentScore);
	}

	[Fact]
	public void ScoreShowsWhatIsAddedOrSubtractedThenTheTotal()
	{
		// score:50 then spend:20 shows "50 - 20" until, 2 s later, the total 30 shows. Spending 40
		// out of 30 leaves 30. AddScore(15) shows "30 +15", and ShowScore(7) leaves the score at
		// 30 + 15 = 45.
		Play("play", "score:50", "spend:20");
		Assert.Equal("50 - 20", Text("Score"));
		Play("wait:2");
		Assert.Equal("30", Text("Score"));
		Play("spend:40");
		Assert.Equal(30, Get<CoinsScore>("Score").CurrentScore);
		Get<CoinsScore>("Score").AddScore(15);
		Assert.Equal("30 +15", Text("Score"));
		Get<CoinsScore>("Score").ShowScore(7);
		Assert.Equal(45, Get<CoinsScore>("Score").CurrentScore);
		Get<CoinsScore>("Score").ScoreReset();
		Assert.Equal("0", Text("Score"));
	}

	[Fact]
	public void DriftIsConfirmedIntoTheScoreOrWipedByAnImpact()
	{
		// Two drift coins at 5 each make 10. Confirm shows and saves it as the best drift, adds it
		// to the total and zeroes the drift counter. An impact wipes an unconfirmed drift, and
		// after two more impacts a drift still counts nothing.
		Play("play", "drift", "drift", "confirm");
		Assert.Equal("10", Text("BestDrift"));
		Assert.Equal(10, CryptoPlayerPrefs.GetInt("StageMaxDrift1"));
		Assert.Equal("0 +10", Text("Score"));
		Assert.Equal(0, Get<CoinsScore>("DriftScore").CurrentScore);
		Play("drift", "hit");
		Assert.Equal(0, Get<CoinsScore>("DriftScore").CurrentScore);
		Play("hit", "hit", "drift");
		Assert.Equal(0, Get<CoinsScore>("DriftScore").CurrentScore);
	}

	[Fact]
	public void DriftCoinPlaysItsAnimationAndGrowsThenHidesItsExplosion()
	{
		// The explosion is near half size at 0.5 s and back to zero by 1.1 s. The next drift plays
		// the second coin.
		Play("play", "drift");
		Assert.True(Get<Animation>("DriftCoin1").isPlaying);
		Play("wait:0.5");
		Assert.InRange(Get<tk2dSprite>("Explosion1").scale.x, 0.4f, 0.6f);
		Play("wait:0.6");
		Assert.Equal(Vector3.zero, Get<tk2dSprite>("Explosion1").scale);
		Play("drift");
		Assert.True(Get<Animation>("DriftCoin2").isPlaying);
	}

	[Fact]
	public void ImpactsHideBarsRepairRestoresThemAndAWreckEndsTheGame()
	{
		// One hit hides the clone slice and leaves the original shown. Repair brings the clone
		// back and removes the pickup. The game keeps running after the third hit, and the fourth
		// hit in all ends it with Wrecked shown, not NoFuel.
		Play("play", "hit");
		Assert.True(Shown("DamageSlice") && !Shown("DamageSlice(Clone)"));
		Play("repair");
		Assert.True(Shown("DamageSlice(Clone)"));
		Assert.Null(GameObject.Find("Repair"));
		Play("hit", "hit");
		Assert.False(Get<GameOver>("GameOver").GameFinished);
		Play("hit");
		Assert.True(Get<GameOver>("GameOver").GameFinished);
		Assert.True(Shown("Wrecked") && !Shown("NoFuel"));
	}

	[Fact]
	public void FuelRunsDownIsRefilledAndEndsTheGameWhenEmpty()
	{
		// Ten seconds bring the fuel to about 80, two per second. A canister refills it to 100,
		// counts and saves one pickup, and moves. 51 more seconds outlast the 50 that a full tank
		// lasts at that rate, so the game ends with NoFuel.
		Play("play", "wait:10");
		Assert.InRange(Get<FuelBar>("Fuel").CurrentFuel, 79, 81);
		Play("fuel");
		Assert.Equal(100, Get<FuelBar>("Fuel").CurrentFuel, 0);
		Assert.Equal("1", Text("FuelCount"));
		Assert.Equal(1, CryptoPlayerPrefs.GetInt("StageMaxFuel1"));
		Assert.NotEqual(new Vector3(0, 100, 0), GameObject.Find("FuelCanister").transform.position);
		Play("wait:51");
		Assert.True(Get<GameOver>("GameOver").GameFinished);
		Assert.True(Shown("NoFuel"));
	}

	[Fact]
	public void PointersTurnTowardTheCanister()
	{
		// The arrow starts at (0, 0, 1000). With the canister at (600, 100), within a second the
		// arrow moves to (150, 25), a quarter of that, and the 3D arrow turns to x 10, y 90.
		Play("play");
		Assert.Equal(new Vector3(0, 0, 1000), At("TrackerArrow"));
		GameObject.Find("FuelCanister").transform.position = new Vector3(600, 100, 0);
		Play("wait:1");
		Assert.Equal(new Vector3(150, 25, 0), At("TrackerArrow"));
		Vector3 turned = GameObject.Find("Arrow3D").transform.eulerAngles;
		Assert.Equal(10, turned.x, 2);
		Assert.Equal(90, turned.y, 0);
	}

	[Fact]
	public void MetMissionIsSavedForRewardAndAnnouncedOnce()
	{
		// Slots 1 to 3 start with missions 0, 1 and 2. Four drifts make 4 × 5 = 20 and meet the
		// drift goal, so Reward2 is saved and the banner drops to y -50. It is back at 100 after 6
		// s, and meeting the goal again is not announced.
		Play("play");
		Assert.Equal(new[] { 0, 1, 2 }, new[] { 1, 2, 3 }.Select(i => PlayerPrefs.GetInt("Active" + i)));
		Assert.Equal("Drift for 20", Get<ArabicDisplay>("Mission2Text").ArabicText.text);
		Play("drift", "drift", "drift", "drift", "confirm");
		Assert.Equal(1, CryptoPlayerPrefs.GetInt("Reward2"));
		Assert.Equal(new Vector3(0, -50, 0), At("MissionBanner"));
		Play("wait:6");
		Assert.Equal(new Vector3(0, 100, 0), At("MissionBanner"));
		Play("drift", "drift", "drift", "drift", "confirm");
		Assert.Equal(new Vector3(0, 100, 0), At("MissionBanner"));
	}

	[Fact]
	public void MenuPaysPendingMissionRewardsThenFillsTheSlots()
	{
		// A pending Reward2 pays the drift mission's 200, marks Mission1, shows the popup and
		// removes the key. After 5 s the popup is off screen again and slot 2 holds mission 3 in
		// place of the paid one, giving 0, 2, 3. With no popup, finishing mission 0 shifts slots 1
		// and 2 to missions 2 and 3.
		CryptoPlayerPrefs.SetInt("Reward2", 1);
		Play("menu");
		Assert.Equal(1, CryptoPlayerPrefs.GetInt("Mission1"));
		Assert.Equal(200, Gold);
		Assert.Equal(Vector3.zero, At("RewardPopup"));
		Assert.False(CryptoPlayerPrefs.HasKey("Reward2"));
		Play("wait:5");
		Assert.Equal(new Vector3(3000, 0, 0), At("RewardPopup"));
		Assert.Equal(new[] { 0, 2, 3 }, new[] { 1, 2, 3 }.Select(i => PlayerPrefs.GetInt("Active" + i)));
		MissionsRewarding rewarding = Get<MissionsRewarding>("MissionsRewarding");
		rewarding.MissionRewardPopup = null;
		CryptoPlayerPrefs.SetInt("Mission0", 1);
		rewarding.DoReward();
		Play("wait:0.1");
		Assert.Equal(new[] { 2, 3 }, new[] { 1, 2 }.Select(i => PlayerPrefs.GetInt("Active" + i)));
	}

	[Fact]
	public void GoldIsAddedToTheSavedTotalAndShown()
	{
		// 50 + 25 = 75 is both shown and saved. HidePopup moves a popup to (3000, 0).
		Play("menu");
		Get<MainMenuManager>("MainMenuManager").GiveGold(50);
		Get<MainMenuManager>("MainMenuManager").GiveGold(25);
		Assert.Equal("75", Text("Gold"));
		Assert.Equal(75, Gold);
		Get<MainMenuManager>("MainMenuManager").HidePopup(GameObject.Find("RatePopup").transform);
		Assert.Equal(new Vector3(3000, 0, 0), At("RatePopup"));
	}

	[Fact]
	public void CarStatsLightTheirLevels()
	{
		// Engine level 3 lights the first three of five bars, and Repair level 4 lights four.
		Play("menu", "car");
		Assert.Equal(new[] { true, true, true, false, false }, Get<DisplayBar>("EngineBar").BarSprites.Select(s => s.renderer.enabled));
		Assert.Equal(4, Get<DisplayBar>("RepairBar").BarSprites.Count(s => s.renderer.enabled));
	}

	[Fact]
	public void BuyPopupShowsOnlyItsMessageWithPriceAndTotal()
	{
		// buy:1:700 with no gold shows only the stage message, a price of 700 and a total of 0,
		// and brings the popup to the origin. Close moves it back to x 3000.
		Play("menu", "buy:1:700");
		Assert.True(!Shown("BuyCar") && Shown("BuyStage") && !Shown("NotEnoughGold"));
		Assert.Equal("700", Text("Price"));
		Assert.Equal("0", Text("Total"));
		Assert.Equal(Vector3.zero, At("BuyPopup"));
		Play("close");
		Assert.Equal(new Vector3(3000, 0, 0), At("BuyPopup"));
	}

	[Fact]
	public void LockSitsBetweenTheButtonsAndShowsThePrice()
	{
		// A lock built at y 10 with an offset of 40 ends at y 50.
		Play("menu", "price:900");
		Assert.Equal(new Vector3(0, 50, 0), At("Lock"));
		Assert.Equal("900", Text("LockPrice"));
	}

	[Fact]
	public void CameraButtonGlowsUntilTheCameraIsChanged()
	{
		// The glow sprite shows at 0.5 s, and the plain one at 1.5 s and still at 20.5 s. With
		// CameraChanged saved, the next stage never glows.
		Play("play", "wait:0.5");
		tk2dSprite button = Get<tk2dSprite>("CameraButton");
		Assert.Equal(1, button.spriteId);
		Play("wait:1");
		Assert.Equal(0, button.spriteId);
		Play("wait:19");
		Assert.Equal(0, button.spriteId);
		Play("pref:CameraChanged:1", "play", "wait:0.5");
		Assert.Equal(0, Get<tk2dSprite>("CameraButton").spriteId);
	}

	[Fact]
	public void SteerButtonSendsItsMessagesOnlyWhileEnabled()
	{
		// One press and one release log one line each. With the script disabled, the button sends
		// nothing more.
		Play("play", "steer", "release");
		Assert.Equal(1, Count("Car steers left"));
		Assert.Equal(1, Count("Car steers straight"));
		Get<ButtonSteer>("SteerLeft").enabled = false;
		Play("steer", "release");
		Assert.Equal(1, Count("Car steers left"));
	}

	[Fact]
	public void GasPadIsCreatedForTouchesMovedOverIt()
	{
		Play("play");
		// Single fails unless exactly one continuous button was created during this test's L1
		// load.
		Assert.True(UIContinuousButton.created.Single().allowTouchBeganWhenMovedOver);
	}

	[Fact]
	public void ArabicTextIsReshapedAtStart()
	{
		Play("menu");
		// The expected strings are written as code points of the reshaped forms.
		Assert.Equal("\u0661\u0662\u0663 \uFEE1\uFEFC\uFEB3", GameObject.Find("Arabic3D").GetComponent<TextMesh>().text);
		Assert.Equal("\uFEEA\uFEDF\uFE87 \uFEFB", GameObject.Find("ArabicGUI").guiText.text);
		Assert.EndsWith("\uFE8E\uFE92\uFEA3\uFEAE\uFEE3", GameObject.Find("ArabicExample").guiText.text);
	}

	[Fact]
	public void LikeOpensTheLinkEachTimeAndPaysOnce()
	{
		// Two likes open the link twice but pay 1000 only once and destroy the prompt.
		Play("menu", "like", "like");
		Assert.Equal(2, Count("OpenURL http://itunes.com/apps/velsavia-inc."));
		Assert.Equal(1000, Gold);
		Assert.Null(GameObject.Find("LikePrompt"));
	}

	[Fact]
	public void RateUsOpensTheAndroidLinkAndPaysOnce()
	{
		// Two rates open the store link twice, pay 5000 only once and move the rate popup away.
		Play("menu", "rate", "rate");
		Assert.Equal(2, Count("OpenURL market://details?id=com.example.cargame"));
		Assert.Equal(5000, Gold);
		Assert.Equal(new Vector3(3000, 0, 0), At("RatePopup"));
	}

	[Fact]
	public void InGameAdsShowABannerWhileEnabledAndAReadyInterstitial()
	{
		// Starting L1 logs the billing line, shows the banner and requests an interstitial.
		// Showing before one has loaded leaves it requested; once the interstitial word marks it
		// loaded, it is shown. Disabling the ads script hides the banner.
		Play("play");
		Assert.Contains("Billing started; nothing is for sale", Engine.Log);
		Assert.True(AdMob.bannerShown);
		Assert.Equal(Interstitial.Requested, AdMob.interstitial);
		Get<InGameAds>("Ads").ShowInterstital();
		Assert.Equal(Interstitial.Requested, AdMob.interstitial);
		Play("interstitial");
		Assert.Equal(Interstitial.Shown, AdMob.interstitial);
		Play("adsoff");
		Assert.False(AdMob.bannerShown);
	}

	[Fact]
	public void WatchedVideoPaysAndNoServiceShowsThePopup()
	{
		// A watched video pays 200 and a skipped one pays nothing. With no campaigns, the
		// NoService popup comes to the origin for 3 s and nothing is paid.
		Play("menu", "video");
		Assert.Equal(200, Gold);
		Play("video:skip");
		Assert.Equal(200, Gold);
		Play("ads:none", "video");
		Assert.Equal(Vector3.zero, At("NoService"));
		Play("wait:3");
		Assert.Equal(new Vector3(0, 2000, 0), At("NoService"));
		Assert.Equal(200, Gold);
	}

	[Fact]
	public void FacebookLoginShowsTheUserAndPermissionsFollowReauthorisation()
	{
		// Login moves the buttons and shows the name. Permissions are missing until publish
		// reauthorises. Logout puts the login button back and clears isLoggedIn.
		Play("menu", "login:Ann");
		Assert.Equal(new Vector3(-500, 200, 0), At("LoginButton"));
		Assert.Equal(new Vector3(200, 200, 0), At("LogoutButton"));
		Assert.Equal("Ann", Text("FbName"));
		Assert.False(Get<facebookMain>("Facebook").CheckPermissions());
		Play("publish");
		Assert.True(Get<facebookMain>("Facebook").CheckPermissions());
		Play("logout");
		Assert.Equal(new Vector3(200, 200, 0), At("LoginButton"));
		Assert.False(Get<facebookMain>("Facebook").isLoggedIn);
	}

	[Fact]
	public void ShareFromTheShareButtonPaysOnce()
	{
		// ShareStarted is saved beforehand. An invite pays nothing, the share button pays 500 and
		// is removed, and a second share pays no more.
		CryptoPlayerPrefs.SetInt("ShareStarted", 1);
		Play("menu", "login:Ann", "invite");
		Assert.Equal(0, Gold);
		Play("share");
		Assert.Equal(500, Gold);
		Assert.Null(GameObject.Find("ShareButton"));
		Get<facebookMain>("Facebook").ShareOnFaceBook();
		Assert.Equal(500, Gold);
	}

	[Fact]
	public void LeaderboardFillsRowsInServerOrderWithAvatars()
	{
		// Without a login the leaderboard leaves the rows empty. Logged in, the rows follow the
		// order in which scores were added, so Ann's 300 stays above Bob's 450. The third row
		// stays empty, and Bob's avatar gets the text registered as his picture.
		Play("menu", "friend:Ann:300", "friend:Bob:450", "leaderboard");
		Assert.Equal("", Text("Leader1Rank"));
		Play("login:Ann", "leaderboard", "wait:0.1");
		Assert.Equal("Ann", Text("Leader1NameText"));
		Assert.Equal(new[] { "1", "2", "" }, new[] { 1, 2, 3 }.Select(i => Text("Leader" + i + "Rank")));
		Assert.Equal("450", Text("Leader2Score"));
		Assert.Equal("picture of Bob", GameObject.Find("Leader2Avatar").renderer.material.mainTexture.name);
	}

	[Fact]
	public void TextSlideEffectPlays()
	{
		Play("menu", "slide");
		Assert.True(Get<Animation>("Slide").isPlaying && Get<ParticleSystem>("Slide").isPlaying);
	}

	[Fact]
	public void DeliveryMessagesSetAndClearTheDelivery()
	{
		Play("play", "deliver");
		// DeliveryStarted is private, so it is read by reflection.
		var started = typeof(DeliveryManager).GetField("DeliveryStarted", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		Assert.True((bool)started.GetValue(Get<DeliveryManager>("Delivery")));
		Play("delivered");
		Assert.False((bool)started.GetValue(Get<DeliveryManager>("Delivery")));
	}
}
