/*
 * Keeps a field fragment sprite hidden until spawn shows it and fades its alpha up to 1 over 0.3
 * seconds. blinkOut fades it down to 0 over 0.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class FieldFragmentScript : MonoBehaviour {
	public SpriteRenderer fieldFragment;

	void Start() {
		fieldFragment.renderer.enabled = false;
	}

	void Update() {
		
	}

	public void spawn() {
		fieldFragment.renderer.enabled = true;
		blinkIn();
	}

	public void blinkIn() {
		StartCoroutine(FadeTo(1.0f, 0.3f)); // 0.3s blink in/out
	}
	
	public void blinkOut() {
		StartCoroutine(FadeTo(0.0f, 0.5f));
	}
	
	/// <summary>
	/// The loop stops once t reaches 1 and never writes aValue itself, so the alpha stays at the
	/// last value computed with t below 1.
	/// </summary>
	IEnumerator FadeTo(float aValue, float aTime)
	{
		float alpha = fieldFragment.transform.renderer.material.color.a;
		for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
		{
			Color newColor = new Color(1, 1, 1, Mathf.Lerp(alpha, aValue, t));
			fieldFragment.transform.renderer.material.color = newColor;
			yield return null;
		}
	}
}
