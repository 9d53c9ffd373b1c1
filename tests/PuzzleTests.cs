/*
 * Plays gameScene by dragging shapes. The helpers read the grid from the single LevelBuilder and
 * pair its cells with the fieldCenter objects by index. Fragments are tagged shape plus their
 * label. solve keeps dragging every shape whose place is free until Scenes.loads shows that
 * another scene was loaded. The tests cover how levels are built, snapping and rejected drops,
 * scoring and unlocking, the buttons, and the random field of stored level -1.
 */
using System;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>The puzzle's jobs, played through example/ by dragging shapes as a player does.</summary>
public class PuzzleTests : GameTest {

	/// <summary>
	/// Taps the mode button and then the level tile, and requires the game scene to have loaded.
	/// </summary>
	void startLevel(string mode, int tile, params (string key, int value)[] prefs) {
		start(prefs);
		play("tap " + mode, "tap level" + tile);
		Assert.Equal("gameScene", scene);
	}

	/// <summary>
	/// script&lt;T&gt; requires exactly one LevelBuilder in the scene.
	/// </summary>
	static int[,] level => script<LevelBuilder>().level;

	static int[] labels => level.Cast<int>().Distinct().ToArray();

	static GameObject[] shape(int label) {
		return GameObject.FindGameObjectsWithTag("shape" + label);
	}

	/// <summary>The field centres under the cells of the level that the shape's fragments were built on.</summary>
	static Vector3[] targets(int label) {
		GameObject[] anchors = GameObject.FindGameObjectsWithTag("fieldCenter");
		int[] cells = level.Cast<int>().ToArray();
		// This relies on the anchors arriving in the order of the level's cells flattened row by
		// row, so cell i's centre is anchors[i]. The k-th fragment of a shape is paired with the
		// k-th of these places.
		return Enumerable.Range(0, cells.Length).Where(i => cells[i] == label).Select(i => anchors[i].transform.position).ToArray();
	}

	static Vector3 target(int label) {
		return targets(label)[0];
	}

	static bool placed(int label) {
		Vector3 p = shape(label)[0].transform.position, t = target(label);
		// Exact equality works here because a placed shape is expected to sit exactly on its
		// centre.
		return p.x == t.x && p.y == t.y && p.z == t.z;
	}

	/// <summary>Whether a fragment of a shape not yet placed lies in the shape's place, which rejects the drop.</summary>
	static bool blocked(int label) {
		// A place counts as blocked when a fragment of another unplaced shape lies within 0.226 of
		// it on both x and y.
		return targets(label).Any(t => labels.Where(o => o != label && !placed(o)).SelectMany(shape)
			.Any(f => Math.Abs(f.transform.position.x - t.x) <= 0.226f && Math.Abs(f.transform.position.y - t.y) <= 0.226f));
	}

	/// <summary>Drags the shape by a fragment that nothing covers onto that fragment's place.</summary>
	string place(int label) {
		GameObject[] fragments = shape(label);
		// Physics2D.OverlapPoint returns the lowest-z collider at a point, so this picks a
		// fragment lying on top, and the drag starts on this shape rather than on one over it.
		int k = Array.FindIndex(fragments, f => Physics2D.OverlapPoint(f.transform.position) == f.collider2D);
		// Fragment k is dragged to its own place, targets[k], so the whole shape lines up.
		return play(drag(fragments[k].transform.position, targets(label)[k]));
	}

	/// <summary>Drags each shape whose place is free onto it, until the level loads again.</summary>
	string solve() {
		// A change in Scenes.loads means the level was finished and a scene was loaded again.
		int loads = Scenes.loads;
		string printed = "";
		// Up to five passes are made, because a shape blocked in one pass can be freed once others
		// are placed. The loop stops as soon as a load happens.
		for (int pass = 0; pass < 5 && Scenes.loads == loads; pass++)
			foreach (int label in labels)
				if (Scenes.loads == loads && !placed(label) && !blocked(label))
					printed += place(label);
		// The test fails if five passes did not finish the level.
		Assert.NotEqual(loads, Scenes.loads);
		return printed;
	}

