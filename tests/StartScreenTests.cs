/*
 * Drives the start screen. It covers the mode buttons, which store mode and load the picker, the
 * bonus unlock at 250 points, the FacebookDialog reward and its fourth-start prompt, and the
 * GoogleDialog sign-in state kept in loggedIn. It also covers the store links, the options icon
 * and a single-click Android touch.
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>The start screen's jobs, played through example/.</summary>
public class StartScreenTests : GameTest {

	[Fact]
	public void menuButtonsTakeTheirColoursAndAModeButtonLoadsTheLevelPicker() {
		start();
		Color32 medium = find("medium1").GetComponent<LevelSelectScript>().block.material.color;
		Assert.Equal("82,193,58,255", medium.ToString());
		Assert.True(find("medium1").transform.Find("block").renderer.enabled);
		play("tap medium1");
		// The digit in each button name matches the stored mode: easy0, medium1, hard2, bonus3.
		Assert.Equal(1, pref("mode"));
		Assert.Equal("menuScene", scene);
	}

	[Fact]
	public void bonusOpensTheUnlockDialogUnder250PointsAndLoadsItsLevelsFrom250() {
		// At 249 points bonus opens a dialog that shows the count. While it is open, easy0 does
		// nothing, and okButton closes it.
		start(("puzzleScore", 249));
		play("tap bonus3");
		DialogScript unlock = find("UnlockDialog").GetComponent<DialogScript>();
		Assert.True(unlock.isShown);
		Assert.Contains("(you have 249)", unlock.messageText.text);
		play("tap easy0");
		Assert.Equal("startScene", scene);
		play("tap okButton");
		Assert.False(unlock.isShown);

		// The score is changed without restarting, and the next tap of bonus3 reads it and loads
		// the picker.
		PlayerPrefs.SetInt("puzzleScore", 250);
		play("tap bonus3");
		Assert.Equal(3, pref("mode"));
		Assert.Equal("menuScene", scene);
	}

	[Fact]
	public void likingTheFacebookPageGives200PointsOnce() {
		start(("puzzleScore", 5));
		play("tap facebook");
		Assert.True(find("FacebookDialog").GetComponent<DialogScript>().isShown);
		// Yes opens the page, adds 200 points (5 becomes 205), stores hasLiked and closes the
		// dialog. Later taps open the page directly with no dialog and no more points.
		string printed = play("tap facebookYes");
		Assert.Contains("open https://www.facebook.com/example.page", printed);
		Assert.Equal(205, pref("puzzleScore"));
		Assert.Equal(1, pref("hasLiked"));
		Assert.False(find("FacebookDialog").GetComponent<DialogScript>().isShown);
		Assert.Contains("open https://www.facebook.com/example.page", play("tap facebook"));
		Assert.False(find("FacebookDialog").GetComponent<DialogScript>().isShown);
		Assert.Equal(205, pref("puzzleScore"));
	}

	[Fact]
	public void facebookNoClosesTheDialogThatTheFourthStartOpens() {
		// Every start in this loop raises appStarts by one, and the dialog opens on the fourth
		// start only.
		for (int run = 1; run <= 4; run++) {
			start();
			Assert.Equal(run, pref("appStarts"));
			Assert.Equal(run == 4, find("FacebookDialog").GetComponent<DialogScript>().isShown);
		}
		play("tap facebookNo");
		Assert.False(find("FacebookDialog").GetComponent<DialogScript>().isShown);
		// The No answer stores no hasLiked, so the default of 0 comes back.
		Assert.Equal(0, PlayerPrefs.GetInt("hasLiked", 0));
	}

	[Fact]
	public void theGoogleDialogSignsInShowsTheBoardsAndSignsOut() {
		// With the account set before start, sign-in succeeds at start and stores loggedIn as 1.
		System.Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", "player1");
		start();
		Assert.Equal(1, pref("loggedIn"));
		play("tap google_icon");
		// While signed in, the dialog shows logout and icon_quit and hides positiveButton. After
		// logout these swap.
		Assert.True(shown("logout") && shown("icon_quit"));
		Assert.False(shown("positiveButton"));
		Assert.Contains("leaderboard YOUR_LEADERBOARD_ID", play("tap icon_trophy"));
		Assert.Contains("achievements: none unlocked", play("tap icon_achievements"));

		play("tap logout");
		Assert.Equal(0, pref("loggedIn"));
		Assert.False(shown("logout") || shown("icon_quit"));
		Assert.True(shown("positiveButton"));
		play("tap positiveButton");
		Assert.Equal(1, pref("loggedIn"));
		Assert.True(shown("logout"));
		Assert.False(shown("positiveButton"));
		play("tap negativeButton");
		Assert.False(find("GoogleDialog").GetComponent<DialogScript>().isShown);
	}

	[Fact]
	public void aFailedSignInIsStoredAndTheNextStartDoesNotTryAgain() {
		// The first start has no account, so sign-in fails and stores 0. The second start does not
		// try again, even with an account set, and the dialog offers to sign in.
		start();
		Assert.Equal(0, pref("loggedIn"));
		System.Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", "player1");
		start();
		Assert.Equal(0, pref("loggedIn"));
		play("tap google_icon");
		Assert.True(shown("positiveButton"));
		Assert.False(shown("logout"));
	}

	[Fact]
	public void optionsLoadTheOptionSceneAndTheBadgeOpensTheStore() {
		start();
		// Both badge and heart open the same store page.
		Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.blockgame", play("tap badge"));
		Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.blockgame", play("tap heart"));
		play("tap icon_options");
		Assert.Equal("optionScene", scene);
	}

	[Fact]
	public void aTouchOnAnAndroidPhoneOpensTheGoogleDialogWithOneClick() {
		start();
		// Exactly one sound button line is printed for the touch, and the GoogleDialog is open
		// afterwards.
		Assert.Single(touch(find("google_icon")).Split('\n'), "sound button");
		Assert.True(find("GoogleDialog").GetComponent<DialogScript>().isShown);
	}
}
