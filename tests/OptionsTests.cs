/*
 * Drives the options screen, which is reached from the start screen by icon_options. It checks
 * button colours, the sound toggle and its stored pref, the credits dialog that blocks other taps,
 * and the feedback and back buttons. The last test checks that an Android touch acts once.
 */
using UnityEngine;
using Xunit;

/// <summary>The options screen's jobs, played through example/.</summary>
public class OptionsTests : GameTest {

	/// <summary>
	/// Fails the test at once if the options scene did not load.
	/// </summary>
	void startOptions(params (string key, int value)[] prefs) {
		start(prefs);
		play("tap icon_options");
		Assert.Equal("optionScene", scene);
	}

	[Fact]
	public void theButtonsTakeTheirColoursAndTheIconShowsTheStoredSound() {
		// With sound stored as off, the plain volume icon is shown and volume_on is hidden.
		startOptions(("soundEnabled", 0));
		Color32 feedback = find("feedback2").GetComponent<LevelSelectScript>().block.material.color;
		Assert.Equal("255,82,95,255", feedback.ToString());
		Assert.True(find("back3").transform.Find("block").renderer.enabled);
		Assert.True(shown("volume"));
		Assert.False(shown("volume_on"));
	}

	[Fact]
	public void soundTurnsOffAndOnAndTheStartScreenFollowsIt() {
		startOptions();
		Assert.True(shown("volume_on"));
		play("tap sound0");
		Assert.Equal(0, pref("soundEnabled"));
		Assert.True(shown("volume"));
		Assert.False(shown("volume_on"));
		play("tap back3");
		// With sound off, tapping bonus3 and then okButton on the start screen prints no line with
		// sound in it.
		Assert.DoesNotContain("sound", play("tap bonus3", "tap okButton"));

		play("tap icon_options", "tap sound0");
		Assert.Equal(1, pref("soundEnabled"));
		Assert.True(shown("volume_on"));
		// Once sound is switched back on, leaving the screen prints the sound button line.
		Assert.Contains("sound button", play("tap back3"));
	}

	[Fact]
	public void infoOpensTheCreditsAndOnlyOkAnswersWhileTheyAreOpen() {
		startOptions();
		play("tap info1");
		DialogScript credits = find("CreditsDialog").GetComponent<DialogScript>();
		Assert.True(credits.isShown);
		Assert.Equal("created by \npuzzlestudio.example", credits.messageText.text);
		// While the credits are open, back3 and sound0 do nothing. The scene stays, and
		// soundEnabled is never stored, so pref gives its -99 default.
		play("tap back3", "tap sound0");
		Assert.Equal("optionScene", scene);
		Assert.True(credits.isShown);
		Assert.Equal(-99, pref("soundEnabled"));
		play("tap okButton");
		Assert.False(credits.isShown);
	}

	[Fact]
	public void feedbackOpensTheMailAddressAndBackLoadsTheStartScreen() {
		startOptions();
		Assert.Contains("open mailto:feedback@puzzlestudio.example?subject=Email&body=from Unity", play("tap feedback2"));
		// Tapping feedback also leaves mode stored as 2.
		Assert.Equal(2, pref("mode"));
		play("tap back3");
		Assert.Equal("startScene", scene);
	}

	[Fact]
	public void aTouchOnSoundOnAnAndroidPhoneTurnsTheSoundOffWithOneClick() {
		startOptions();
		// Assert.Single here requires exactly one printed line equal to sound button, so the touch
		// and its mouse echo count as one click.
		Assert.Single(touch(find("sound0")).Split('\n'), "sound button");
		Assert.Equal(0, pref("soundEnabled"));
	}
}
