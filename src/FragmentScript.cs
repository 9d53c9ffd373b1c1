/*
 * Runs one block with a blinker overlay. Start tints the block with color and hides both sprites,
 * and spawn shows them and fades the blinker to clear. winAnimation enlarges the blinker, fades it
 * to opaque and hides the block after a delay.
 */
using UnityEngine;
using System.Collections;

public class FragmentScript : MonoBehaviour {
	public Color32 color;
	float alpha;
	public SpriteRenderer blinker;
	public SpriteRenderer block;

	void Start() {
		block.renderer.material.color = color;
		block.renderer.enabled = false;
		blinker.renderer.enabled = false;
	}

	void Update() {
		
	}
	
	public void spawn() {
		blinker.renderer.enabled = true;
		block.renderer.enabled = true;
		blinkOut();
	}

	public void blinkIn() {
		// Fades the blinker to half opacity over 0.1 seconds.
		StartCoroutine(FadeTo(0.5f, 0.1f, blinker));
	}
	
	public void blinkOut() {
		StartCoroutine(FadeTo(0.0f, 0.5f, blinker));
	}

	public void winAnimation()
	{
		// The scale grows 10% on each win and builds up across calls.
		blinker.transform.localScale = blinker.transform.localScale * 1.1f;
		StartCoroutine(FadeTo(1.0f, 0.5f, blinker));
		StartCoroutine(hideFieldAfterDelay());
	}

	IEnumerator hideFieldAfterDelay()
	{
		// The 0.5 second wait matches the blinker fade, so the block disappears as the blinker
		// becomes fully opaque.
		yield return new WaitForSeconds(0.5f);
		block.renderer.enabled = false;
		
	}

	IEnumerator FadeTo(float aValue, float aTime, SpriteRenderer o)
	{
		float alpha = o.transform.renderer.material.color.a;
		// Each frame adds deltaTime/aTime to t, so the fade lasts about aTime seconds before the
		// final alpha is written.
		for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
		{
			Color newColor = new Color(1, 1, 1, Mathf.Lerp(alpha, aValue, t));
			o.transform.renderer.material.color = newColor;
			yield return null;
		}
		o.transform.renderer.material.color = new Color(1, 1, 1, aValue);
	}
}
