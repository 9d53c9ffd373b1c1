using UnityEngine;

/// <summary>
/// The game's four scenes in build order, laid out as the Unity editor would: the objects that the
/// scripts look up, with their components and inspector fields. The screen is 480 by 800 pixels,
/// 6 by 10 world units; what sits in front has the lower z.
/// </summary>
public static class Scenes {

	public static void register() {
		Engine.ClearScenes();
		add("startScene", startScene);
		add("menuScene", menuScene);
		add("gameScene", gameScene);
		add("optionScene", optionScene);
	}

	/// <summary>How many scenes have loaded.</summary>
	public static int loads;

	/// <summary>Each load of a scene prints its name once the scene is built.</summary>
	static void add(string name, System.Action build) {
		Engine.RegisterScene(name, () => {
			build();
			loads++;
			Engine.output.WriteLine("scene " + name);
		});
	}

	static void startScene() {
		text("headline", null, 0, 4, "Block Puzzle");
		string[] modes = { "easy0", "medium1", "hard2", "bonus3" };
		for (int i = 0; i < modes.Length; i++)
			tile(modes[i], null, 0, 2 - i, 4, 0.8f).tag = "menuButton";
		string[] icons = { "badge", "facebook", "google_icon", "icon_options", "heart" };
		for (int i = 0; i < icons.Length; i++)
			button(icons[i], null, i - 2, -3, 0.8f, 0.8f);

		GameObject google = dialog("GoogleDialog", "positiveButton", "negativeButton");
		Transform box = google.GetComponent<DialogScript>().dialogBox;
		button("icon_trophy", box, -1.5f, 0, 0.8f, 0.8f);
		button("icon_achievements", box, -0.5f, 0, 0.8f, 0.8f);
		button("logout", box, 0.5f, 0, 0.8f, 0.8f);
		sprite("icon_quit", box, 1.5f, 0);
		GoogleScript googleScript = google.AddComponent<GoogleScript>();
		googleScript.signInButton = box.Find("positiveButton").gameObject;
		googleScript.signOutButton = box.Find("logout").gameObject;
		googleScript.icon_quit = box.Find("icon_quit").gameObject;
		dialog("UnlockDialog", "okButton", null);
		dialog("FacebookDialog", "facebookYes", "facebookNo");
		// The controller comes last, so that the dialogs have started before it opens one.
		StartControl control = controller().AddComponent<StartControl>();
		control.buttonSound = new AudioClip("button");
	}

	static void menuScene() {
		// The buttons come before the controller, so that their Start has hidden them before
		// MenuControl's Start shows them.
		text("PuzzlePoints", null, 0, 4.2f, "");
		text("ModeText", null, 0, 3.2f, "");
		text("PageText", null, 0, -3.2f, "");
		button("icon_menu", null, -2.2f, 4.2f, 0.8f, 0.8f);
		tile("previous", null, -2, -3.2f, 0.9f, 0.9f);
		tile("next", null, 2, -3.2f, 0.9f, 0.9f);
		tile("hideBlock", null, -2, -4.3f, 0, 0);
		tile("hideBlock1", null, 2, -4.3f, 0, 0);
		MenuControl control = controller().AddComponent<MenuControl>();
		control.buttonSound = new AudioClip("button");
		control.levelSelect = Engine.Prefab(() => {
			GameObject levelSelect = tile("levelSelect", null, 0, 0, 0.9f, 0.9f);
			sprite("icon_lock", levelSelect.transform.Find("block"), 0, 0);
			return levelSelect;
		});
	}

	static void gameScene() {
		GameObject control = controller();
		LevelBuilder builder = control.AddComponent<LevelBuilder>();
		GameControlScript game = control.AddComponent<GameControlScript>();
		game.selectSound = new AudioClip("select");
		game.solvedSound = new AudioClip("solved");
		game.spawnSound = new AudioClip("spawn");
		game.foundPlaceSound = new AudioClip("foundPlace");
		builder.fragment = Engine.Prefab(() => fragment("fragment", 0.45f));
		builder.field = Engine.Prefab(() => {
			GameObject field = fragment("field", 0);
			field.tag = "field";
			field.GetComponent<FragmentScript>().color = new Color32(225, 225, 225, 255);
			GameObject center = button("center", field.transform, 0, 0, 0.1f, 0.1f);
			center.tag = "fieldCenter";
			center.AddComponent<FieldAnchorScript>();
			return field;
		});
		sprite("barBackground", null, 0, 4.5f).transform.localPosition = new Vector3(0, 4.5f, 1);
		sprite("volume_on", null, -1.3f, 4.5f);
		button("volume", null, -1.3f, 4.5f, 0.8f, 0.8f);
		text("LevelDisplay", null, 0, 4.5f, "");
		button("menu", null, -2.3f, 4.5f, 0.8f, 0.8f);
		button("restart", null, 1.3f, 4.5f, 0.8f, 0.8f);
		button("skip", null, 2.3f, 4.5f, 0.8f, 0.8f);
		// Borders lie behind everything, round the screen and over the top bar.
		border(0, 6.5f, 20, 5);
		border(0, -7.5f, 20, 5);
		border(-5.5f, 0, 5, 20);
		border(5.5f, 0, 5, 20);
	}

