/*
 * Shows and hides a yes/no dialog made of the children of dialogBox. Start sets the button labels
 * and hides every child. spawn copies message into messageText and turns child renderers and
 * colliders back on, and hideAnimation turns them off again. isShown records which of the two ran
 * last. Both paths also fade the blinker sprite's alpha through the FadeTo coroutine.
 */
using UnityEngine;
using System.Collections;

public class DialogScript : MonoBehaviour
{
	public TextMesh messageText;
	public SpriteRenderer block;
	public SpriteRenderer blinker;
	public GameObject positiveButton;
	public GameObject negativeButton;
	TextMesh positiveButtonText;
	TextMesh negativeButtonText;
	public Color32 color;

	public Transform dialogBox;

	public bool isShown;
	public string message;

	void Start()
	{
		isShown = false;
		// Alpha 255 is outside Color's 0 to 1 range, but storing into Color32 clamps each channel
		// and scales it, giving an opaque light grey of 234,234,234,255.
		color = new Color(234.0f/255.0f,234.0f/255.0f,234.0f/255.0f,255);
		block.color = color;
		positiveButtonText = positiveButton.transform.Find("Text").GetComponent<TextMesh>();
		negativeButtonText = negativeButton.transform.Find("Text").GetComponent<TextMesh>();
		positiveButtonText.text = "Yes";
		negativeButtonText.text = "No";
		disableRenderers();
	}

	void disableRenderers()
	{
		foreach (Transform child in dialogBox){
			child.gameObject.renderer.enabled = false;
			print(child.name);
			// The collider is turned off together with the renderer so hidden children also stop
			// taking part in 2D physics.
			if(child.GetComponent<Collider2D>() != null){
				child.GetComponent<Collider2D>().enabled = false;
			}
		}
	}


	void enableRenderers()
	{
		bool showButton = true;
		foreach (Transform child in dialogBox){
			// The flag is reset for each child, so a child with any other name is shown.
			showButton = true;
			if(child.name == "icon_quit" || child.name == "logout"){ //hide renderer for logout action when user is not logged in
				// A missing loggedIn key reads as 1, which keeps these children visible.
				if(PlayerPrefs.GetInt("loggedIn",1) == 0){
					showButton = false;
				}
				else{
					showButton = true;
				}
			}
			// positiveButton uses the opposite rule to quit and logout: it is visible only when
			// loggedIn is 0.
			if(child.name == "positiveButton"){
				if(PlayerPrefs.GetInt("loggedIn",1) == 0){
					showButton = true;
				}
				else{
					showButton = false;
				}
			}
			// Children that fail their check are not switched off here, so they keep the hidden
			// state left by Start or hideAnimation.
			if(showButton){
				if(child.GetComponent<Renderer>() != null){
					child.renderer.enabled = true;
				}
				if(child.GetComponent<Collider2D>() != null){
					child.GetComponent<Collider2D>().enabled = true;
				}
			}
		}
	}

	void Update()
	{
	}

	public void spawn()
	{
		messageText.text = message;
		isShown = true;
		enableRenderers();
		blinkOut();
	}

	public void blinkIn()
	{
		StartCoroutine(FadeTo(0.5f, 0.3f, blinker)); // 0.3s blink in/out
	}

	public void blinkOut()
	{
		StartCoroutine(FadeTo(0.0f, 0.5f, blinker));
	}

	public void hideAnimation()
	{
		isShown = false;
		// The scale grows 10% on every call and builds up, for example 1 to 1.1 to 1.21.
		blinker.transform.localScale = blinker.transform.localScale * 1.1f;
		StartCoroutine(FadeTo(1.0f, 0.5f, blinker));
		disableRenderers();
	}


	IEnumerator hideFieldAfterDelay()
	{
		yield return new WaitForSeconds(0.5f);
		block.renderer.enabled = false;
		
	}

	IEnumerator FadeTo(float aValue, float aTime, SpriteRenderer o)
	{
		float alpha = o.transform.renderer.material.color.a;
		// t advances by deltaTime/aTime, so the loop takes about aTime seconds. At 60 fps with
		// aTime 0.5 that is about 30 frames.
		for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
		{
			Color newColor = new Color(1.0f, 1.0f, 1.0f, Mathf.Lerp(alpha, aValue, t));
			o.transform.renderer.material.color = newColor;
			yield return null;
		}
		// Writing aValue after the loop puts the exact target alpha in place, since the last frame
		// inside the loop has t below 1.
		o.transform.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, aValue);
	}
}
