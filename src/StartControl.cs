/*
 * Runs the start menu: it colors and animates in the tagged menu buttons, turns taps or mouse
 * clicks into actions by the name of the 2D collider hit, and opens dialogs for unlocking, social
 * and Google Play Games actions. Start must run before Update-driven input, because CheckTouch
 * relies on the dialog and button references it fills in. Choosing a mode stores it in PlayerPrefs
 * under "mode", plays the hide animation and loads the next scene after a fixed delay. While any
 * dialog is shown, only dialog buttons respond and the menu buttons are ignored.
 */
using UnityEngine;
using System.Collections;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using GooglePlayGames.BasicApi.Quests;
using System.Collections.Generic;

public class StartControl : MonoBehaviour {

	GameObject[] menuButtons;
	GameObject headline;

	GameObject googleDialog;
	GameObject unlockedDialog;
	GameObject facebookDialog;
	GameObject rateDialog;

	public AudioClip buttonSound;
	bool isSoundEnabled;

	/// <summary>
	/// Puzzle points needed before the bonus mode can be entered.
	/// </summary>
	private static int UNLOCKED_REQUIREMENT = 250;
	/// <summary>
	/// Seconds between successive buttons in the start and hide animations.
	/// </summary>
	static float ANIMATION_DELAY = 0.1f;

	/// <summary>
	/// Indexed by the digit at the end of each menu button's name, so "easy0" takes index 0. The
	/// last two entries have zero alpha.
	/// </summary>
	Color32[] colors = 
	{
		new Color(25f/255f, 181f/255f, 162f/255f, 255f/255),
		new Color(82f/255f, 193f/255f, 58f/255f, 255f/255),
		new Color(255f/255f, 82f/255f, 95f/255f, 255f/255),
		new Color(255f/255f, 124f/255f, 6f/255f, 255f/255),
		new Color(255f/255f, 124f/255f, 6f/255f, 0f/255),
		new Color(255f/255f, 124f/255f, 6f/255f, 0f/255),		
	};

	void Start () {

		// Sound defaults to on, because a missing key reads as 1.
		isSoundEnabled = PlayerPrefs.GetInt("soundEnabled",1)==1;

		googleDialog = GameObject.Find("GoogleDialog");
		unlockedDialog = GameObject.Find("UnlockDialog");
		facebookDialog = GameObject.Find("FacebookDialog");

		menuButtons = GameObject.FindGameObjectsWithTag("menuButton");
		headline = GameObject.Find("headline");

		print (menuButtons.Length);

		showButtons();
		showDialogs();


	}

	void showDialogs() {

		// Counts every Start of this scene, not only app launches, and persists the count.
		int appStarts = PlayerPrefs.GetInt("appStarts",0);
		appStarts++;
		PlayerPrefs.SetInt("appStarts",appStarts);

		// The offer appears only on exactly the fourth start, and only if the user has not already
		// accepted it.
		if (appStarts==4 && PlayerPrefs.GetInt("hasLiked",0)==0) {

			facebookDialog.GetComponent<DialogScript>().message = "Like our Facebook page \n to get 200 puzzle points!";
			facebookDialog.GetComponent<DialogScript>().spawn();


		}

	}

	bool isDialogShown() {
		
		// rateDialog is null-checked because Start never looks it up; the other three dialogs are
		// assumed to have been found.
		if (rateDialog!=null && rateDialog.GetComponent<DialogScript>().isShown)
			return true;

		if (googleDialog.GetComponent<DialogScript>().isShown)
			return true;

		if (facebookDialog.GetComponent<DialogScript>().isShown)
			return true;

		if (unlockedDialog.GetComponent<DialogScript>().isShown)
			return true;

		return false;
		
	}

	void showButtons() {

		for (int i=0;i<menuButtons.Length;i++) {

			// Each button name must end in a digit from 0 to 5. A non-digit makes int.Parse throw,
			// and a larger digit runs past the colors array.
			int pos = int.Parse(menuButtons[i].name.Substring(menuButtons[i].name.Length-1));
			print ("n"+pos);

			menuButtons[i].GetComponent<LevelSelectScript>().color =colors[pos];
			
		}

		StartCoroutine(playStartAnimation());

	}

