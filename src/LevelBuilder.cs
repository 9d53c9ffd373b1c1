/*
 * Builds the visible grid from an int[,] level. When the saved level is -1, it clears PlayerPrefs
 * and generates a random 5×3 field; otherwise it takes that entry from LevelList. Each cell gets a
 * fragment colored and tagged "shape" plus the cell value, with a field block at the same spot
 * drawn behind it.
 */
using UnityEngine;

public class LevelBuilder : MonoBehaviour {

	public GameObject fragment;
	public GameObject field;
	private Color32[] colors;	
	public int[,] level;

	// Use this for initialization
	void Start () {
		createColorArray ();
		
		buildLevel ();
	}

	public void buildLevel(){
		GameObject shape;
		GameObject fieldblock;
		
		LevelGenerator generator = new LevelGenerator ();
		//hoehe, weite, minSize, maxSizederShapes
		int min = 4;
		int max = 7;
		int height = 5;
		int width = 3;
		int levelnumber = PlayerPrefs.GetInt ("level", 1);
		if(levelnumber==-1){
			PlayerPrefs.DeleteAll();
			// A 5x3 field with shapes sized 4 to 7.
			level = generator.createField (height,width,min,max);
		}else{
			level = new LevelList().getLevelList()[levelnumber];
		}
		
		//startposition
		float positionX = -0.7f;
		float positionY = 3;
		switch (min) {
		case 3 : positionX = -0.5f;break;
		case 4 : positionX = -0.7f;break;
		case 5 : positionX = -0.9f;break;
		case 6 : positionX = - 1.2f;break;
		case 7 : positionX = -1.4f;break;
		}
		
		float blockWidth = 0.5f;
		
		float maxX = (level.GetLength (1) - 1) * blockWidth;
		// Centers the columns. With 3 columns, maxX = (3-1) × 0.5 = 1, so x runs -0.5, 0, 0.5;
		// rows go down from y = 3 in 0.5 steps.
		positionX = -maxX / 2;
		
		for (int i = 0; i < level.GetLength (0); i++) {
			for (int j = 0; j < level.GetLength (1); j++){
				int colorOfItem = level[i,j];
				// The color is written to the prefab's FragmentScript just before cloning and
				// reset to light grey afterwards.
				FragmentScript fragmentScript = fragment.GetComponent<FragmentScript>();
				// Cell values index colors, so they must lie in 0 to 15.
				fragmentScript.color = colors[colorOfItem];
				shape = (GameObject)Instantiate(fragment,new Vector2(j*blockWidth +positionX,-i*blockWidth + positionY),Quaternion.identity);
				// The tag must match the groups GameControlScript looks up as "shape" plus a
				// number.
				shape.tag = "shape"+colorOfItem;
				fieldblock = (GameObject)Instantiate(field,new Vector2(j*blockWidth + positionX,-i*blockWidth + positionY),Quaternion.identity);
				fragmentScript.color = new Color32(225, 225, 225, 255);
				// Sorting order -1000 draws the field block behind the fragments.
				fieldblock.transform.Find("block").GetComponent<SpriteRenderer>().sortingOrder = -1000;
			}
		}
	}
		
	private void createColorArray(){
		// 16 entries, indexed by cell value.
		colors = new Color32[16];
		//white
		colors[0] = Color.white;
		//yellow
		colors[1] = new Color(255f/255f, 198f/255f, 62f/255f);
		//orange
		colors[2] = new Color(237f/255f, 149f/255f, 74f/255f);
		//red
		colors[3] = new Color(245f/255f, 91f/255f, 81f/255f);
		//green
		colors[4] = new Color(89f/255f, 203f/255f, 134f/255f);
		colors[5] = new Color(152f/255f, 220f/255f, 83f/255f);
		//blue
		colors[6] = new Color(92f/255f, 190f/255f, 228f/255f);
		//yellow
		colors[7] = new Color(255f/255f, 162f/255f, 0f/255f);
		//purple
		colors[8] = new Color(155f/255f, 83f/255f, 156f/255f);
		
		colors[9] = Color.grey;
		colors[10] = Color.blue;
		colors[11] = Color.red;
		colors[12] = Color.red;
		colors[13] = Color.red;
		colors[14] = Color.red;
		colors[15] = Color.red;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
