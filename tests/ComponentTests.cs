/*
 * Tests single components, either in the game's own scenes started through GameTest or in a
 * one-object scene that attach registers, loads and runs for one frame. Each test then moves the
 * engine on by frames or seconds, or by taps and drags, and checks the object's transform,
 * renderer colour and visibility, and what was printed.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The components that scenes carry, run through the stand-in's life cycle.</summary>
public class ComponentTests : GameTest {

	/// <summary>Loads a scene of one object that the build lays out, as the editor would.</summary>
	static GameObject attach(Action<GameObject> build) {
		// The scene lambda fills made only when LoadScene builds the scene, so it is still null
		// until that call.
		GameObject made = null;
		Engine.RegisterScene("test", () => {
			made = new GameObject("object");
			build(made);
		});
		Engine.LoadScene("test");
		// One frame has already passed when attach returns, so frame counts in the tests come
		// after this one.
		Engine.RunFrames(1);
		return made;
	}

	[Fact]
	public void sortingLayerExposerLiftsTheTextOfTheScenes() {
		start();
		// The headline object from the start scene must carry the Text sorting layer with order 1.
		Renderer headline = find("headline").renderer;
		Assert.Equal("Text", headline.sortingLayerName);
		Assert.Equal(1, headline.sortingOrder);
	}

	[Fact]
	public void aFieldCentreIsTakenWhileAFragmentTouchesItAndFreeAfterItLeaves() {
		start();
		play("tap easy0", "tap level1");
		GameObject fragment = GameObject.FindGameObjectsWithTag("shape1")[0];
		GameObject center = GameObject.FindGameObjectsWithTag("fieldCenter")[0];
		// Dropping a level-one shape fragment on the first field centre marks that centre as
		// taken.
		play(drag(fragment.transform.position, center.transform.position));
		Assert.False(center.GetComponent<FieldAnchorScript>().isAvailable);
		Assert.Equal(Color.black, center.renderer.material.color);
		// Dragging the fragment off to (2, -4) frees the centre again, and its colour is still
		// expected to be black.
		play(drag(fragment.transform.position, new Vector3(2, -4, 0)));
		Assert.True(center.GetComponent<FieldAnchorScript>().isAvailable);
		Assert.Equal(Color.black, center.renderer.material.color);
	}

	[Fact]
	public void rotationTurnsOnceASecondRoundTheVerticalAxisThroughTheOrigin() {
		GameObject spinner = attach(g => {
			g.transform.position = new Vector3(1, 0, 0);
			g.AddComponent<RotationScript>();
		});
		// With the frame attach ran, 15 frames have passed, and the object has gone from (1,0,0)
		// to (0,0,-1), a quarter turn. After 45 more, 60 in all, it is back at (1,0,0).
		Engine.RunFrames(14);
		Assert.Equal(0, spinner.transform.position.x, 3);
		Assert.Equal(-1, spinner.transform.position.z, 3);
		Engine.RunFrames(45);
		Assert.Equal(1, spinner.transform.position.x, 3);
		Assert.Equal(0, spinner.transform.position.z, 3);
	}

	[Fact]
	public void aFieldFragmentStaysHiddenUntilSpawnFadesItInAndBlinkOutFadesItOut() {
		GameObject g = attach(o => {
			SpriteRenderer sprite = o.AddComponent<SpriteRenderer>();
			// The sprite starts fully transparent, and the test hands the same renderer to the
			// script as its fieldFragment.
			sprite.material.color = new Color(1, 1, 1, 0);
			o.AddComponent<FieldFragmentScript>().fieldFragment = sprite;
		});
		// Before spawn the renderer is turned off, even though nothing else has touched it.
		Assert.False(g.renderer.enabled);
		g.GetComponent<FieldFragmentScript>().spawn();
		Assert.True(g.renderer.enabled);
		// After 0.4 s the alpha must be above 0.9. After blinkOut and 0.6 s more it must be below
		// 0.1.
		Engine.RunSeconds(0.4f);
		Assert.True(g.renderer.material.color.a > 0.9f);
		g.GetComponent<FieldFragmentScript>().blinkOut();
		Engine.RunSeconds(0.6f);
		Assert.True(g.renderer.material.color.a < 0.1f);
	}

	[Fact]
	public void objectFaderAttachesAndRunsWithoutEffect() {
		GameObject g = attach(o => {
			o.transform.position = new Vector3(1, 2, 3);
			o.AddComponent<SpriteRenderer>();
			o.AddComponent<ObjectFaderScript>();
		});
		Engine.RunFrames(10);
		// The positions are compared as strings, so the check is on the printed form of the
		// vector.
		Assert.Equal(new Vector3(1, 2, 3).ToString(), g.transform.position.ToString());
		Assert.True(g.renderer.enabled);
		Assert.Equal(Color.white, g.renderer.material.color);
		// The fader must print nothing at all.
		Assert.Equal("", output.ToString());
	}
}
