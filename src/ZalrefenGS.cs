using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;   // for leaderboards
using GooglePlayGames;               // use this for login
using GooglePlayGames.BasicApi;      // use this for login
using UnityEngine.Events;
using DG.Tweening;

/// <summary>
/// Signs in to Google Play Games on start, swaps the login and logout buttons, and reports
/// achievements and scores.
/// </summary>
public class ZalrefenGS : MonoBehaviour {
	
	bool mWaitingForAuth = false;
	public GameObject btnLogin;
	public GameObject btnLogout;
	public GameObject Noconnection;
	public Text txtStatus;

	string mStatusText = "Ready.";

	// unlock achievement (generic)
	public void UnlockAchievement (string gpgsids)  {
		// A progress of 100 reports the achievement as fully unlocked.
		Social.ReportProgress (gpgsids, 100, (bool success) => {
			if (success) {
				Debug.Log ("Unlocking : " + success);
			} else {
				Debug.Log ("Unlocking : " + success);
			}
		});
	}
	
	// increment achievement (generic)
	public void IncrementAchievement (string gpgsid) {
		// Adds one step to an incremental achievement.
		PlayGamesPlatform.Instance.IncrementAchievement (gpgsid, 1, (bool success) => {
			if (success) {
				Debug.Log ("incremented : " + success);
			} else {
				Debug.Log ("incremented : " + success);
			}
		});
	}

	void Start() {
		// Activate the Google Play Games platform
		PlayGamesPlatform.Activate();
		// Activate must run first so that Social calls go to Play Games.
		Login ();
	}

	/// <summary>
	/// login to play games
	/// </summary>
	public void Login() {
		// If the user is already signed in, authentication is skipped and only the buttons change.
		if (!Social.localUser.authenticated) {
			mWaitingForAuth = true;
			mStatusText = "Authenticating...";
			Debug.Log ("Authenticating...");
			// Sign in to Google Play Games
			Social.localUser.Authenticate((bool success) => {
				// The flag is cleared on both success and failure.
				mWaitingForAuth = false;
				if (success) {
					mStatusText = "Welcome " + Social.localUser.userName;
					Debug.Log("Welcome " + Social.localUser.userName);
					btnLogin.SetActive(false);
					btnLogout.SetActive(true);
				} else {
					mStatusText = "Authentication failed.";
					Debug.Log("Authentication failed.");
					// The notice fades in over 2 s, then fades out over 2 s.
					Noconnection.GetComponent<CanvasGroup>().DOFade(1,2).OnComplete(()=> {
						Noconnection.GetComponent<CanvasGroup>().DOFade(0,2);
					});
				}
			});
		}else{//already loged in
			btnLogin.SetActive(false);
			btnLogout.SetActive(true);
		}
	}


	/// <summary>
	/// logout to play games service.
	/// </summary>
	public void Logout() {
		// The cast below relies on Start having activated PlayGamesPlatform as Social.Active.
		mStatusText = "Signing out.";
		Debug.Log ("Signing out.");
		((PlayGamesPlatform) Social.Active).SignOut();
		
		// reset UI for login button
		btnLogin.SetActive(true);
		btnLogout.SetActive(false);
	}

	/// <summary>
	/// Unlock example achievement.
	/// </summary>
	public void btnUnlockACH () {
		UnlockAchievement ("YOUR_ACHIEVEMENT_ID");
	}
	
	/// <summary>
	/// Increment index achievement.
	/// </summary>
	public void btnIncrementACH () {
		IncrementAchievement ("YOUR_INCREMENTAL_ACHIEVEMENT_ID");
	}
		
	/// <summary>
	/// Show play games achievement page.
	/// </summary>
	public void btnShowACH () {
		Social.ShowAchievementsUI ();
	}

	/// <summary>
	/// Post example leaderboard score.
	/// </summary>
	public void btnPostLB () {
		Social.ReportScore(12345, "YOUR_LEADERBOARD_ID", (bool success) => {
			if (success) {
				Debug.Log ("posted score : " + success);
			} else {
				Debug.Log ("posted score : " + success);
			}
		});
	}

	/// <summary>
	/// Show play services leaderboards.
	/// </summary>
	public void btnShowLB () {
		Social.ShowLeaderboardUI ();
	}

}
