using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as example/ does: its scenes on the Unity stand-in, with PlayerPrefs in a file of
/// the test's own, nobody signed in to Play Games unless a test says so, and the printed lines kept.
/// </summary>
public abstract class GameTest : IDisposable {

	protected readonly StringWriter output = new StringWriter();
	readonly string prefsFile = Path.GetTempFileName();

	/// <summary>The shuffles are seeded, so that each run of the tests plays the same.</summary>
	static GameTest() {
		Environment.SetEnvironmentVariable("UNITY_RANDOM_SEED", "1");
	}

	protected GameTest() {
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefsFile);
		Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", null);
		Engine.output = output;
		Engine.platform = RuntimePlatform.LinuxPlayer;
		Scenes.register();
	}

	public void Dispose() {
		File.Delete(prefsFile);
	}

	/// <summary>Starts the game as the player does, with the given PlayerPrefs stored before.</summary>
	protected void start(params (string key, int value)[] prefs) {
		foreach ((string key, int value) in prefs)
			PlayerPrefs.SetInt(key, value);
		Player.start("startScene");
	}

	/// <summary>Runs the player's commands and returns what they printed.</summary>
	protected string play(params string[] commands) {
		return printedBy(() => {
			foreach (string command in commands)
				Player.run(command);
		});
	}

	/// <summary>Taps the object with a finger on an Android phone, and returns what that printed.</summary>
	protected string touch(GameObject target) {
		Engine.platform = RuntimePlatform.Android;
		Vector2 at = target.transform.position;
		return printedBy(() => {
			Engine.Touch(at, TouchPhase.Began);
			Engine.RunFrame();
			Engine.Touch(at, TouchPhase.Ended);
			Engine.RunFrame();
			Player.run("wait 2");
		});
	}

	protected string printedBy(Action action) {
		int from = output.GetStringBuilder().Length;
		action();
		return output.ToString().Substring(from);
	}

	protected static string drag(Vector3 from, Vector3 to) {
		return string.Format(CultureInfo.InvariantCulture, "drag {0} {1} {2} {3}", from.x, from.y, to.x, to.y);
	}

	protected static int pref(string key) {
		return PlayerPrefs.GetInt(key, -99);
	}

	protected static string scene => Engine.loadedSceneName;

	protected static GameObject find(string name) {
		return GameObject.Find(name);
	}

	protected static bool shown(string name) {
		return find(name).renderer.enabled;
	}

	protected static T script<T>() where T : Component {
		return (T)UnityEngine.Object.FindObjectsOfType(typeof(T)).Single();
	}
}
