/*
 * Builds the level-select screen: a 5×5 grid of tiles showing one page of 25 levels at a time,
 * coloured and locked from the unlocked-level count saved per mode in PlayerPrefs. Start reads the
 * mode and count and instantiates the tiles once. After that, showNextLevels renames, recolours
 * and respawns the same 25 objects for each page. CheckTouch hit-tests taps; an unlocked tile
 * stores its zero-based level and loads the game scene after the hide animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuControl : MonoBehaviour {

	public GameObject levelSelect;
	private GameObject[] allLevelSelects;
	/// <summary>
	/// The wait between successive tiles in the staggered show and hide animations; each wait also
	/// lasts at least one frame.
	/// </summary>
	private static float ANIMATION_DELAY = 0.01f;
	/// <summary>
	/// The highest level number the player may open in the current mode; any tile numbered above it
	/// is locked.
	/// </summary>
	private int unlockedLevels;
	private int currentPage = -1;
	/// <summary>
	/// Pages run 0..15, shown as 1/16..16/16.
	/// </summary>
	private int lastPage = 15;
	private int columns = 5;
	private int rows = 5; 
	private GameObject pageText;
	private GameObject modeText;
	private GameObject menuButton;
	/// <summary>
	/// Start overwrites this with the mode's colour before the next and previous buttons are
	/// spawned.
	/// </summary>
	private static Color32 NEXT_BUTTON_COLOR = Color.grey;

	private static Color32 LOCKED_COLOR = new Color(200f/255f,200f/255f,200f/255f,255f/255f);
	private static Color32 UNSOLVED_COLOR = new Color(255f/255f,82f/255f,95f/255f,255f/255f);
	private static Color32 SOLVED_COLOR = new Color(82f/255f,193f/255f,58f/255f,255f/255f);

	private static Color32 EASY_COLOR = new Color(26f/255f,181f/255f,162f/255f,255f/255f);
	private static Color32 MEDIUM_COLOR = new Color(82f/255f,193f/255f,58f/255f,255f/255f);
	private static Color32 HARD_COLOR = new Color(255f/255f,82f/255f,95f/255f,255f/255f);
	private static Color32 BONUS_COLOR = new Color(255f/255f,124f/255f,6f/255f,255f/255f);

	private bool isSoundEnabled;
	public AudioClip buttonSound;

	// Use this for initialization
	void Start () {
		// Sound counts as on when the key was never written.
		isSoundEnabled = PlayerPrefs.GetInt ("soundEnabled",1) ==1;
		modeText = GameObject.Find ("ModeText");
		pageText = GameObject.Find ("PageText");
		menuButton = GameObject.Find ("icon_menu");
		GameObject.Find ("PuzzlePoints").GetComponent<TextMesh> ().text = "Puzzle Points: " + PlayerPrefs.GetInt("puzzleScore",0);

		// If the stored mode matches no case, unlockedLevels stays 0, so every tile shows as
		// locked.
		switch (PlayerPrefs.GetInt ("mode")) {
		case (int)Mode.easy:
			unlockedLevels = PlayerPrefs.GetInt ("unlockedEasyLevels",1);
			NEXT_BUTTON_COLOR = EASY_COLOR;
			break;
		case (int)Mode.medium:
			unlockedLevels = PlayerPrefs.GetInt ("unlockedMediumLevels",1);
			NEXT_BUTTON_COLOR = MEDIUM_COLOR;
			break;
		case (int)Mode.hard:
			unlockedLevels = PlayerPrefs.GetInt ("unlockedHardLevels",1);
			NEXT_BUTTON_COLOR = HARD_COLOR;
			break;
		case (int)Mode.bonus:
			unlockedLevels = PlayerPrefs.GetInt ("unlockedBonusLevels",1);
			NEXT_BUTTON_COLOR = BONUS_COLOR;
			break;
		}

		createLevelSelects ();

		// findCurrentPage gives the page holding the newest unlocked level, and the next line
		// steps it back because showNextLevels(true) advances before drawing. With 30 unlocked
		// this gives 1, then 0, then page 1 with levels 26 to 50.
		currentPage = findCurrentPage ();
		currentPage--;
		print ("currentpage" + currentPage);
		showNextLevels (true);

		showNextButtons ();


	}

	/// <summary>
	/// Counts whole pages of 25 below unlockedLevels: 1 to 25 give 0 and 26 to 50 give 1, so the
	/// strict &lt; keeps level 25 on the first page. The 25 equals rows*columns.
	/// </summary>
	private int findCurrentPage()
	{
		int i = 0;
		while (i + 25 < unlockedLevels)
		{
			i += 25;
		}
		print ("c" + i);
		return i/25;
	}
	
	/// <summary>
	/// Spawns the two hideBlock panels in white and the next and previous buttons in the mode
	/// colour.
	/// </summary>
	private void showNextButtons()
	{
		GameObject hideBlock = GameObject.Find ("hideBlock");
		hideBlock.GetComponent<LevelSelectScript> ().color = Color.white;
		hideBlock.GetComponent<LevelSelectScript>().spawn();

		GameObject hideBlock1 = GameObject.Find ("hideBlock1");
		hideBlock1.GetComponent<LevelSelectScript> ().color = Color.white;
		hideBlock1.GetComponent<LevelSelectScript>().spawn();

		GameObject nextButton = GameObject.Find ("next");
		GameObject previousButton = GameObject.Find ("previous");
		nextButton.GetComponent<LevelSelectScript> ().color = NEXT_BUTTON_COLOR;
		previousButton.GetComponent<LevelSelectScript> ().color = NEXT_BUTTON_COLOR;
		nextButton.GetComponent<LevelSelectScript>().spawn();
		previousButton.GetComponent<LevelSelectScript>().spawn();
	}

	/// <summary>
	/// Lays out the tiles row by row, one unit apart and centred on x = 0, so x runs from -2 to 2
	/// and y from 2 down to -2. Start calls showNextLevels right after this, and it rewrites every
	/// name before any tap is read.
	/// </summary>
	private void createLevelSelects()
	{
		GameObject instance;
		float step = 1.0f;
		float width = step * (columns-1);
		float height = 2.0f;
		float beginX = -width/2;
		int c = 0;
		allLevelSelects = new GameObject[columns*rows];

		for (int i=0; i < rows; i++) {
			for (int j=0; j < columns; j++) {
				c++;
				instance = (GameObject)Instantiate (levelSelect, new Vector2 (j*step + beginX, -i*step +height), Quaternion.identity);
				instance.transform.name = "level" + c;
				instance.transform.Find("block").Find("Text").GetComponent<TextMesh>().text = "" + c;
				allLevelSelects[c-1] = instance;
			}	
		}

	}

	private void showNextLevels(bool goToNext)
	{

		print ("showlevels");

		// Pages wrap: next after the last page goes to 0, and previous before 0 goes to the last
		// page.
		if (goToNext) {
			currentPage++;
			if (currentPage > lastPage)
			{
				currentPage = 0;
			}
		} else {
			currentPage--;
			if (currentPage < 0)
			{
				currentPage = lastPage;
			}
		}
		pageText.transform.GetComponent<TextMesh> ().text = "" + (currentPage+1) + "/" + (lastPage+1);

		// c starts one below the page's first level and is incremented before use, so on page 2
		// the tiles become level51 to level75 in grid order.
		int c = rows * columns * (currentPage);
		foreach (GameObject instance in allLevelSelects) {
			c++;
			// The name carries the level number, which CheckTouch reads back from character 5 on,
			// after "level".
			instance.transform.name = "level" + c;
			Transform blockRenderer = instance.transform.Find("block");
			TextMesh text = blockRenderer.Find("Text").GetComponent<TextMesh>();
			// Tiles above unlockedLevels are locked, the tile equal to it is the one still to
			// solve, and lower ones are solved. With 30 unlocked, 30 is unsolved and 31 onward are
			// locked. A colour reaches the block only when spawn runs in playStartAnimation.
			if (c > unlockedLevels)
			{
				instance.transform.GetComponent<LevelSelectScript> ().color = LOCKED_COLOR;
				blockRenderer.Find ("icon_lock").GetComponent<SpriteRenderer> ().renderer.enabled = true;
				text.renderer.enabled = false;
			}
			else
			{
				//set unsolved color
				if (c == unlockedLevels)
				{
					instance.transform.GetComponent<LevelSelectScript> ().color = UNSOLVED_COLOR;
				}
				else
				{
					instance.transform.GetComponent<LevelSelectScript> ().color = SOLVED_COLOR;
				}
				blockRenderer.Find ("icon_lock").GetComponent<SpriteRenderer> ().renderer.enabled = false;
				text.renderer.enabled = true;
				text.text = ""+c;
			}

		}
		StartCoroutine (playStartAnimation());

	}

	// Update is called once per frame
	void Update () {
		// Touches are read on Android, the mouse elsewhere: Unity reports each touch as the mouse
		// too, so each press goes through CheckTouch once as "began" and once as "ended".
		if (Application.platform == RuntimePlatform.Android && Input.touchCount > 0) {
			for (int i = 0; i < Input.touchCount; i++ ){
				if (Input.GetTouch(i).phase == TouchPhase.Began){
					CheckTouch(Input.GetTouch(i).position, "began");
				}else if (Input.GetTouch(i).phase == TouchPhase.Ended){ 
					CheckTouch(Input.GetTouch(i).position, "ended");
				}
				
			}
		}
		
		if(Application.platform != RuntimePlatform.Android && Input.GetMouseButtonDown(0))
		{CheckTouch(Input.mousePosition, "began");}
		if(Application.platform != RuntimePlatform.Android && Input.GetMouseButtonUp(0))
		{CheckTouch(Input.mousePosition, "ended");}
	}

	/// <summary>
	/// Maps the screen point to world space and takes a 2D collider there, so each tile and button
	/// needs a Collider2D on the object whose name is tested.
	/// </summary>
	void CheckTouch (Vector3 pos, string phase) { 
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos); 
		Vector2 touchPos = new Vector2(wp.x, wp.y); 
		Collider2D hit = Physics2D.OverlapPoint(touchPos);
		if (hit != null)
		{
			if (phase == "began")
			{
				// A press only flashes the tile; every action runs on release.
				if (hit.name.Contains("level"))
				{
					hit.transform.GetComponent<LevelSelectScript>().blinkOut();
				}
			}

			if (phase == "ended")
			{
				if (isSoundEnabled)
				{
					audio.PlayOneShot(buttonSound, 1.0f);
				}
				if (hit.name.Contains("level"))
				{
					int level = int.Parse(hit.name.Substring(5));
					// The number is checked against unlockedLevels, so a locked tile gives only
					// the click sound.
					if(level <= unlockedLevels)
					{
						print("level" + level);
						// Saved zero-based, so tile level1 stores 0.
						PlayerPrefs.SetInt("level",level-1);
						StartCoroutine (playHideAnimation());
						// The 1.6 s delay lets the staggered hide animation play before the scene
						// changes: each tile fades for 0.5 s, followed by the buttons.
						StartCoroutine (loadLevelAfterDelay ("gameScene"));
					}
				}
				if (hit.name == "next")
				{
					showNextLevels (true);
				}
				if (hit.name == "previous")
				{
					showNextLevels (false);
				}
				if (hit.name == "icon_menu")
				{
					StartCoroutine (playHideAnimation());
					StartCoroutine (loadLevelAfterDelay ("startScene"));
				}
			}
		} 
	} 


	IEnumerator loadLevelAfterDelay (string sceneName)
	{
		yield return new WaitForSeconds(1.6f);
		Application.LoadLevel (sceneName);
	}

	/// <summary>
	/// Spawns the tiles in grid order, one per ANIMATION_DELAY, giving a cascade; tile colours must
	/// be set before it runs.
	/// </summary>
	IEnumerator playStartAnimation()
	{
		foreach (GameObject instance in allLevelSelects)
		{
			yield return new WaitForSeconds(ANIMATION_DELAY);
			instance.transform.GetComponent<LevelSelectScript>().spawn ();
		}
	}

	IEnumerator playHideAnimation()
	{
		foreach (GameObject instance in allLevelSelects)
		{
			yield return new WaitForSeconds(ANIMATION_DELAY);
			instance.GetComponent<LevelSelectScript>().hideAnimation ();
		}
		// The navigation buttons and hide blocks fade only after every tile has started hiding.
		GameObject.Find ("next").GetComponent<LevelSelectScript> ().hideAnimation ();
		GameObject.Find ("previous").GetComponent<LevelSelectScript> ().hideAnimation ();
		GameObject.Find ("hideBlock").GetComponent<LevelSelectScript> ().hideAnimation ();
		GameObject.Find ("hideBlock1").GetComponent<LevelSelectScript> ().hideAnimation ();
	}
}
