using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The game's start: plays Unity's part on the stand-in, loading the scenes and passing on the
/// player's commands, one a line from standard input.
/// </summary>
public static class Player {

	static readonly CultureInfo invariant = CultureInfo.InvariantCulture;

	/// <summary>Starts in the scene that the one argument names, as the editor plays the scene that is open.</summary>
	public static void Main(string[] args) {
		start(args.Length > 0 ? args[0] : "startScene");
		string line;
		while ((line = Console.ReadLine()) != null)
			run(line);
	}

	/// <summary>Registers the scenes, loads the given one and lets its animations finish.</summary>
	public static void start(string sceneName) {
		Scenes.register();
		Engine.LoadScene(sceneName);
		settle();
	}

	/// <summary>Runs one command, then lets the animations and delayed scene loads finish.</summary>
	public static void run(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		if (words[0] == "tap" && words.Length == 2) {
			GameObject target = GameObject.Find(words[1]);
			if (target == null) {
				Engine.output.WriteLine("no object " + words[1]);
				return;
			}
			Vector2 at = target.transform.position;
			press(at, true);
			press(at, false);
		} else if (words[0] == "drag" && words.Length == 5) {
			float[] p = Array.ConvertAll(words[1..], w => float.Parse(w, invariant));
			press(new Vector2(p[0], p[1]), true);
			for (int i = 1; i <= 10; i++)
				press(new Vector2(p[0] + (p[2] - p[0]) * i / 10, p[1] + (p[3] - p[1]) * i / 10), true);
			press(new Vector2(p[2], p[3]), false);
		} else if (words[0] == "wait" && words.Length == 2) {
			Engine.RunSeconds(float.Parse(words[1], invariant));
		} else if (words[0] == "show" && words.Length == 1) {
			show();
		} else {
			Engine.output.WriteLine("unknown command: " + line);
			return;
		}
		settle();
	}

	/// <summary>Lets 2 seconds pass, and 2 more after each scene that loads meanwhile.</summary>
	static void settle() {
		int loads;
		do {
			loads = Scenes.loads;
			Engine.RunSeconds(2);
		} while (loads != Scenes.loads);
	}

	static void press(Vector2 worldPoint, bool down) {
		Engine.MoveMouseToWorld(worldPoint, down);
		Engine.RunFrame();
	}

	/// <summary>
	/// Prints the scene, each object with an enabled renderer (path, tag, x, y, text, colour), and
	/// the PlayerPrefs.
	/// </summary>
	static void show() {
		Engine.output.WriteLine("scene " + Engine.loadedSceneName);
		foreach (GameObject g in UnityEngine.Object.FindObjectsOfType(typeof(GameObject))) {
			Renderer renderer = g.renderer;
			if (renderer == null || !renderer.enabled)
				continue;
			StringBuilder line = new StringBuilder(g.name);
			for (Transform t = g.transform.parent; t != null; t = t.parent)
				line.Insert(0, t.name + "/");
			Vector3 p = g.transform.position;
			line.Append(string.Format(invariant, " {0} {1:0.00} {2:0.00}", g.tag, p.x, p.y));
			TextMesh text = g.GetComponent<TextMesh>();
			if (text != null)
				line.Append(" \"" + (text.text ?? "").Replace("\n", "\\n") + "\"");
			Color color = renderer is SpriteRenderer sprite ? sprite.color * renderer.material.color : renderer.material.color;
			line.Append(" " + (Color32)color);
			Engine.output.WriteLine(line);
		}
		if (File.Exists(PlayerPrefs.file))
			foreach (string pref in File.ReadAllLines(PlayerPrefs.file))
				Engine.output.WriteLine(pref);
	}
}
