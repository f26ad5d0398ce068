// The engine's part for the example and the tests: the game's scenes built in code, with the
// scripts of src/ wired as the scenes wire them in the editor.
using System.Collections.Generic;
using Prime31;
using UnityEngine;

/// <summary>Receives the steering messages, in place of the car's drive script.</summary>
public class CarDrive : MonoBehaviour
{
	/// <summary>
	/// These log lines are what the steer test counts.
	/// </summary>
	void SteerLeft() { Debug.Log("Car steers left"); }
	void SteerStop() { Debug.Log("Car steers straight"); }
}

public static class Scenes
{
	/// <summary>
	/// Key into Facebook.graph for the score list. Start resets it to an empty data list, and
	/// Program's friend event appends to it.
	/// </summary>
	public const string ScoresPath = "YOUR_FACEBOOK_APP_ID/scores";

	/// <summary>A fresh start of the player: nothing saved, no user, ads served; then the splash.</summary>
	public static void Start()
	{
		// The engine is reset first, then the static state of the libraries. These statics outlive
		// a scene and would otherwise carry over from one test to the next.
		Engine.Reset();
		// A fixed seed repeats the same UnityEngine.Random sequence on every start.
		UnityEngine.Random.seed = 1;
		FacebookCombo.logout();
		Facebook.user = null;
		Facebook.graph[ScoresPath] = new Dictionary<string, object> { { "data", new List<object>() } };
		AdMob.interstitial = Interstitial.None;
		UnityAds.campaigns = true;
		UnityAds.skip = false;
		// Cleared so the gas pad test sees only the button created by the current L1 load.
		UIContinuousButton.created.Clear();
		// Each name maps to the method that builds that scene. Loading is a single object carrying
		// the Loading script.
		Engine.Scenes["Splash"] = Splash;
		Engine.Scenes["Loading"] = () => Make("Loading").AddComponent<Loading>();
		Engine.Scenes["MainMenu"] = MainMenu;
		Engine.Scenes["L1"] = Stage;
		Engine.Load("Splash");
		// One step after loading lets the splash's scripts run before the first event. The splash
		// test checks that Logo1 is shown with no wait.
		Engine.Step();
	}

