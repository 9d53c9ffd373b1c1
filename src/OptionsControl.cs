/*
 * Runs the options screen: it colours the buttons tagged menuButton and cascades them in, and
 * shows the sound state through the volume_on and volume sprites. Releasing a button toggles sound
 * (saved under "soundEnabled"), opens the credits dialog, opens a mail link or returns to the
 * start scene. While the credits dialog is shown, only okButton responds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OptionsControl : MonoBehaviour {

	private GameObject[] menuButtons;
	private GameObject headline;
	/// <summary>
	/// The wait between buttons in the show and hide cascades.
	/// </summary>
	private static float ANIMATION_DELAY = 0.1f;
	private bool isSoundEnabled;
	/// <summary>
	/// Indexed by the digit that ends each button's name; the last two entries have zero alpha, so
	/// a button ending in 4 or 5 gets an invisible block.
	/// </summary>
	private Color32[] colors = new Color32[]{new Color(26f / (255f), 181f / (255f), 162f/(255f),255f/255f),
											 new Color(82f / (255f), 193f / (255f), 58f/(255f),255f/255f),
											 new Color(255f / (255f), 82f / (255f), 95f/(255f),255f/255f),
											 new Color(255f / (255f), 124f / (255f), 6f/(255f),255f/255f),
											 new Color(255f / (255f), 124f / (255f), 6f/(255f),0f/255f),
											 new Color(255f / (255f), 124f / (255f), 6f/(255f),0f/255f),};
	public AudioClip buttonSound;

	private GameObject creditsDialog;
	// Use this for initialization
	void Start () {
		// A missing key counts as on; exactly one of the two volume sprites is left enabled.
		isSoundEnabled = PlayerPrefs.GetInt ("soundEnabled",1) ==1;
		if(isSoundEnabled)
		{
			GameObject.Find("volume_on").GetComponent<SpriteRenderer>().enabled = true;
			GameObject.Find("volume").GetComponent<SpriteRenderer>().enabled = false;
		}
		else
		{
			GameObject.Find("volume_on").GetComponent<SpriteRenderer>().enabled = false;
			GameObject.Find("volume").GetComponent<SpriteRenderer>().enabled = true;
		}
		creditsDialog = GameObject.Find ("CreditsDialog");
		menuButtons = GameObject.FindGameObjectsWithTag("menuButton");
		headline = GameObject.Find ("headline");
		print (menuButtons.Length);
		showButtons ();
	}

	void showButtons ()
	{
		for (int i = 0; i < menuButtons.Length; i++)
		{
			// The last character of the name picks the colour, e.g. "back3" gives colors[3]; a
			// name that does not end in a digit from 0 to 5 throws.
			int j = int.Parse ((menuButtons[i].name).Substring(menuButtons[i].name.Length-1));
			print ("n" + j);
			menuButtons[i].GetComponent<LevelSelectScript> ().color = colors[j];

		}
		StartCoroutine (playStartAnimation());
	}

	// Update is called once per frame
	void Update () {
		if (Application.platform == RuntimePlatform.Android && Input.touchCount > 0) {
			for (int i = 0; i < Input.touchCount; i++ ){
				if (Input.GetTouch(i).phase == TouchPhase.Began){
					CheckTouch(Input.GetTouch(i).position, "began");
				}
				else if (Input.GetTouch(i).phase == TouchPhase.Ended){ 
					CheckTouch(Input.GetTouch(i).position, "ended");
				}
				
			}
		}
		
		if(Application.platform != RuntimePlatform.Android && Input.GetMouseButtonDown(0))
		{CheckTouch(Input.mousePosition, "began");}
		if(Application.platform != RuntimePlatform.Android && Input.GetMouseButtonUp(0))
		{CheckTouch(Input.mousePosition, "ended");}
	}

	void CheckTouch (Vector3 pos, string phase) { 
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos); 
		Vector2 touchPos = new Vector2(wp.x, wp.y); 
		Collider2D hit = Physics2D.OverlapPoint(touchPos); 
		
		
		if (hit != null)  { 
			if (phase == "began")
			{
				// Unlike the level menu, here the click sound plays on press and for any collider
				// hit.
				if (isSoundEnabled)
				{
					audio.PlayOneShot(buttonSound, 1.0f);
				}
				// Only objects carrying LevelSelectScript can flash; other colliders still play
				// the sound.
				if (hit.transform.GetComponent<LevelSelectScript>() != null)
				{
					hit.transform.GetComponent<LevelSelectScript>().blinkOut();
				}
			}
			if (phase == "ended")
			{
				// The dialog's isShown flag routes each release: menu buttons while it is closed,
				// and only okButton while it is open.
				if (!creditsDialog.GetComponent<DialogScript>().isShown)
				{
					switch (hit.name)
					{
					case "sound0":
						{ 
							toggleSound();
							break;
						}
					case "info1":
						{
							creditsDialog.GetComponent<DialogScript>().message = "created by \npuzzlestudio.example";
							creditsDialog.GetComponent<DialogScript>().spawn ();
							break;
						}
						
					case "feedback2":
						{
							// Besides opening the mail link, this saves Mode.hard as the mode that
							// the level menu reads.
							PlayerPrefs.SetInt("mode",(int)Mode.hard);
							Application.OpenURL("mailto:feedback@puzzlestudio.example?subject=Email&body=from Unity");
							break;
						}
					case "back3":
						{
							StartCoroutine (playHideAnimation());
							StartCoroutine (loadLevelAfterDelay ("startScene"));
							break;
						}
					}
				}
				else
				{

					switch (hit.name)
					{

					case "okButton":
						{
							creditsDialog.GetComponent<DialogScript>().hideAnimation();
							break;
						}
					}

				}
			}
		}
	}

	/// <summary>
	/// Flips the flag, saves it as 1 or 0 to match the ==1 test in Start, and swaps which volume
	/// sprite is visible.
	/// </summary>
	void toggleSound()
	{
		print (isSoundEnabled);
		if (isSoundEnabled)
		{
			isSoundEnabled = false;
			PlayerPrefs.SetInt("soundEnabled",0);
			GameObject.Find("volume_on").GetComponent<SpriteRenderer>().enabled = false;
			GameObject.Find("volume").GetComponent<SpriteRenderer>().enabled = true;
		}
		else
		{
			isSoundEnabled = true;
			PlayerPrefs.SetInt("soundEnabled",1);

			GameObject.Find("volume_on").GetComponent<SpriteRenderer>().enabled = true;
			GameObject.Find("volume").GetComponent<SpriteRenderer>().enabled = false;
		}
	}

	/// <summary>
	/// The 1.6 s delay gives playHideAnimation time to reach the buttons and fade them before the
	/// scene changes.
	/// </summary>
	IEnumerator loadLevelAfterDelay (string sceneName)
	{
		yield return new WaitForSeconds(1.6f);
		Application.LoadLevel (sceneName);
	}

	IEnumerator playStartAnimation()
	{
		foreach (GameObject instance in menuButtons)
		{
			yield return new WaitForSeconds(ANIMATION_DELAY);
			instance.transform.GetComponent<LevelSelectScript>().spawn ();
		}

	}

	IEnumerator playHideAnimation()
	{
		foreach (GameObject instance in menuButtons)
		{
			yield return new WaitForSeconds(ANIMATION_DELAY);
			instance.GetComponent<LevelSelectScript>().hideAnimation ();
		}
	}
}