	static void optionScene() {
		OptionsControl control = controller().AddComponent<OptionsControl>();
		control.buttonSound = new AudioClip("button");
		text("headline", null, 0, 4, "Options");
		string[] buttons = { "sound0", "info1", "feedback2", "back3" };
		for (int i = 0; i < buttons.Length; i++)
			tile(buttons[i], null, 0, 2 - i, 4, 0.8f).tag = "menuButton";
		sprite("volume_on", null, 2.5f, 2);
		sprite("volume", null, 2.5f, 2);
		dialog("CreditsDialog", "okButton", null);
	}

	/// <summary>The Main Camera and the object that carries the scene's script and its sounds.</summary>
	static GameObject controller() {
		GameObject camera = make("Main Camera", null, 0, 0);
		camera.tag = "MainCamera";
		camera.transform.localPosition = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		GameObject control = make("Controller", null, 0, 0);
		control.AddComponent<AudioSource>();
		return control;
	}

	static GameObject make(string name, Transform parent, float x, float y) {
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	static GameObject sprite(string name, Transform parent, float x, float y) {
		GameObject g = make(name, parent, x, y);
		g.AddComponent<SpriteRenderer>();
		return g;
	}

	static GameObject button(string name, Transform parent, float x, float y, float width, float height) {
		GameObject g = sprite(name, parent, x, y);
		g.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		return g;
	}

	static GameObject border(float x, float y, float width, float height) {
		GameObject g = make("border", null, x, y);
		g.transform.localPosition = new Vector3(x, y, 10);
		g.tag = "border";
		g.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		return g;
	}

	/// <summary>A TextMesh, drawn by its MeshRenderer and lifted above the sprites.</summary>
	static GameObject text(string name, Transform parent, float x, float y, string value) {
		GameObject g = make(name, parent, x, y);
		g.AddComponent<MeshRenderer>();
		g.AddComponent<TextMesh>().text = value;
		SortingLayerExposer exposer = g.AddComponent<SortingLayerExposer>();
		exposer.SortingLayerName = "Text";
		exposer.SortingOrder = 1;
		return g;
	}

	/// <summary>
	/// A button with LevelSelectScript: a coloured block with its text, and a white blinker; with no
	/// collider where the width is 0.
	/// </summary>
	static GameObject tile(string name, Transform parent, float x, float y, float width, float height) {
		GameObject g = make(name, parent, x, y);
		if (width > 0)
			g.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		LevelSelectScript script = g.AddComponent<LevelSelectScript>();
		script.block = sprite("block", g.transform, 0, 0).GetComponent<SpriteRenderer>();
		script.text = text("Text", script.block.transform, 0, 0, name).GetComponent<TextMesh>();
		script.blinker = sprite("blinker", g.transform, 0, 0).GetComponent<SpriteRenderer>();
		return g;
	}

	/// <summary>
	/// A piece with FragmentScript and its blinker: a shape's fragment is its block and has a collider,
	/// a field fragment (size 0) has a child block.
	/// </summary>
	static GameObject fragment(string name, float size) {
		GameObject g = size > 0 ? button(name, null, 0, 0, size, size) : make(name, null, 0, 0);
		FragmentScript script = g.AddComponent<FragmentScript>();
		script.block = (size > 0 ? g : sprite("block", g.transform, 0, 0)).GetComponent<SpriteRenderer>();
		script.blinker = sprite("blinker", g.transform, 0, 0).GetComponent<SpriteRenderer>();
		return g;
	}

	/// <summary>
	/// A dialog in front of the screen: in its dialogBox a background block, the message and the
	/// buttons, each button with a child Text. A dialog with one button gets a hidden second one,
	/// as DialogScript needs two.
	/// </summary>
	static GameObject dialog(string name, string positive, string negative) {
		GameObject g = make(name, null, 0, 0);
		g.transform.localPosition = new Vector3(0, 0, -5);
		DialogScript script = g.AddComponent<DialogScript>();
		script.dialogBox = make("dialogBox", g.transform, 0, 0).transform;
		script.block = sprite("block", script.dialogBox, 0, 0).GetComponent<SpriteRenderer>();
		script.messageText = text("message", script.dialogBox, 0, 1, "").GetComponent<TextMesh>();
		script.blinker = sprite("blinker", g.transform, 0, 0).GetComponent<SpriteRenderer>();
		script.positiveButton = button(positive, script.dialogBox, negative == null ? 0 : -1, -2, 1.6f, 0.8f);
		text("Text", script.positiveButton.transform, 0, 0, "");
		if (negative == null) {
			script.negativeButton = sprite("hiddenButton", g.transform, 0, -2);
			script.negativeButton.renderer.enabled = false;
			text("Text", script.negativeButton.transform, 0, 0, "").GetComponent<MeshRenderer>().enabled = false;
		} else {
			script.negativeButton = button(negative, script.dialogBox, 1, -2, 1.6f, 0.8f);
			text("Text", script.negativeButton.transform, 0, 0, "");
		}
		return g;
	}
}