	void Update () {
		
		// On Android every touch is checked. Only the Began and Ended phases are forwarded; moves
		// and stationary touches are ignored.
		if (Application.platform == RuntimePlatform.Android) {
			
			if (Input.touchCount > 0) {
				for (int i =0; i<Input.touchCount;i++) {
					if (Input.GetTouch(i).phase==TouchPhase.Began) {
						CheckTouch(Input.GetTouch(i).position,"began");
						
					} else if (Input.GetTouch(i).phase==TouchPhase.Ended) {
						CheckTouch(Input.GetTouch(i).position,"ended");
					}
					
				}
			}
			
		}

		// On other platforms the left mouse button stands in for a single touch.
		if (Application.platform != RuntimePlatform.Android && Input.GetMouseButtonDown(0)) {
			CheckTouch(Input.mousePosition,"began");
		}
		if (Application.platform != RuntimePlatform.Android && Input.GetMouseButtonUp(0)) {
			CheckTouch(Input.mousePosition,"ended");
		}
		
	}

	
	void CheckTouch(Vector3 pos,string phase) {

		
		// Converts the screen position to world space and tests it against 2D colliders, so only
		// the collider under that point reacts.
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		Vector2 touchPos = new Vector2(wp.x, wp.y);

		Collider2D hit = Physics2D.OverlapPoint(touchPos);
		if (hit != null) {
			// Press feedback (sound, blink) happens on "began", but actions only fire on "ended".
			if (phase=="began") {
				if (isSoundEnabled)
					audio.PlayOneShot(buttonSound, 1F);
				if (hit.transform.GetComponent<LevelSelectScript>()!=null) {
					hit.transform.GetComponent<LevelSelectScript>().blinkOut();
				}
			}
			if (phase=="ended") {
				// The two name switches are exclusive. While a dialog is open, menu buttons behind
				// it do nothing, and dialog buttons only act while a dialog is open.
				if (!isDialogShown()) {
					
				switch (hit.name) {

					case "badge":

						Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.blockgame");
						
						break;

					case "easy0":

						PlayerPrefs.SetInt("mode",(int)Mode.easy);
						StartCoroutine(playHideAnimation());
						StartCoroutine(loadLevelAfterDelay("menuScene"));
						break;

					case "medium1":

						PlayerPrefs.SetInt("mode",(int)Mode.medium);
						StartCoroutine(playHideAnimation());
						StartCoroutine(loadLevelAfterDelay("menuScene"));
						break;

					case "hard2":

						PlayerPrefs.SetInt("mode",(int)Mode.hard);
						StartCoroutine(playHideAnimation());
						StartCoroutine(loadLevelAfterDelay("menuScene"));
						break;
					case "bonus3":
						// Missing score reads as 0. For example, with 180 points the dialog reads
						// "(you have 180)" and the mode is not stored.
						if (PlayerPrefs.GetInt("puzzleScore",0)>=UNLOCKED_REQUIREMENT) {
							PlayerPrefs.SetInt("mode",(int)Mode.bonus);
							StartCoroutine(playHideAnimation());

							StartCoroutine(loadLevelAfterDelay("menuScene"));
						} else {
							unlockedDialog.GetComponent<DialogScript>().message = "Get "+UNLOCKED_REQUIREMENT+" puzzle \n points to unlock! \n (you have "+PlayerPrefs.GetInt("puzzleScore",0)+")";
							unlockedDialog.GetComponent<DialogScript>().spawn();
						}
						
						break;
					case "facebook":

						if (PlayerPrefs.GetInt("hasLiked",0)==0) {
							facebookDialog.GetComponent<DialogScript>().message = "Like our Facebook page \n to get 200 puzzle points!";
							facebookDialog.GetComponent<DialogScript>().spawn();
						} else {
							Application.OpenURL("https://www.facebook.com/example.page");
						}
						
						break;

					case "google_icon":

						googleDialog.GetComponent<DialogScript>().spawn();
						
						break;

					case "icon_options":
						StartCoroutine(playHideAnimation());
						StartCoroutine(loadLevelAfterDelay("optionScene"));
						break;

					case "heart":

						Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.blockgame");
						break;
					}
				} else {

					// Buttons here are matched by name alone, so each case assumes its own dialog
					// is the one currently shown.
					switch (hit.name) {

						case "negativeButton":

							googleDialog.GetComponent<DialogScript>().hideAnimation();
						
							break;

						case "positiveButton":

						googleDialog.GetComponent<GoogleScript>().initializeGoogle();
						
							break;

						case "icon_trophy":

							googleDialog.GetComponent<GoogleScript>().showLeaderboard();
						
							break;


						case "icon_achievements":

							googleDialog.GetComponent<GoogleScript>().showAchievements();
						
							break;

						case "okButton":

							unlockedDialog.GetComponent<DialogScript>().hideAnimation();
						
							break;

						case "facebookYes":
							
							// The hasLiked flag makes the 200-point reward one-time. Later presses
							// only open the page and close the dialog.
							if (PlayerPrefs.GetInt("hasLiked",0)==0) {

								int currencyPuzzle = PlayerPrefs.GetInt("puzzleScore");
								PlayerPrefs.SetInt("puzzleScore",currencyPuzzle+200);
								
								PlayerPrefs.SetInt("hasLiked",1);
							}
							Application.OpenURL("https://www.facebook.com/example.page");
							facebookDialog.GetComponent<DialogScript>().hideAnimation();
							break;

						case "facebookNo":
							
							facebookDialog.GetComponent<DialogScript>().hideAnimation();
							break;

						case "rateYes":

							Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.blockgame");
							rateDialog.GetComponent<DialogScript>().hideAnimation();
							break;
						
						case "rateNo":
							
							rateDialog.GetComponent<DialogScript>().hideAnimation();
							break;

						case "logout":
							
							googleDialog.GetComponent<GoogleScript>().logout();
							break;


					}
				}

			}
		}
	}

	IEnumerator loadLevelAfterDelay(string sceneName) {
		
		// The 1.6-second wait lets the staggered hide animation play before the scene changes.
		// With four buttons, the last hide starts at 0.4 seconds.
		yield return new WaitForSeconds(1.6f);
		
		Application.LoadLevel(sceneName);
	}

	IEnumerator playStartAnimation() {
		
		foreach (GameObject o in menuButtons) {
			// The delay comes before each spawn, so even the first button appears after 0.1
			// seconds. The order follows FindGameObjectsWithTag, not the on-screen position.
			yield return new WaitForSeconds(ANIMATION_DELAY);
			o.transform.GetComponent<LevelSelectScript>().spawn();
		}
				
	}

	IEnumerator playHideAnimation() {
		
		foreach (GameObject o in menuButtons) {
			yield return new WaitForSeconds(ANIMATION_DELAY);
			o.GetComponent<LevelSelectScript>().hideAnimation();
		}
		
	}


}
