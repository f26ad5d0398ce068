/*
 * Runs the Facebook features of the menu through the Prime31 plugin. These cover initialisation,
 * switching between the login and logged-in buttons, showing the user's name, sharing, and filling
 * up to five leaderboard rows from a Graph scores request. isLoggedIn holds the login state, taken
 * from the local session check, and sharing and the leaderboard do nothing unless it is true.
 * Plugin events are subscribed in OnEnable and removed in OnDisable, and many handlers only log.
 * The share reward is paid once: ShareOnFaceBook sets "ShareStarted", and the share-succeeded
 * event grants gold only when that key exists and "ShareSucceeded" does not.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

public class facebookMain : MonoBehaviour {

	/// <summary>
	/// Shared callback for server requests that logs the error, or the result object when there is
	/// no error.
	/// </summary>
	private void completionHandler( string error, object result )
	{
		if( error != null )
		{
			Debug.LogError( error );
		}
		else
		{
			Utils.logObject( result );
		}
	}

	// Use this for initialization
	void Awake () 
	{
		// Initialises the plugin before Start checks the session. Once a share reward has been
		// paid, the share button is hidden on every later load.
		FacebookCombo.init();
		if (CryptoPlayerPrefs.HasKey ("ShareSucceeded") && shareButton != null) 
		{
			shareButton.gameObject.SetActive(false);
		}
	}

	void Start () 
	{
		UserLoggedInDisplay ();
	}

	/// <summary>
	/// fbLoggedIn receives the later server validity answer, while isLoggedIn holds the local
	/// session check and gates the other actions.
	/// </summary>
	public bool fbLoggedIn;
	public bool isLoggedIn;

	public Transform fblogginBtn;
	public Transform fbUserLoggedBtn;

	public tk2dTextMesh userDisplayName;

	public LeaderBoardPlayer[] leaderBoardPlayer;
	public MainMenuManager mainMenuManager;

	public int shareReward;
	public tk2dSprite shareButton;

	/// <summary>
	/// Returns the local session check at once; the server check finishes later and only updates
	/// fbLoggedIn.
	/// </summary>
	bool CheckFacebookLoggedIn () 
	{
		isLoggedIn = FacebookCombo.isSessionValid();
		// To verify that the current session is still valid with Facebook
		// you can use the checkSessionValidityOnServer method which calls a callback with the result.
		Facebook.instance.checkSessionValidityOnServer( isValid => 
		{
			fbLoggedIn = isValid;

		});
		return isLoggedIn;
	}

	/// <summary>
	/// Places the matching button on screen at x 200 and moves the other away to x -500. When
	/// logged in, it also requests the user's profile to show the name.
	/// </summary>
	void UserLoggedInDisplay ()
	{
		if (!CheckFacebookLoggedIn ()) 
		{
			if (fblogginBtn != null) 
			{
				fblogginBtn.localPosition = new Vector3 (200, 200, 0);
			}

			if (fbUserLoggedBtn != null) 
			{
				fbUserLoggedBtn.localPosition = new Vector3(-500, 200, 0);
			}
		} else 
		{
			if (fbUserLoggedBtn != null) 
			{
				fbUserLoggedBtn.localPosition = new Vector3(200, 200, 0);
			}

			if (fblogginBtn != null) 
			{
				fblogginBtn.localPosition = new Vector3(-500, 200, 0);
			}

			Facebook.instance.getMe( (error, result) =>
			                        {
				// If the request fails or returns nothing, the name label keeps its previous text.
				if( error != null )
					return;
				
				if( result == null )
					return;
				
				if (userDisplayName != null) 
				{
					userDisplayName.text = result.name;
					userDisplayName.Commit();
				}
				
				Debug.Log( "me Graph Request finished: " );
				
				
			});
		}
	}

	void UserLogout ()
	{
		FacebookCombo.logout();
		// Redraws at once, so the logged-out layout appears right after logout.
		UserLoggedInDisplay ();
	}

	void UserLogin ()
	{
		// A successful login arrives through sessionOpenedEvent, which redraws the buttons.
		FacebookCombo.loginWithReadPermissions(new string[] {"email"});
	}

	void UserReauthWithPermissions ()
	{
		FacebookCombo.reauthorizeWithPublishPermissions( new string[] { "publish_actions", "publish_stream", "manage_friendlists" }, FacebookSessionDefaultAudience.Friends );
	}

	/// <summary>
	/// Counts session permissions equal to "email" or "publish_actions" and needs at least two. For
	/// example, ["email","publish_actions"] gives 2 and true, while ["email"] gives 1 and false.
	/// The server permission request only logs through completionHandler and does not affect the
	/// result.
	/// </summary>
	public bool CheckPermissions ()
	{
		if (!isLoggedIn) 
		{
			return false;
		}

		Debug.Log ("Facebook >> Permission Check");

		bool postActionGranted = false;
		int postActionCheck = 0;

		List<object> activePermissions = FacebookCombo.getSessionPermissions();

		Facebook.instance.getSessionPermissionsOnServer( completionHandler );

		foreach(string permission in activePermissions)
		{
			if(permission == "email" || permission == "publish_actions")
			{
				postActionCheck++;
			}
		}

		if (postActionCheck >= 2)
		{
			postActionGranted = true;
		}

		return postActionGranted;
	}

	public void ShareOnFaceBook ()
	{
		if (isLoggedIn) 
		{
			// Marks the share as started here, so shareDialogSucceededEvent will grant the reward
			// for it.
			CryptoPlayerPrefs.SetInt ("ShareStarted", 1);

			var dict = new Dictionary<string, object>();
			dict.Add("link", "https://play.google.com/store/apps/developer?id=Velsavia+Inc.");
			dict.Add("name", " Drift King");
			dict.Add("picture", "http://s20.postimg.org/dgu8aeu0p/DK_128.png");
			dict.Add("caption", "Challenge me on Drift King");
			dict.Add("description", "Wow this game is amazing try it out.");

			FacebookCombo.showFacebookShareDialog(dict);
		}
	}

	public void FriendRequest ()
	{
		if (isLoggedIn) 
		{
			// Clears the share marker, so a dialog opened from here earns no share reward.
			CryptoPlayerPrefs.DeleteKey ("ShareStarted");

			var dict = new Dictionary<string, object>();
			dict.Add("link", " https://play.google.com/store/apps/developer?id=Velsavia+Inc.");
			dict.Add("name", "Drift King");
			dict.Add("picture", "http://s20.postimg.org/dgu8aeu0p/DK_128.png");
			dict.Add("caption", "Challenge me on Drift King");
			dict.Add("description", "Wow this game is amazing try it out.");

			FacebookCombo.showFacebookShareDialog(dict);
		}
	}

	public void DisplayLeaderBoard ()
	{
		string appId = "YOUR_FACEBOOK_APP_ID";
		string scoresPath = appId + "/scores";

		// When logged out, this starts login instead of requesting scores.
		if (isLoggedIn) 
		{
			Facebook.instance.graphRequest( scoresPath ,HTTPVerb.GET, LeaderBoard );
		} else 
		{
			UserLogin();
		}
	}

	/// <summary>
	/// Expects a dictionary whose "data" entry is a list of score entries. At most the first five
	/// are decoded as UserScore and shown in leaderboard rows, ranked from 1 in list order.
	/// </summary>
	void LeaderBoard( string error, object result )
	{
		if( error != null )
		{
			Debug.LogError( error );
		}
		else
		{
			Utils.logObject( result );
		}

		Debug.Log ("Facebook >> LeaderBoardåComplete");
		Debug.Log (" >>> result: " + result);

		Utils.logObject( result );

		if( error != null )
		{
			Debug.LogError( error );
		}
		else if ( result != null && result is IDictionary) 
		{
			Debug.Log ("Result is IDictionary");
			IDictionary dict = result as IDictionary;

			IList idList = dict["data"] as IList;

			if(idList != null)
			{
				int totalCount = 5;
				Debug.Log (idList.Count);


				// For example, three entries fill rows 0 to 2 with ranks 1 to 3 and leave the
				// other rows unchanged. leaderBoardPlayer needs at least as many entries as the
				// rows filled.
				if(idList.Count < 5)
				{
					totalCount = idList.Count;
				}

				int myRank = 1;

				for(int i = 0; i < totalCount; i++)
				{
					UserScore userScore = Json.decodeObject<UserScore>(idList[i]);

					Debug.Log (userScore.user.name);

					leaderBoardPlayer[i].DisplayDetails(userScore.user.name, myRank.ToString(), userScore.score.ToString(), userScore.user.id);

					myRank++;
				}
			}
		}
	}

	/// <summary>
	/// Each subscription here is matched by a removal in OnDisable, so a disabled object receives
	/// no plugin events.
	/// </summary>
	void OnEnable()
	{
		// Listen to all important events so we can show some debug outputs
		FacebookManager.sessionOpenedEvent += sessionOpenedEvent;
		FacebookManager.loginFailedEvent += loginFailedEvent;
		FacebookManager.dialogCompletedWithUrlEvent += dialogCompletedWithUrlEvent;
		FacebookManager.dialogFailedEvent += dialogFailedEvent;
		FacebookManager.graphRequestCompletedEvent += graphRequestCompletedEvent;
		FacebookManager.graphRequestFailedEvent += facebookCustomRequestFailed;
		FacebookManager.facebookComposerCompletedEvent += facebookComposerCompletedEvent;
		FacebookManager.reauthorizationFailedEvent += reauthorizationFailedEvent;
		FacebookManager.reauthorizationSucceededEvent += reauthorizationSucceededEvent;

		FacebookManager.shareDialogFailedEvent += shareDialogFailedEvent;
		FacebookManager.shareDialogSucceededEvent += shareDialogSucceededEvent;
	}


	void OnDisable()
	{
		// Remove all event handlers
		FacebookManager.sessionOpenedEvent -= sessionOpenedEvent;
		FacebookManager.loginFailedEvent -= loginFailedEvent;
		FacebookManager.dialogCompletedWithUrlEvent -= dialogCompletedWithUrlEvent;
		FacebookManager.dialogFailedEvent -= dialogFailedEvent;
		FacebookManager.graphRequestCompletedEvent -= graphRequestCompletedEvent;
		FacebookManager.graphRequestFailedEvent -= facebookCustomRequestFailed;
		FacebookManager.facebookComposerCompletedEvent -= facebookComposerCompletedEvent;
		FacebookManager.reauthorizationFailedEvent -= reauthorizationFailedEvent;
		FacebookManager.reauthorizationSucceededEvent -= reauthorizationSucceededEvent;

		FacebookManager.shareDialogFailedEvent -= shareDialogFailedEvent;
		FacebookManager.shareDialogSucceededEvent -= shareDialogSucceededEvent;
	}


	void sessionOpenedEvent()
	{
		Debug.Log( "Successfully logged in to Facebook" );
		isLoggedIn = true;
		// Redraws the buttons and fetches the user's name now that a session exists.
		UserLoggedInDisplay ();
	}


	void loginFailedEvent( P31Error error )
	{
		Debug.Log( "Facebook login failed: " + error );
	}



	void dialogCompletedWithUrlEvent( string url )
	{
		Debug.Log( "dialogCompletedWithUrlEvent: " + url );
	}


	void dialogFailedEvent( P31Error error )
	{
		Debug.Log( "dialogFailedEvent: " + error );
	}


	void facebokDialogCompleted()
	{
		Debug.Log( "facebokDialogCompleted" );
	}


	void graphRequestCompletedEvent( object obj )
	{
		Debug.Log( "graphRequestCompletedEvent" );
		Utils.logObject( obj );
	}


	void facebookCustomRequestFailed( P31Error error )
	{
		Debug.Log( "facebookCustomRequestFailed failed: " + error );
	}


	void facebookComposerCompletedEvent( bool didSucceed )
	{
		Debug.Log( "facebookComposerCompletedEvent did succeed: " + didSucceed );
	}


	void reauthorizationSucceededEvent()
	{
		Debug.Log( "reauthorizationSucceededEvent" );
		// After publish permissions are granted, refreshes the buttons and requests the
		// leaderboard.
		UserLoggedInDisplay ();
		DisplayLeaderBoard ();
	}


	void reauthorizationFailedEvent( P31Error error )
	{
		Debug.Log( "reauthorizationFailedEvent: " + error );
	}

	void shareDialogFailedEvent( P31Error error )
	{
		Debug.Log( "shareDialogFailedEvent: " + error );
	}


	void shareDialogSucceededEvent( Dictionary<string,object> dict )
	{
		Debug.Log( "shareDialogSucceededEvent" );
		Utils.logObject( dict );

		// Pays shareReward only once, and only for a share started through ShareOnFaceBook, then
		// hides the button, as Awake also does on later loads.
		if (!CryptoPlayerPrefs.HasKey ("ShareSucceeded") && CryptoPlayerPrefs.HasKey("ShareStarted") ) 
		{
			CryptoPlayerPrefs.SetInt("ShareSucceeded", 1);

			if(mainMenuManager != null)
			{
				mainMenuManager.GiveGold(shareReward);
			}

			if( shareButton != null)
			{
				shareButton.gameObject.SetActive(false);
			}
		}
	}



}
