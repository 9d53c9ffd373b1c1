/*
 * Runs one puzzle level. Start reads the saved level, mode and sound setting from PlayerPrefs,
 * tints the bar by mode and gathers field cells, anchors, borders and every object whose tag
 * contains "shape". It then moves each shape group to a random spot and plays a staggered spawn
 * animation. A press on a shape selects every object with the same tag, lifts it in z and records
 * pointer offsets, so moveTouchedObject can drag the group each frame. On release, placeShape
 * keeps the drop only if every fragment covers an anchor, then snaps the pieces. When all anchors
 * are covered, progress and score are saved and the scene reloads.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using System.Collections.Generic;


public class GameControlScript : MonoBehaviour {


	/// <summary>
	/// Stays grey unless the saved mode matches one of the four cases in Start.
	/// </summary>
	private Color32 BAR_COLOR = Color.grey;
	private static Color32 EASY_COLOR = new Color(0.101960786f,0.70980394f,0.63529414f);
	private static Color32 MEDIUM_COLOR = new Color(0.32156864f,0.75686276f,0.22745098f);
	private static Color32 HARD_COLOR = new Color(1f,0.32156864f,0.37254903f);
	private static Color32 BONUS_COLOR = new Color(1f,0.4862745f,0.023529412f); 
	
	/// <summary>
	/// Seconds waited before each piece in hideField and playStartAnimation; with 30 pieces a sweep
	/// lasts at least 30 × 0.01 = 0.3 s.
	/// </summary>
	private float ANIMATION_DELAY = 0.01f;
	/// <summary>
	/// Set by every press that hits a collider; only tags containing "shape" start a drag, and
	/// placeShape clears it.
	/// </summary>
	private Collider2D touchedObject;

	/// <summary>
	/// The group being handled: the current tag group in shuffleShapes, then the selected group for
	/// dragging and dropping.
	/// </summary>
	private GameObject[] objectsToMove;
	private GameObject[] allShapes;
	private GameObject[] fieldAnchors;
	private GameObject[] fieldFragments;
	private GameObject[] borders;

	/// <summary>
	/// Parallel to objectsToMove: each piece's distance from the pointer's world point at press
	/// time, so the group keeps its layout while dragged.
	/// </summary>
	private Vector3[] offsets;
	
	private bool isSoundEnabled;
	public AudioClip selectSound;
	public AudioClip solvedSound;
	public AudioClip spawnSound;
	public AudioClip foundPlaceSound;

	private int currentLevel;
	public int[,] level;

	// Use this for initialization
	void Start () {
		currentLevel = PlayerPrefs.GetInt("level",0);
		isSoundEnabled = PlayerPrefs.GetInt ("soundEnabled",1) == 1;
		level = GetComponent<LevelBuilder> ().level;

		// The "volume_on" and "volume" sprites are always shown opposite each other; toggleSound
		// flips the same pair.
		if(isSoundEnabled){
			GameObject.Find("volume_on").GetComponent<SpriteRenderer>().enabled = true;
			GameObject.Find("volume").GetComponent<SpriteRenderer>().enabled = false;
		}else{
			GameObject.Find("volume_on").GetComponent<SpriteRenderer>().enabled = false;
			GameObject.Find("volume").GetComponent<SpriteRenderer>().enabled = true;
		}

		//set level-display
		int levelNumber = PlayerPrefs.GetInt("level")+1;
		// Shown 1-based: a saved level of 0 displays "1".
		GameObject.Find("LevelDisplay").GetComponent<TextMesh>().text = ""+levelNumber;
		int mode = PlayerPrefs.GetInt("mode");

		//set color bar
		switch(mode){
		case (int)Mode.easy: BAR_COLOR= EASY_COLOR;break;
		case (int)Mode.medium: BAR_COLOR= MEDIUM_COLOR;break;
		case (int)Mode.hard: BAR_COLOR= HARD_COLOR;break;
		case (int)Mode.bonus: BAR_COLOR= BONUS_COLOR;break;
		}
		GameObject.Find("barBackground").renderer.material.color = BAR_COLOR;

		fieldFragments = GameObject.FindGameObjectsWithTag("field");
		fieldAnchors = GameObject.FindGameObjectsWithTag ("fieldCenter");
		borders = GameObject.FindGameObjectsWithTag ("border");	
		// Matches tags by substring, so any tag containing "shape" joins allShapes, not only
		// shape1 to shape17.
		allShapes = FindObjectsOfType (typeof(GameObject)).Cast<GameObject> ().Where (g => g.tag.Contains ("shape")).ToArray ();
		// Must run after allShapes and borders are filled, since its overlap tests read them.
		shuffleShapes ();
		StartCoroutine ("playStartAnimation");
	}

	/// <summary>
	/// For tags shape1 to shape17, tries up to 100 random offsets per group. An offset is rejected
	/// when the group's enlarged colliders contain another shape's position, or a border's collider
	/// contains one of the group's positions. After 100 failures, i is set to 0 so the loop
	/// restarts at shape1, adding fresh offsets to positions already moved. This happens at most 5
	/// times; after that a failing group stays where it is and the remaining groups continue.
	/// </summary>
	private void shuffleShapes(){
		float x = 0;
		float y = 0;
		bool allowRandomPosition;
		int counter = 0;
		int tries = 0;
		int restarts = 0;

		//goes throug all Objects from shape1 to shape17
		for (int i = 1; i < 18; i++) {
			objectsToMove=GameObject.FindGameObjectsWithTag("shape"+i);
			
			//shuffling
			tries = 0;
			do{
				tries++;
				counter++;
				allowRandomPosition = true;
				y=UnityEngine.Random.Range(-6f,3f);
				x=UnityEngine.Random.Range(-2f,2f);
				for(int j=0;j<objectsToMove.Length;j++){
					// The horizontal shift spans -2..2 and the vertical -6..3; z is set to -i so later
					// shapes sit in front.
					objectsToMove[j].transform.position = new Vector3 (objectsToMove[j].transform.position.x+x, objectsToMove[j].transform.position.y+y, -i);
				}
				
				if( doObjectsTouchOtherObjectsWithIncreasedBounds(objectsToMove,allShapes)){
					allowRandomPosition=false;
				}
				
				//ob randomposition die borders berühren
				if(allowRandomPosition && doObjectsTouchOtherObjects(borders,objectsToMove)){
					allowRandomPosition=false;
				}
				
				// A rejected offset is undone by subtracting the same values, returning
				// the pieces to where they started before the next try.
				if(!allowRandomPosition){
					for(int j=0;j<objectsToMove.Length;j++){
						objectsToMove[j].transform.position = new Vector3(objectsToMove[j].transform.position.x-x,objectsToMove[j].transform.position.y-y, -i);
					}
				}
			}while(!allowRandomPosition && tries <100);

			//something went wrong - start from beginning

			if(!allowRandomPosition && restarts < 5){
				print("abgebrochen");
				i = 0;
				tries = 0;
				restarts++;
			}
			if(restarts == 5){
				print("ganz abgebrochen");
			}

		}
	}

	/// <summary>
	/// First every shape with z below -5 gets 5 added, then the selected group gets 5 subtracted. A
	/// piece lifted from -3 to -8 returns to -3 when another group is picked. Deeper groups from
	/// shuffleShapes (z down to -17) rise by 5 on each selection until they are at or above -5.
	/// </summary>
	private void bringObjectsToMoveToForeground(){

		GameObject g = null;
		float z = 0;
		//alle fragmente auf position 0 setzen, damit alle übereinander ordentlich raustauchen
		for(int i=0;i<allShapes.Length;i++){
			g = allShapes[i];
			z = g.transform.position.z;
			if(z < -5){
				z += 5;
			}
			g.transform.position = new Vector3(g.transform.position.x,g.transform.position.y,z);
		}
		
		
		foreach (GameObject g2 in objectsToMove) {
			z = g2.transform.position.z;
			g2.transform.position = new Vector3(g2.transform.position.x,g2.transform.position.y,z-5);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// While a shape is held it follows the pointer every frame, until an "ended" event clears
		// touchedObject.
		if(touchedObject != null){
			if(touchedObject.tag.Contains("shape")){
				moveTouchedObject();
			}
		}

		//for android mobile
		if(Application.platform == RuntimePlatform.Android && Input.touchCount > 0)
		{
			for (var i = 0; i < Input.touchCount; ++i) {
				if (Input.GetTouch(i).phase == TouchPhase.Began) {
					// Construct a ray from the current touch coordinates
					CheckTouch(Input.GetTouch(i).position,"began");	
				}else if(Input.GetTouch(i).phase == TouchPhase.Ended){
					CheckTouch(Input.GetTouch(i).position,"ended");
				}
			}
		}
		
		//for editor; on Android each touch is reported as the mouse too, and was handled above
		if(Application.platform != RuntimePlatform.Android && Input.GetMouseButtonDown(0)){
			CheckTouch(Input.mousePosition,"began");			
		}
		if(Application.platform != RuntimePlatform.Android && Input.GetMouseButtonUp(0)){
			CheckTouch(Input.mousePosition,"ended");
		}
	}

	/// <summary>
	/// Converts the screen point to the world plane and takes the collider found there. A "began"
	/// on a shape selects its whole tag group. On "ended", a held group is dropped first, then the
	/// button under the pointer is handled. Buttons act only on release.
	/// </summary>
	private void CheckTouch(Vector3 pos,string phase){
		// Construct a ray from the current touch coordinates
		Vector3 worldPoint = Camera.main.ScreenToWorldPoint(pos);
		Vector2 touchPos = new Vector2(worldPoint.x, worldPoint.y);
		Collider2D hit =Physics2D.OverlapPoint(touchPos);
		if(phase=="began"){
			if(hit != null){
				touchedObject = hit;
				if(touchedObject.tag.Contains("shape")){
					if (isSoundEnabled) {
						audio.PlayOneShot (selectSound, 1.0f);
					}
					// Depth of this controller's own position, so the pointer maps onto that
					// plane; moveTouchedObject uses the same depth so the offsets stay consistent.
					Vector3 screenPosition = Camera.main.WorldToScreenPoint(transform.position);
					objectsToMove = GameObject.FindGameObjectsWithTag(touchedObject.tag);
					bringObjectsToMoveToForeground();
					offsets = new Vector3[objectsToMove.Length];
					for(int i=0;i<objectsToMove.Length;i++){
						offsets[i] = objectsToMove[i].transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPosition.z));
					}
					foreach(GameObject shape in objectsToMove){
						shape.GetComponent<FragmentScript>().blinkIn();
					}
				}
			}
		}
		
		if(phase=="ended"){
			// Runs before the button switch, so releasing a dragged shape over a button also
			// triggers that button.
			if(touchedObject != null && touchedObject.tag.Contains("shape")){
				placeShape();
			}
			if(hit != null){
				switch(hit.name){
				// Skip and restart both reload the current scene without changing "level", so the
				// same level is built again.
				case "skip" : Application.LoadLevel(Application.loadedLevel);break;
				case "restart":Application.LoadLevel(Application.loadedLevel);break;
				case "menu": Application.LoadLevel("startScene");break;
				case "volume": toggleSound();break;
				}
			}
		}
	}

	/// <summary>
	/// Flips the flag, stores it under "soundEnabled" as 1 or 0 for the next Start, and swaps the
	/// two icons.
	/// </summary>
	private void toggleSound(){
		print(isSoundEnabled);
		if(isSoundEnabled){
			isSoundEnabled = false;
			PlayerPrefs.SetInt("soundEnabled", 0);
			GameObject.Find("volume_on").GetComponent<SpriteRenderer>().enabled = false;
			GameObject.Find("volume").GetComponent<SpriteRenderer>().enabled = true;
		}else{
			isSoundEnabled = true;
			PlayerPrefs.SetInt("soundEnabled", 1);
			GameObject.Find("volume_on").GetComponent<SpriteRenderer>().enabled = true;
			GameObject.Find("volume").GetComponent<SpriteRenderer>().enabled = false;
		}
	}

	/// <summary>
	/// Cleared first so Update stops dragging. If the group does not fit, the pieces stay where
	/// they were dropped.
	/// </summary>
	private void placeShape(){
		touchedObject = null;

		foreach(GameObject shape in objectsToMove){
			shape.GetComponent<FragmentScript>().blinkOut();
		}

		//VERSION 2: only if there space for ALL fragments
		if (isThereSpaceForEachFragment ()) {
			centerFragmentsOnAnchor ();
			if (isSoundEnabled) {
				audio.PlayOneShot (foundPlaceSound, 1.0f);
			}
			
			// The level is solved only once every anchor lies inside some shape's collider.
			if (isGameOver ()) {
				StartCoroutine ("hideField");
				int unlockedLevels;
				string unlockedLevelsKey = "";
				switch(PlayerPrefs.GetInt("mode")){
				case (int)Mode.easy : unlockedLevelsKey = "unlockedEasyLevels";break;
				case (int)Mode.medium : unlockedLevelsKey = "unlockedMediumLevels";break;
				case (int)Mode.hard : unlockedLevelsKey = "unlockedHardLevels";break;
				case (int)Mode.bonus : unlockedLevelsKey = "unlockedBonusLevels";break;
				}
				currentLevel = PlayerPrefs.GetInt ("level",0);
				// The unlocked count defaults to 1, so with level 0 a first solve matches
				// unlockedLevels - 1 and unlocks level 2's slot.
				unlockedLevels = PlayerPrefs.GetInt (unlockedLevelsKey,1);
				print ("current level " + PlayerPrefs.GetInt ("level") + "maxunlocked:" + unlockedLevels);
				// Once the unlocked count reaches 399, solving returns to menuScene instead of
				// advancing.
				if (unlockedLevels < 399) {
					// Score and unlocks grow only when the highest unlocked level is solved. For
					// example, with 3 unlocked, solving level 2 raises the score and unlocks 4,
					// while solving level 0 only sets "level" to 1.
					if (currentLevel == unlockedLevels -1) {
						int score = PlayerPrefs.GetInt ("puzzleScore", 0);
						score++;
						PlayerPrefs.SetInt ("puzzleScore", score);
						submitScore (score);
						PlayerPrefs.SetInt (unlockedLevelsKey,unlockedLevels+1);
					}
					// Saved before the reload so the rebuilt scene loads the next level entry.
					PlayerPrefs.SetInt ("level",currentLevel+1);
					StartCoroutine (loadNextLevelAfterDelay ());
				} else {
					//last level played
					Application.LoadLevel("menuScene");
				}
			}
		}
	}

	IEnumerator loadNextLevelAfterDelay(){
		// Gives hideField's staggered win animation time to play before the scene reloads.
		yield return new WaitForSeconds (1.5f);
		Application.LoadLevel(Application.loadedLevel);
	}

	private IEnumerator hideField(){
		if(isSoundEnabled){
			audio.PlayOneShot(solvedSound, 1f);
		}
		foreach(GameObject shape in allShapes){
			yield return new WaitForSeconds(ANIMATION_DELAY);
			shape.GetComponent<FragmentScript>().winAnimation();
		}	
	}

	/// <summary>
	/// Spawns all shapes first, then the field cells, each after ANIMATION_DELAY.
	/// </summary>
	private IEnumerator playStartAnimation(){
		if(isSoundEnabled){
			audio.PlayOneShot(spawnSound, 1f);
		}
		foreach(GameObject shape in allShapes){
			yield return new WaitForSeconds(ANIMATION_DELAY);
			shape.GetComponent<FragmentScript>().spawn();
		}
		
		foreach(GameObject shape in fieldFragments){
			yield return new WaitForSeconds(ANIMATION_DELAY);
			shape.GetComponent<FragmentScript>().spawn();
		}
	}

	/// <summary>
	/// Returns true when there are no anchors. Otherwise it stops at the first anchor not covered
	/// by any shape.
	/// </summary>
	private bool isGameOver(){
		for (int i = 0; i < fieldAnchors.Length; i++) {
			bool iPositionIsFilled = false;
			for (int j = 0; j < allShapes.Length; j++) {
				if (allShapes [j].collider2D.OverlapPoint (fieldAnchors [i].transform.position)) {
					iPositionIsFilled = true;
					break;
				}
			}
			if(!iPositionIsFilled){
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Moves each fragment whose collider contains an anchor onto that anchor's position, including
	/// z, which drops the drag lift. If a fragment contains several anchors, the last one in
	/// fieldAnchors wins.
	/// </summary>
	private void centerFragmentsOnAnchor(){
		for(int i=0; i<objectsToMove.Length;i++){
			for(int j=0;j<fieldAnchors.Length;j++){
				if (objectsToMove[i].collider2D.OverlapPoint(fieldAnchors[j].transform.position)){
					objectsToMove[i].transform.position = fieldAnchors[j].transform.position;
				}
			}
		}
	}

	/// <summary>
	/// Fails if any selected fragment's collider contains another shape's position. Otherwise the
	/// number of fragment–anchor containments must equal the number of fragments.
	/// </summary>
	private bool isThereSpaceForEachFragment(){
		int spaceFound = 0;
		if (doObjectsTouchOtherObjects(objectsToMove,allShapes)) {
			return false;
		}
		for(int i=0; i<objectsToMove.Length;i++){
			for(int j=0;j<fieldAnchors.Length;j++){
				if (objectsToMove[i].collider2D.OverlapPoint(fieldAnchors[j].transform.position)){
					 spaceFound += 1;
				}
			}
		}
		return spaceFound == objectsToMove.Length;
	}

	
	//Überprüft ob zwei Mengen von GameObjects sich normal berühren, oder nur Ecken.
	//Wenn nur Ecken, dann soll sich die berührung nicht merken lassen.
	private bool doObjectsTouchOtherObjects(GameObject[] objects1, GameObject[] objects2){
		// Tests whether each collider in objects1 contains the center of an object in objects2,
		// skipping identical objects. The first hit returns true.
		for(int i=0;i<objects1.Length;i++){
			for(int j=0; j < objects2.Length;j++){
				if(!objects2[j].Equals(objects1[i])){
					if(objects1[i].collider2D.OverlapPoint(objects2[j].transform.position)){
						return true;
					}
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Temporarily scales each BoxCollider2D by 1.9 on both axes and then divides it back. For
	/// example, width 0.5 becomes 0.95, then 0.5 again. There is no early return, so every collider
	/// is restored.
	/// </summary>
	private bool doObjectsTouchOtherObjectsWithIncreasedBounds(GameObject[] objects1, GameObject[] objects2){
		float increaseFactor = 1.9f;
		bool objectsTouched = false;
		
		for(int i=0; i< objects1.Length;i++){
			//Collider size to increase
			BoxCollider2D collider = objects1[i].GetComponent<BoxCollider2D>();
			collider.size = new Vector2(collider.size.x*increaseFactor,collider.size.y*increaseFactor);
			for(int j=0; j < objects2.Length;j++){
				if(!objects2[j].Equals(objects1[i])){
					if(objects1[i].collider2D.OverlapPoint(objects2[j].transform.position)){
						objectsTouched = true;
					}
				}
			}
			//Collider size to normal
			collider.size = new Vector2(collider.size.x/increaseFactor,collider.size.y/increaseFactor);
		}
		return objectsTouched;
	}

	private void moveTouchedObject(){
		for(int i=0;i<objectsToMove.Length;i++){
			Vector3 screenPosition = Camera.main.WorldToScreenPoint(transform.position);
			Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPosition.z);
			// offsets come from CheckTouch, so each piece keeps its distance from the pointer.
			Vector3 newPosition = Camera.main.ScreenToWorldPoint(curScreenPoint)+offsets[i];
			objectsToMove[i].transform.position = newPosition;	
		}
	}

	/// <summary>
	/// Reports the score through the Social API; the callback ignores the result.
	/// </summary>
	private void submitScore(int score){
		Social.ReportScore(score, "YOUR_LEADERBOARD_ID", (bool success) => {
			// handle success or failure
		});
	}
}