	[Fact]
	public void theLevelIsBuiltAsShapesOverTheFieldShuffledApartAndSpawned() {
		startLevel("medium1", 5, ("unlockedMediumLevels", 5));
		// Tile 5 maps to index 4 of the level list.
		Assert.Equal(new LevelList().getLevelList()[4], level);
		Assert.Equal("5", find("LevelDisplay").GetComponent<TextMesh>().text);
		Assert.Equal("82,193,58,255", ((Color32)find("barBackground").renderer.material.color).ToString());
		Assert.Equal(level.Length, GameObject.FindGameObjectsWithTag("field").Length);
		Assert.Equal("255,198,62,255", ((Color32)shape(1)[0].renderer.material.color).ToString());
		GameObject[] borders = GameObject.FindGameObjectsWithTag("border");
		foreach (int label in labels) {
			GameObject[] fragments = shape(label);
			Assert.Equal(level.Cast<int>().Count(c => c == label), fragments.Length);
			Vector3[] places = targets(label);
			// Each fragment must be moved from its place by the same shift as fragment 0, within
			// 1e-4, so the shuffle moves shapes whole.
			Vector3 shift = fragments[0].transform.position - places[0];
			for (int k = 0; k < fragments.Length; k++) {
				Vector3 moved = fragments[k].transform.position - places[k];
				Assert.True(Math.Abs(moved.x - shift.x) < 1e-4 && Math.Abs(moved.y - shift.y) < 1e-4);
			}
			foreach (GameObject fragment in fragments) {
				Assert.True(fragment.renderer.enabled);
				Assert.DoesNotContain(borders, b => b.GetComponent<Collider2D>().OverlapPoint(fragment.transform.position));
				// The shuffle keeps other shapes' fragments out of a fragment's collider grown 1.9 times.
				foreach (int other in labels.Where(o => o != label))
					Assert.DoesNotContain(shape(other), o => Math.Abs(o.transform.position.x - fragment.transform.position.x) < 0.4275f && Math.Abs(o.transform.position.y - fragment.transform.position.y) < 0.4275f);
			}
		}
	}

	[Fact]
	public void aShapeSnapsOntoFreeFieldCentresAndStaysWhereItIsDroppedOffTheFieldOrOverAnotherShape() {
		startLevel("easy0", 1);
		// The seeded shuffle can leave other shapes over the places of shapes 1 and 2, so the
		// level is restarted until both are free.
		while (blocked(1) || blocked(2))
			play("tap restart");
		GameObject[] first = shape(1), second = shape(2);
		Vector3 gap = first[1].transform.position - first[0].transform.position;
		// A drop off the field at (2, -4) leaves the shape there, with the fragments keeping their
		// spacing.
		play(drag(first[0].transform.position, new Vector3(2, -4, 0)));
		Assert.Equal(2, first[0].transform.position.x, 3);
		Assert.Equal(-4, first[0].transform.position.y, 3);
		Assert.Equal(gap.x, (first[1].transform.position - first[0].transform.position).x, 3);
		Assert.Equal(gap.y, (first[1].transform.position - first[0].transform.position).y, 3);
		Assert.False(placed(1));

		Assert.Contains("sound foundPlace", place(1));
		Assert.True(placed(1));
		Assert.True(first.All(f => f.transform.position.z == 0));
		// Dropping shape 2 on shape 1's place is rejected, so shape 2 stays unplaced.
		play(drag(second[0].transform.position, target(1)));
		Assert.False(placed(2));
		place(2);
		Assert.True(placed(2));
	}

