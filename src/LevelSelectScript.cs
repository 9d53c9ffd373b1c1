/*
 * Animates one tile or button: spawn shows the coloured block and fades a white blinker out, and
 * hideAnimation enlarges the blinker and fades it back in, hiding the block beneath after 0.5 s.
 */
using UnityEngine;
using System.Collections;

public class LevelSelectScript : MonoBehaviour {

	public SpriteRenderer blinker;
	public SpriteRenderer block;
	public TextMesh text;
	public Color32 color;

	void Start () {
		block.transform.renderer.material.color = color;
		// The block stays hidden until spawn runs.
		block.renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void spawn()
	{
		blinker.renderer.enabled = true;
		block.renderer.enabled = true;
		block.material.color = color;
		blinkOut ();
	}

	public void blinkIn()
	{
		StartCoroutine (FadeTo (0.5f,0.3f,blinker));
	}

	public void blinkOut()
	{


		blinker.transform.renderer.material.color = Color.white;
		StartCoroutine (FadeTo (0.0f,0.5f,blinker));
	}

	public void hideAnimation()
	{
		// The enlargement compounds: each call scales by another 10%.
		blinker.transform.localScale = blinker.transform.localScale *1.1f;
		StartCoroutine (FadeTo (1.0f,0.5f,blinker));
		StartCoroutine (hideFieldAfterDelay ());
	}

	IEnumerator hideFieldAfterDelay()
	{
		yield return new WaitForSeconds(0.5f);
		block.renderer.enabled = false;
	}

	IEnumerator FadeTo(float aValue, float aTime, SpriteRenderer o) 
	{
		float alpha = blinker.renderer.material.color.a;
		// t grows by deltaTime/aTime, so the fade takes about aTime seconds; the line after the
		// loop snaps to the exact target, which the loop stops short of.
		for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime) 
		{
			Color newColor = new Color(1, 1, 1, Mathf.Lerp(alpha, aValue, t));
			o.transform.renderer.material.color = newColor;
			yield return null;
		}
		o.transform.renderer.material.color = new Color(1, 1, 1, aValue);
	}
}