	/// <summary>
	/// Throws NullReferenceException when no object has that name.
	/// </summary>
	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	/// <summary>
	/// The parent is set before the position, so x and y are relative to the parent. z is always 0.
	/// </summary>
	static GameObject Make(string name, Component parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		if (parent) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static T Add<T>(string name, Component parent = null, float x = 0, float y = 0) where T : Component, new() { return Make(name, parent, x, y).AddComponent<T>(); }

	static tk2dSprite Sprite(string name, Component parent = null, float x = 0) { return Add<tk2dSprite>(name, parent, x); }

	/// <summary>
	/// Buttons sit at the origin with no parent. The target and the message say which object
	/// receives which message when the button is used.
	/// </summary>
	static tk2dButton Button(string name, Component target, string message)
	{
		tk2dButton button = Add<tk2dButton>(name);
		button.targetObject = target.gameObject;
		button.messageName = message;
		return button;
	}

	/// <summary>
	/// The text mesh is on the same object as the display that refers to it.
	/// </summary>
	static ArabicDisplay Arabic(string name, Component parent = null)
	{
		ArabicDisplay display = Add<ArabicDisplay>(name, parent);
		display.ArabicText = display.gameObject.AddComponent<tk2dTextMesh>();
		return display;
	}

	/// <summary>
	/// Row("Mission1") makes Mission1 with the children Mission1Reward and Mission1Text. The tests
	/// read these names.
	/// </summary>
	static DisplayMission Row(string name, Component parent = null)
	{
		DisplayMission row = Add<DisplayMission>(name, parent);
		row.rewardText = Add<tk2dTextMesh>(name + "Reward", row);
		row.missionText = Arabic(name + "Text", row);
		return row;
	}

	/// <summary>
	/// L1 and MainMenu build the same four missions, so an index means the same in both scenes: 0
	/// coins, 1 drift, 2 fuel, 3 wreck.
	/// </summary>
	static MissionsManager Missions()
	{
		MissionsManager manager = Add<MissionsManager>("_Missions");
		manager.missions = new[] {
			new Mission { missionAction = MissionActions.Collect, missionGoal = MissionGoals.PerMissionCoins, goalAmount = 30, missionDescription = "Collect 30 coins in one run", rewardAmount = 100 },
			new Mission { missionAction = MissionActions.Drift, missionGoal = MissionGoals.DriftScore, goalAmount = 20, missionDescription = "Drift for 20", rewardAmount = 200 },
			new Mission { missionAction = MissionActions.Collect, missionGoal = MissionGoals.Fuel, goalAmount = 2, missionDescription = "Pick up 2 fuel cans", rewardAmount = 300 },
			new Mission { missionAction = MissionActions.CarDestroy, missionGoal = MissionGoals.Car, goalAmount = 0, missionDescription = "Wreck the first car", rewardAmount = 400 },
		};
		manager.displayMission = new[] { Row("Mission1"), Row("Mission2"), Row("Mission3") };
		// The banner rests at y 100. The mission test sees it at y -50 while announcing and back
		// at 100 afterwards.
		manager.MissionSuccessDisplay = Make("MissionBanner", null, 0, 100).transform;
		manager.MissionDetails = Arabic("MissionBannerText", manager.MissionSuccessDisplay);
		return manager;
	}

	static void Splash()
	{
		// Logos are in display order. The splash test shows each alone for about three seconds.
		Splash splash = Add<Splash>("Splash");
		splash.splashScreens = new[] { Sprite("Logo1"), Sprite("Logo2") };
	}

	static void Stage()
	{
		Missions();
		Camera camera = Add<Camera>("Main Camera");
		camera.gameObject.tag = "MainCamera";
		camera.transform.localPosition = new Vector3(0, 0, -10);
		// The car gets a collider, the impact script and CarDrive. Wall and Repair below also get
		// colliders, so Program's hit and repair events have something to collide or trigger with.
		GameObject car = Make("Car");
		car.tag = "Car";
		car.AddComponent<Collider>();
		car.AddComponent<CarImpact>();
		car.AddComponent<CarDrive>();
		Make("Wall", null, 0, 50).AddComponent<Collider>();
		Add<RepairPickUp>("Repair", null, 50, 0).gameObject.AddComponent<Collider>();

		GameOver gameOver = Add<GameOver>("GameOver");
		// NoFuel comes first and Wrecked second. The fuel and impact tests check which of the two
		// is shown.
		gameOver.GameOverMessages = new[] { Sprite("NoFuel", gameOver), Sprite("Wrecked", gameOver) };

		CoinsScore total = Add<CoinsScore>("Score");
		total.ScoreDisplay = total.gameObject.AddComponent<tk2dTextMesh>();
		// The drift score is a second counter that skips coin counting and values each drift coin
		// at 5. Two drift events make 10, and confirm moves that into the total as "0 +10".
		CoinsScore drift = Add<CoinsScore>("DriftScore");
		drift.ScoreDisplay = drift.gameObject.AddComponent<tk2dTextMesh>();
		drift.DisableCoinCounting = true;
		drift.CoinValue = 5;
		CoinsDriftCounter counter = Add<CoinsDriftCounter>("Drift");
		counter.ScoreDisplay = drift;
		counter.FinalDisplay = total;
		counter.highestDriftScore = Add<tk2dTextMesh>("BestDrift");
		counter.gameOver = gameOver;
		// Three drift coins, each with an animation and an explosion sprite that starts at zero
		// scale. The drift test sees the sprite near half size at 0.5 s and back to zero by 1.1 s.
		counter.Coins = new DriftCoinsEffect[3];
		for (int i = 0; i < 3; i++)
		{
			DriftCoinsEffect effect = Add<DriftCoinsEffect>("DriftCoin" + (i + 1));
			effect.Coin = effect.gameObject.AddComponent<Animation>();
			effect.CoinExplode = Sprite("Explosion" + (i + 1), effect);
			effect.CoinExplode.scale = Vector3.zero;
			counter.Coins[i] = effect;
		}

		DamageBar damage = Add<DamageBar>("Damage");
		// One slice sits under a holder at (400, 300). The impact test finds a DamageSlice(Clone)
		// beside it.
		damage.HoldingBar = Make("DamageBars", null, 400, 300).transform;
		damage.DamageSlice = Sprite("DamageSlice", damage.HoldingBar);
		damage.gameOver = gameOver;

		FuelBar fuel = Add<FuelBar>("Fuel");
		fuel.FuelSlice = Sprite("FuelSlice", fuel);
		fuel.gameOver = gameOver;
		// The canister starts at (0, 100). After a pickup, the fuel test finds it moved elsewhere.
		FuelCollect canister = Add<FuelCollect>("FuelCanister", null, 0, 100);
		canister.gameObject.AddComponent<Collider>();
		canister.Fuel = fuel;
		FuelSpawn spawn = Add<FuelSpawn>("FuelSpawn");
		spawn.FuelCanister = canister;
		spawn.SpawnPoints = new Transform[6];
		// Six spawn points 600 apart on y 100, at x 0, 600 and so on up to 3000.
		for (int i = 0; i < 6; i++) spawn.SpawnPoints[i] = Make("Spawn" + (i + 1), null, i * 600, 100).transform;
		spawn.easySpawnPoints = 2;
		spawn.mediumSpawnPoints = 4;
		spawn.easyTotal = 2;
		spawn.mediumTotal = 2;
		spawn.fuelText = Add<tk2dTextMesh>("FuelCount");
		FuelTracker tracker = Add<FuelTracker>("Tracker");
		tracker.obj = canister.transform;
		// The same arrow sprite is given to both the tracker and the spawner.
		tracker.sprite = spawn.trackerSprite = Sprite("TrackerArrow", tracker);
		tracker.spriteCam = Add<tk2dCamera>("UICamera");
		Add<ArrowPointer>("Arrow3D").fuelCannister = canister.transform;

		tk2dSprite cameraButton = Sprite("CameraButton");
		// Index 0 is the plain sprite and 1 the glow. The glow test reads spriteId.
		cameraButton.spriteNames = new[] { "Camera Button", "Camera Button Glow" };
		cameraButton.gameObject.AddComponent<CameraButtonGlow>();
		// Pressing sends SteerLeft to the car and releasing sends SteerStop, and CarDrive logs
		// each.
		ButtonSteer steer = Add<ButtonSteer>("SteerLeft");
		steer.SteerButton = steer.gameObject.AddComponent<tk2dButton>();
		steer.CarControls = car;
		steer.pressMsg = "SteerLeft";
		steer.releaseMSg = "SteerStop";
		Add<CarControlsPad>("GasPad");
		Add<InGameAds>("Ads").EnableAdmobBanner = true;
		Add<DeliveryManager>("Delivery").DeliveryDestination = Make("Destination", null, 900, 0);

		RandomCoins coins = Add<RandomCoins>("Coins", null, 0, -100);
		// Two shapes: Line steps 30 up per coin, and Row steps 30 sideways.
		coins.coinShapes = new[] { CoinShape("Line", 0, 30), CoinShape("Row", 30, 0) };
	}

	/// <summary>
	/// Coin i, for i from 1 to 3, sits at (dx·i, dy·i), so Row has coins at x 30, 60 and 90. Every
	/// shape reuses the names Coin1 to Coin3. The shape list receives whatever Engine.Prefab
	/// returns for the built shape.
	/// </summary>
	static GameObject CoinShape(string name, float dx, float dy)
	{
		CoinShape shape = Add<CoinShape>(name);
		shape.TotalCoins = 3;
		for (int i = 1; i <= 3; i++)
		{
			GameObject coin = Make("Coin" + i, shape, dx * i, dy * i);
			coin.AddComponent<Renderer>();
			coin.AddComponent<Collider>();
			coin.AddComponent<Animation>();
			coin.AddComponent<CoinCollect>();
		}
		return Engine.Prefab(shape.gameObject);
	}

	/// <summary>
	/// Popups rest off screen, with RewardPopup at x 3000 and NoService at y 2000, and the tests
	/// see them at the origin while shown. RatePopup starts at the origin.
	/// </summary>
	static void MainMenu()
	{
		MissionsManager missions = Missions();
		MainMenuManager menu = Add<MainMenuManager>("MainMenuManager");
		menu.goldText = Add<tk2dTextMesh>("Gold");
		menu.rateusPopup = Make("RatePopup").transform;
		MissionsRewarding rewarding = Add<MissionsRewarding>("MissionsRewarding");
		rewarding.MissionRewardPopup = Make("RewardPopup", null, 3000).transform;
		rewarding.mainMenuManager = menu;
		rewarding.missionManager = missions;
		rewarding.displayMission = Row("RewardRow", rewarding.MissionRewardPopup);

		LikeLink like = Add<LikeLink>("Like");
		like.likeSprite = Sprite("LikePrompt");
		like.mainmenuManager = menu;
		Button("LikeButton", like, "GoToLink");
		OpenLink rate = Add<OpenLink>("RateUs");
		rate.androidLink = "market://details?id=com.example.cargame";
		rate.mainmenu = menu;
		Button("RateButton", rate, "RateUsLink");
		VideoAds video = Add<VideoAds>("Video");
		video.mainMenuManager = menu;
		video.noServicePopUp = Make("NoService", null, 0, 2000).transform;
		Button("VideoButton", video, "ShowAds");

		facebookMain facebook = Add<facebookMain>("Facebook");
		facebook.mainMenuManager = menu;
		// A share reward of 500 is what the share test expects.
		facebook.shareReward = 500;
		facebook.userDisplayName = Add<tk2dTextMesh>("FbName");
		// The login and logged-in button transforms are kept so facebookMain can move them. The
		// login test sees them at (-500, 200) and (200, 200).
		facebook.fblogginBtn = Button("LoginButton", facebook, "UserLogin").transform;
		facebook.fbUserLoggedBtn = Button("LogoutButton", facebook, "UserLogout").transform;
		facebook.shareButton = Button("ShareButton", facebook, "ShareOnFaceBook").gameObject.AddComponent<tk2dSprite>();
		Button("InviteButton", facebook, "FriendRequest");
		Button("LeaderboardButton", facebook, "DisplayLeaderBoard");
		Button("PublishButton", facebook, "UserReauthWithPermissions");
		Add<facebookMainListener>("FacebookListener").facebookmain = facebook;
		// Five leaderboard rows, 40 apart going down from y 0 to -160. Each has a name, rank,
		// score and an avatar with a renderer for the picture.
		facebook.leaderBoardPlayer = new LeaderBoardPlayer[5];
		for (int i = 0; i < 5; i++)
		{
			LeaderBoardPlayer row = facebook.leaderBoardPlayer[i] = Add<LeaderBoardPlayer>("Leader" + (i + 1), null, 0, -40 * i);
			row.playerName = Add<PlayerNameDisplay>(row.name + "Name", row);
			row.playerName.pText = Arabic(row.name + "NameText", row);
			row.playerRank = Add<tk2dTextMesh>(row.name + "Rank", row);
			row.playerScore = Add<tk2dTextMesh>(row.name + "Score", row);
			row.avatar = Make(row.name + "Avatar", row);
			row.avatar.AddComponent<Renderer>();
		}

		ConfirmBuy buy = Add<ConfirmBuy>("BuyPopup");
		// Message order is BuyCar, BuyStage, NotEnoughGold; buy:1 shows the second.
		buy.BuyMessages = new[] { Sprite("BuyCar", buy), Sprite("BuyStage", buy), Sprite("NotEnoughGold", buy) };
		buy.priceSprite = Add<tk2dTextMesh>("Price", buy);
		buy.totalScoreSprite = Add<tk2dTextMesh>("Total", buy);
		CarInformation car = Add<CarInformation>("CarInfo");
		// Levels out of five bars: Engine 3, Tire 2, Repair 4, Gas 1.
		car.Engine = 3; car.Tire = 2; car.Repair = 4; car.Gas = 1;
		car.displayEngine = Bar("EngineBar"); car.displayTire = Bar("TireBar"); car.displayRepair = Bar("RepairBar"); car.displayGas = Bar("GasBar");
		// The lock is built at y 10 between buttons at x ±200, with an offset of 40. The price
		// test expects it at (0, 50).
		LockPositionCorrection lockIcon = Add<LockPositionCorrection>("Lock", null, 0, 10);
		lockIcon.rightButton = Make("NextCar", null, 200, 0).transform;
		lockIcon.leftButton = Make("PrevCar", null, -200, 0).transform;
		lockIcon.Yoffset = 40;
		lockIcon.objPrice = Add<tk2dTextMesh>("LockPrice", lockIcon);
		Add<StageInformation>("Stage1").StagePrice = 5000;

		// Mute sits on the music source. The music test sees mute follow the saved Music value.
		Add<AudioSource>("Music").gameObject.AddComponent<Mute>();
		Add<ExitGame>("Exit");
		// Three components that set right-to-left text. The Arabic test checks the reshaped
		// strings they produce.
		Add<TextMesh>("Arabic3D").gameObject.AddComponent<Fix3dTextCS>().text = "سلام 123";
		FixGUITextCS guiText = Add<GUIText>("ArabicGUI").gameObject.AddComponent<FixGUITextCS>();
		guiText.text = "لا إلهَ";
		guiText.tashkeel = false;
		Add<GUIText>("ArabicExample").gameObject.AddComponent<SetArabicTextExample>().text = "مرحبا";
		TextSlideEffect slide = Add<TextSlideEffect>("Slide");
		slide.effectAnimation = slide.gameObject.AddComponent<Animation>();
		slide.effectparticles = slide.gameObject.AddComponent<ParticleSystem>();
	}

	/// <summary>
	/// Five sprites named name1 to name5, placed 20 apart at x 0, 20, 40, 60 and 80.
	/// </summary>
	static DisplayBar Bar(string name)
	{
		DisplayBar bar = Add<DisplayBar>(name);
		bar.BarSprites = new tk2dSprite[5];
		for (int i = 0; i < 5; i++) bar.BarSprites[i] = Sprite(name + (i + 1), bar, 20 * i);
		return bar;
	}
}
