// The example: starts the game at "Splash" on the engine stand-in and plays the host events given
// as words on the command line (see README.md), printing what a player would see.
using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// Scenes.Start resets the engine and the shared static state, then shows the splash, so
		// every run begins from the same point.
		Scenes.Start();
		// With no words the run only waits seven seconds; the splash test reaches MainMenu by 6.1
		// seconds, so this default ends in the menu.
		if (args.Length == 0) args = new[] { "wait:7" };
		foreach (string word in args)
		{
			Engine.Print("> " + word);
			// A word whose object is not in the loaded scene throws NullReferenceException,
			// because Scenes.Get calls GetComponent on the null that GameObject.Find returns. The
			// word is reported and the next word still runs. Other exceptions are not caught and
			// stop the run.
			try { Do(word); }
			catch (NullReferenceException) { Engine.Print("'" + word + "' has nothing to act on in scene " + Application.loadedLevelName); }
		}
		// args cannot be empty here because of the default above. When the last word was already
		// state, the final state is not printed a second time.
		if (args[args.Length - 1] != "state") State();
	}

	/// <summary>
	/// Press and then Release, in that order, make one tap. A name missing from the scene throws
	/// NullReferenceException, which Main reports.
	/// </summary>
	static void Click(string button)
	{
		tk2dButton b = Scenes.Get<tk2dButton>(button);
		b.Press();
		b.Release();
	}

	/// <summary>Plays one host event, then the frames that it sets off, level loads included.</summary>
	public static void Do(string word)
	{
		// n is the number after the last colon, or 0 when that part is not an integer. A word
		// without a colon tries itself, so drift gives 0, score:50 gives 50, and pref:Music:1
		// gives key Music with 1.
		string[] w = word.Split(':');
		int n;
		int.TryParse(w[w.Length - 1], out n);
		// Looked up once per word. It is null outside L1, so coin, hit, repair and fuel then have
		// no car.
		GameObject car = GameObject.Find("Car");
		switch (w[0])
		{
			// Parsed with the invariant culture, so wait:0.5 reads as half a second whatever the
			// locale. It returns before the stepping loop at the end.
			case "wait": Engine.Run(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture)); return;
			case "pref": PlayerPrefs.SetInt(w[1], n); break;
			case "play":
				// Loading reads these saved values. The loading test expects play to end in L1,
				// and menu, which deletes PlayStage, to end in MainMenu.
				PlayerPrefs.SetInt("PlayStage", 1);
				CryptoPlayerPrefs.SetInt("SelectedStage", 1);
				Application.LoadLevel("Loading");
				break;
			case "menu":
				PlayerPrefs.DeleteKey("PlayStage");
				Application.LoadLevel("Loading");
				break;
			case "back": Engine.PressKey(KeyCode.Escape); break;
			case "coin":
				// Only the first of Coin1 to Coin3 whose collider is still enabled is triggered,
				// so repeated coin words take the coins in order. When none is enabled, nothing is
				// touched.
				for (int i = 1; i <= 3; i++)
				{
					GameObject coin = GameObject.Find("Coin" + i);
					if (coin && coin.collider.enabled) { Engine.Trigger(coin, car); break; }
				}
				break;
			case "drift": Scenes.Get<CoinsDriftCounter>("Drift").DisplayCoin(); break;
			case "confirm": Scenes.Get<CoinsDriftCounter>("Drift").ConfirmScore(); break;
			case "score": Scenes.Get<CoinsScore>("Score").SetScore(n); break;
			case "spend": Scenes.Get<CoinsScore>("Score").SubtractScore(n); break;
			case "hit": Engine.Collide(car, GameObject.Find("Wall")); break;
			case "repair": Engine.Trigger(GameObject.Find("Repair"), car); break;
			case "fuel": Engine.Trigger(GameObject.Find("FuelCanister"), car); break;
			case "cap": Scenes.Get<FuelSpawn>("FuelSpawn").maxCollectible = n; break;
			case "steer": Scenes.Get<tk2dButton>("SteerLeft").Press(); break;
			case "release": Scenes.Get<tk2dButton>("SteerLeft").Release(); break;
			case "deliver": GameObject.Find("Delivery").SendMessage("DeliveryStart"); break;
			case "delivered": GameObject.Find("Delivery").SendMessage("DeliveryDone"); break;
			case "interstitial":
				AdMob.interstitialLoaded();
				Scenes.Get<InGameAds>("Ads").ShowInterstital();
				break;
			case "adsoff": Scenes.Get<InGameAds>("Ads").enabled = false; break;
			case "like": Click("LikeButton"); break;
			case "rate": Click("RateButton"); break;
			case "ads": UnityAds.campaigns = false; break;
			case "video":
				// Any second part counts: video:skip sets skip, and plain video does not.
				UnityAds.skip = w.Length > 1;
				UnityAds.fetch();
				Click("VideoButton");
				break;
			case "login":
				// login:Ann logs in a user named Ann with the id ann.
				Facebook.user = new FacebookMeResult { name = w[1], id = w[1].ToLower() };
				Click("LoginButton");
				break;
			case "logout": Click("LogoutButton"); break;
			case "publish": Click("PublishButton"); break;
			case "perms": Engine.Print("Permissions granted: " + Scenes.Get<facebookMain>("Facebook").CheckPermissions()); break;
			case "friend":
				// friend:Bob:450 appends an entry with name Bob, id bob and score 450 to the list
				// that Scenes.Start put under ScoresPath. It also registers text as that user's
				// picture in Engine.Web. The casts rely on that dictionary-and-list structure.
				string id = w[1].ToLower();
				((List<object>)((Dictionary<string, object>)Facebook.graph[Scenes.ScoresPath])["data"]).Add(new Dictionary<string, object> {
					{ "user", new Dictionary<string, object> { { "name", w[1] }, { "id", id } } }, { "score", n } });
				Engine.Web["http://graph.facebook.com/" + id + "/picture?type=normal"] = "picture of " + w[1];
				break;
			case "share": Click("ShareButton"); break;
			case "invite": Click("InviteButton"); break;
			case "leaderboard": Click("LeaderboardButton"); break;
			// buy:1:700 passes 1, the price 700 and the saved gold. int.Parse throws when the
			// second part is not a number.
			case "buy": Scenes.Get<ConfirmBuy>("BuyPopup").DisplayPopup(int.Parse(w[1]), n, CryptoPlayerPrefs.GetInt("Gold")); break;
			case "close": Scenes.Get<ConfirmBuy>("BuyPopup").HidePopup(); break;
			case "car": Scenes.Get<CarInformation>("CarInfo").ShowInfo(); break;
			case "price": Scenes.Get<LockPositionCorrection>("Lock").DisplayPrice(n); break;
			case "slide": Scenes.Get<TextSlideEffect>("Slide").PlayEffect(); break;
			// state, like an unknown word, returns before the stepping loop because it sets
			// nothing off.
			case "state": State(); return;
			default: Engine.Print("Unknown event '" + word + "'"); return;
		}
		// Steps until Engine.Step returns false, with no cap on the number of steps.
		while (Engine.Step()) { }
	}

	/// <summary>
	/// A missing object counts as hidden, through the GameObject-to-bool conversion.
	/// </summary>
	static string Shown(string name) { GameObject go = GameObject.Find(name); return go && go.renderer.enabled ? "shown" : "hidden"; }
	static void Show(string what, object value) { Engine.Print(what + ": " + value); }

	/// <summary>Prints what no text on screen shows.</summary>
	public static void State()
	{
		Show("scene", Application.loadedLevelName);
		Show("gold", CryptoPlayerPrefs.GetInt("Gold"));
		// Scenes not listed here, such as Loading, print only the scene and the gold.
		switch (Application.loadedLevelName)
		{
			case "Splash":
				Show("splash", "Logo1 " + Shown("Logo1") + ", Logo2 " + Shown("Logo2"));
				break;
			case "L1":
				// Shown bars are the array's length minus the slices whose renderer is off.
				Show("damage bars shown", Scenes.Get<DamageBar>("Damage").DamageBarDisplay.Length - Array.FindAll(Scenes.Get<DamageBar>("Damage").DamageBarDisplay, s => !s.renderer.enabled).Length);
				Show("fuel left", Scenes.Get<FuelBar>("Fuel").CurrentFuel.ToString("F1"));
				Show("game over", Scenes.Get<GameOver>("GameOver").GameFinished + " (out of fuel " + Shown("NoFuel") + ", wrecked " + Shown("Wrecked") + ")");
				Show("fuel canister at", GameObject.Find("FuelCanister").transform.position + ", tracker arrow at " + GameObject.Find("TrackerArrow").transform.localPosition + " " + Shown("TrackerArrow"));
				Show("3D arrow turned", GameObject.Find("Arrow3D").transform.eulerAngles);
				Show("drift coin explosions", Scenes.Get<tk2dSprite>("Explosion1").scale + " " + Scenes.Get<tk2dSprite>("Explosion2").scale + ", coin playing " + Scenes.Get<Animation>("DriftCoin1").isPlaying);
				Show("mission banner at", GameObject.Find("MissionBanner").transform.localPosition);
				tk2dSprite camera = Scenes.Get<tk2dSprite>("CameraButton");
				// spriteNames indexed by spriteId gives the name of the sprite now in use.
				Show("camera button", camera.spriteNames[camera.spriteId]);
				Show("banner ad", AdMob.bannerShown + ", interstitial " + AdMob.interstitial);
				break;
			case "MainMenu":
				Show("music", Scenes.Get<AudioSource>("Music").mute ? "muted" : "playing");
				Show("popups", "rate us " + GameObject.Find("RatePopup").transform.localPosition + ", no service " + GameObject.Find("NoService").transform.localPosition
					+ ", reward " + GameObject.Find("RewardPopup").transform.localPosition + ", buy " + GameObject.Find("BuyPopup").transform.localPosition);
				// This checks whether the object exists, not its renderer, because the like test
				// finds the prompt destroyed once it has paid.
				Show("like prompt", GameObject.Find("LikePrompt") ? "shown" : "hidden");
				Show("share button", GameObject.Find("ShareButton") ? "shown" : "hidden");
				Show("facebook buttons", "login " + GameObject.Find("LoginButton").transform.localPosition + ", logged in " + GameObject.Find("LogoutButton").transform.localPosition);
				Show("car stats lit", string.Join(" ", Array.ConvertAll(new[] { "Engine", "Tire", "Repair", "Gas" }, b => b + " " + Array.FindAll(Scenes.Get<DisplayBar>(b + "Bar").BarSprites, s => s.renderer.enabled).Length)));
				Show("lock at", GameObject.Find("Lock").transform.localPosition);
				// Concatenating with an empty string turns a null texture into an empty entry
				// instead of throwing.
				Show("leaderboard avatars", string.Join(", ", Array.ConvertAll(new[] { 1, 2, 3, 4, 5 }, i => GameObject.Find("Leader" + i + "Avatar").renderer.material.mainTexture + "")));
				break;
		}
	}
}