	[Fact]
	public void solvingTheNewestLevelAddsAPointReportsItUnlocksTheNextLevelAndLoadsIt() {
		Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", "solver");
		// With nothing unlocked, hard tile 1 is the newest level. Solving it raises the score from
		// 10 to 11, unlocks 2, and loads index 1, shown as 2.
		startLevel("hard2", 1, ("puzzleScore", 10));
		string printed = solve();
		Assert.Contains("sound solved", printed);
		Assert.Equal(11, pref("puzzleScore"));
		Assert.Equal(2, pref("unlockedHardLevels"));
		Assert.Equal(1, pref("level"));
		Assert.Equal("gameScene", scene);
		Assert.Equal("2", find("LevelDisplay").GetComponent<TextMesh>().text);
		Assert.Equal(new LevelList().getLevelList()[1], level);
		// With the account set, the leaderboard print shows the reported score 11 under that name.
		Assert.Contains("solver 11", printedBy(() => PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID")));
	}

	[Fact]
	public void onlyTheNewestLevelUnlocksAndAt399UnlockedASolveGoesBackToThePicker() {
		// Tile 2 is not the newest of 5, so there is no point and no unlock. The stored level
		// becomes 2, the index of tile 3.
		startLevel("easy0", 2, ("unlockedEasyLevels", 5), ("puzzleScore", 10));
		solve();
		Assert.Equal(10, pref("puzzleScore"));
		Assert.Equal(5, pref("unlockedEasyLevels"));
		Assert.Equal(2, pref("level"));

		// Tile 399 is the newest with 399 unlocked, yet solving it returns to the picker and the
		// count stays 399.
		startLevel("bonus3", 399, ("unlockedBonusLevels", 399), ("puzzleScore", 300));
		solve();
		Assert.Equal("menuScene", scene);
		Assert.Equal(399, pref("unlockedBonusLevels"));
	}

	[Fact]
	public void skipAndRestartLoadTheLevelAgainMenuGoesBackAndVolumeTurnsTheSoundOff() {
		startLevel("easy0", 1);
		Assert.Contains("scene gameScene", play("tap restart"));
		Assert.Contains("scene gameScene", play("tap skip"));
		// Skip on tile 1 leaves the stored level at 0.
		Assert.Equal(0, pref("level"));

		play("tap volume");
		Assert.Equal(0, pref("soundEnabled"));
		Assert.True(shown("volume"));
		Assert.False(shown("volume_on"));
		// With sound off, neither placing a shape nor restarting prints a sound line.
		Assert.DoesNotContain("sound", place(1) + play("tap restart"));
		play("tap volume");
		Assert.Equal(1, pref("soundEnabled"));
		Assert.True(shown("volume_on"));
		Assert.Contains("sound select", place(1));

		play("tap menu");
		Assert.Equal("startScene", scene);
	}

	[Fact]
	public void storedLevelMinusOneWipesThePrefsAndPlaysARandomField() {
		// These prefs are stored before Player.Main starts the game scene directly, not through
		// start. Level -1 clears them, so puzzleScore reads as -99, and a random 5 by 3 field is
		// built whose shapes have 4 to 7 cells.
		PlayerPrefs.SetInt("level", -1);
		PlayerPrefs.SetInt("puzzleScore", 40);
		Console.SetIn(new System.IO.StringReader(""));
		Player.Main(new[] { "gameScene" });
		Assert.Equal(-99, pref("puzzleScore"));
		Assert.Equal(5, level.GetLength(0));
		Assert.Equal(3, level.GetLength(1));
		Assert.All(labels, label => Assert.InRange(shape(label).Length, 4, 7));
		solve();
		// Solving the random field gives one point to the wiped score.
		Assert.Equal(1, pref("puzzleScore"));
	}

	[Fact]
	public void aTouchOnAShapeOnAnAndroidPhoneSelectsItOnce() {
		startLevel("easy0", 1);
		// The same on-top fragment choice as in place, so the touch lands on shape 1.
		GameObject fragment = Array.Find(shape(1), f => Physics2D.OverlapPoint(f.transform.position) == f.collider2D);
		// Exactly one sound select line must be printed, although the touch is also reported as
		// the mouse.
		Assert.Single(touch(fragment).Split('\n'), "sound select");
	}
}
