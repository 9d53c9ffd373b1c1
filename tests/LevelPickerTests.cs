/*
 * Drives the level picker through the start screen with taps and one Android touch. Each tile's
 * state is read as the block's colour, converted to Color32 text and compared with three
 * constants, together with whether its lock icon and number are shown. The page text shows which
 * of the sixteen pages is open.
 */
using UnityEngine;
using Xunit;

/// <summary>The level picker's jobs, played through example/.</summary>
public class LevelPickerTests : GameTest {

	/// <summary>
	/// These are Color32.ToString forms for tiles that are solved, unlocked but unsolved, and
	/// locked.
	/// </summary>
	static readonly string solved = "82,193,58,255", unsolved = "255,82,95,255", locked = "200,200,200,255";

	static string colour(string tile) {
		// The cast to Color32 turns the float colour into byte components, so the text matches the
		// constants.
		return ((Color32)find(tile).GetComponent<LevelSelectScript>().block.material.color).ToString();
	}

	static bool lockShown(string tile) {
		return find(tile).transform.Find("block").Find("icon_lock").renderer.enabled;
	}

	[Fact]
	public void thePickerShowsThePointsAndThePageOfTheNewestLevelWithItsTilesState() {
		// With 30 hard levels unlocked, level 30 is the newest. Pages of 25 tiles (400 / 16) put
		// it on page 2, which holds levels 26 to 50.
		start(("mode", 2), ("unlockedHardLevels", 30), ("puzzleScore", 77));
		play("tap hard2");
		Assert.Equal("Puzzle Points: 77", find("PuzzlePoints").GetComponent<TextMesh>().text);
		Assert.Equal("2/16", find("PageText").GetComponent<TextMesh>().text);
		Assert.Equal(solved, colour("level29"));
		Assert.Equal(unsolved, colour("level30"));
		Assert.Equal(locked, colour("level31"));
		Assert.False(lockShown("level30"));
		Assert.True(lockShown("level31"));
		// A locked tile hides its number, while an unlocked one shows it.
		Assert.False(find("level31").transform.Find("block").Find("Text").renderer.enabled);
		Assert.Equal("30", find("level30").transform.Find("block").Find("Text").GetComponent<TextMesh>().text);
		Assert.Equal(unsolved, colour("next"));
	}

	[Fact]
	public void nextAndPreviousWrapRoundTheSixteenPages() {
		start();
		play("tap easy0");
		Assert.Equal("1/16", find("PageText").GetComponent<TextMesh>().text);
		// Previous from page 1 wraps to page 16, which holds levels 376 to 400, so level1 no
		// longer exists.
		play("tap previous");
		Assert.Equal("16/16", find("PageText").GetComponent<TextMesh>().text);
		Assert.NotNull(find("level400"));
		Assert.Null(find("level1"));
		play("tap next");
		Assert.Equal("1/16", find("PageText").GetComponent<TextMesh>().text);
		Assert.NotNull(find("level1"));
		play("tap next");
		Assert.Equal("2/16", find("PageText").GetComponent<TextMesh>().text);
		// On a fresh start only level 1 is unlocked, so level26 on page 2 shows its lock.
		Assert.True(lockShown("level26"));
	}

	[Fact]
	public void anUnlockedTileStartsItsLevelALockedOneNothingAndTheMenuIconGoesBack() {
		start(("unlockedEasyLevels", 3));
		// Tile 4 is locked with 3 levels unlocked, so the picker stays open. Tile 3 stores level
		// 2, its zero-based index.
		play("tap easy0", "tap level4");
		Assert.Equal("menuScene", scene);
		play("tap level3");
		Assert.Equal(2, pref("level"));
		Assert.Equal("gameScene", scene);

		// The second start keeps the same prefs file and begins again from the start screen.
		start();
		play("tap easy0", "tap icon_menu");
		Assert.Equal("startScene", scene);
	}

	[Fact]
	public void aTouchOnNextOnAnAndroidPhoneTurnsOnePage() {
		start();
		play("tap easy0");
		// The touch is also reported as the mouse, yet the page must turn only once, from 1 to 2.
		touch(find("next"));
		Assert.Equal("2/16", find("PageText").GetComponent<TextMesh>().text);
	}
}
