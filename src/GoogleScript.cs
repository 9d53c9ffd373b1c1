/*
 * Handles Google Play Games sign-in, sign-out and the leaderboard and achievement screens. The
 * "loggedIn" PlayerPrefs flag remembers the last outcome. It defaults to 1 in Start, so the first
 * launch signs in automatically, and later launches do so only if the last sign-in succeeded.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

public class GoogleScript : MonoBehaviour {

	public GameObject signInButton, signOutButton,icon_quit;

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("loggedIn", 1) == 1) {
			initializeGoogle ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void initializeGoogle(){
		// recommended for debugging:
		PlayGamesPlatform.DebugLogEnabled = true;
		// Activate the Google Play Games platform
		PlayGamesPlatform.Activate();
		// Activate makes Play Games the Social platform, so this authentication goes through it.
		// The buttons are swapped only while the GoogleDialog is shown, and a failure stores 0 so
		// Start stops signing in on its own.
		Social.localUser.Authenticate((bool success) => {
			// handle success or failure
			if(success) {
				PlayerPrefs.SetInt("loggedIn",1);
				if(GameObject.Find("GoogleDialog").GetComponent<DialogScript>().isShown){
					icon_quit.GetComponent<SpriteRenderer>().renderer.enabled=true;
					signOutButton.GetComponent<SpriteRenderer>().renderer.enabled=true;
					signOutButton.GetComponent<Collider2D>().enabled=true;
					signInButton.GetComponent<SpriteRenderer>().renderer.enabled=false;
					signInButton.GetComponent<Collider2D>().enabled=false;
				}
			} else {
				print("login failed");
				PlayerPrefs.SetInt("loggedIn",0);
			}
		});
	}
	
	public void showLeaderboard(){
		// Starts sign-in but does not wait for it; the leaderboard is requested right away.
		if(PlayerPrefs.GetInt("loggedIn",0) == 0){
			initializeGoogle();
		}
		PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
	}
	
	public void showAchievements(){
		if(PlayerPrefs.GetInt("loggedIn",0) == 0){
			initializeGoogle();
		}
		Social.ShowAchievementsUI();
	}
	
	/// <summary>
	/// Clears the flag so the next Start skips automatic sign-in, and shows sign-in in place of
	/// sign-out.
	/// </summary>
	public void logout(){
		PlayGamesPlatform.Instance.SignOut();
		PlayerPrefs.SetInt("loggedIn",0);
		
		icon_quit.GetComponent<SpriteRenderer>().renderer.enabled=false;
		signOutButton.GetComponent<SpriteRenderer>().renderer.enabled=false;
		signOutButton.GetComponent<Collider2D>().enabled=false;
		signInButton.GetComponent<SpriteRenderer>().renderer.enabled=true;
		signInButton.GetComponent<Collider2D>().enabled=true;
	}
}
