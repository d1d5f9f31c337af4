// The two scenes the scripts load by name, built in code from the real classes with every field that
// a script uses filled. Prefabs sit under an inactive "Prefabs" object, so they are not found, run or
// simulated until instantiated. Art is a blank placeholder: plain objects with a renderer or image.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {

	public static void Register () {
		Engine.RegisterScene ("TitleScreen", TitleScreen);
		Engine.RegisterScene ("MainScene", MainScene);
	}

	static GameObject Obj (string name, GameObject parent, float x = 0f, float z = 0f, string tag = "Untagged") {
		var o = new GameObject (name);
		o.tag = tag;
		o.transform.SetParent (parent?.transform);
		o.transform.localPosition = new Vector3 (x, 0f, z);
		return o;
	}

	/// <summary>A UI object; x and y in pixels from its parent (the canvas sits at the screen's centre).</summary>
	static GameObject Ui (string name, GameObject parent, float x, float y) {
		var o = new GameObject (name, typeof (RectTransform));
		o.transform.SetParent (parent?.transform);
		o.transform.localPosition = new Vector3 (x, y, 0f);
		return o;
	}

	static Text Label (string name, GameObject parent, float x, float y, string text = "") {
		Text label = Ui (name, parent, x, y).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	static Image Picture (string name, GameObject parent, float x, float y) => Ui (name, parent, x, y).AddComponent<Image> ();

	static GameObject Hidden (GameObject o) {
		o.SetActive (false);
		return o;
	}

	static SphereCollider Sphere (GameObject o, float radius, bool trigger = false) {
		var sphere = o.AddComponent<SphereCollider> ();
		sphere.radius = radius;
		sphere.isTrigger = trigger;
		return sphere;
	}

	/// <summary>Blank placeholder art: a renderer with no mesh.</summary>
	static GameObject Art (GameObject o) {
		o.AddComponent<MeshRenderer> ();
		return o;
	}

	static Rigidbody Body (GameObject o, float mass = 1f, float drag = 0f) {
		Art (o);
		var body = o.AddComponent<Rigidbody> ();
		body.mass = mass;
		body.drag = drag;
		body.useGravity = false;
		return body;
	}

	static AudioSource Sound (string name, GameObject parent, float fadeLength = 0f) {
		var source = Obj (name, parent).AddComponent<AudioSource> ();
		if (fadeLength > 0f)
			source.gameObject.AddComponent<SoundFader> ().fadeLength = fadeLength;
		return source;
	}

	static GameObject Effect (string name, GameObject parent) {
		var o = Obj (name, parent);
		o.AddComponent<DestroyByTime> ().lifetime = 1f;
		return o;
	}

	static void TitleScreen () {
		var prefabs = Hidden (Obj ("Prefabs", null));
		var quad = Art (Obj ("BlackQuad", null));
		var fader = quad.AddComponent<ScreenFaderTitle> ();
		AudioSource music = Sound ("TitleMusic", null, 1f), choose = Sound ("MenuChoose", null), validate = Sound ("MenuValidate", null);

		var canvas = Ui ("Canvas", null, 400f, 300f);
		canvas.AddComponent<Canvas> ();
		var menu = Ui ("Menu", canvas, 0f, 0f);
		var starter = menu.AddComponent<GameStarter> ();
		string[] entries = { "Start", "Instructions", "Options", "Credits" };
		for (int i = 0; i < 4; i++) {
			Label (entries [i] + "Label", menu, 0f, 60f - 40f * i, entries [i]);
			starter.selectors [i] = Picture ("Selector" + i, menu, -100f, 60f - 40f * i).gameObject;
			starter.selectors [i].SetActive (i == 0);
		}
		var record = Label ("RecordLabel", canvas, 0f, -250f, "Personal record: ").gameObject;
		record.AddComponent<HiScoreGetter> ();

		// Instructions: five pages; the first four have a 3D demo under Instr3D.
		var instructions = Hidden (Ui ("Instructions", canvas, 0f, 0f));
		var browser = instructions.AddComponent<InstructionsBrowser> ();
		browser.pages = new GameObject[5];
		for (int i = 0; i < 5; i++)
			browser.pages [i] = Label ("Page" + (i + 1), instructions, 0f, 200f, "Page " + (i + 1) + " of 5").gameObject;
		browser.bckButton = Picture ("BackButton", instructions, -300f, -200f).gameObject;
		browser.fwdButton = Picture ("ForwardButton", instructions, 300f, -200f).gameObject;
		browser.returnButton = Picture ("ReturnButton", instructions, 300f, -200f).gameObject;
		browser.titleScreen = menu;
		browser.hiScore = record;
		browser.menuChoose = choose;
		browser.menuValidate = validate;
		var demos = Hidden (Obj ("Instr3D", null));
		browser.instrParent = demos;
		browser.instr3D = new GameObject[4];
		for (int i = 0; i < 4; i++)
			browser.instr3D [i] = Obj ("Demo" + (i + 1), demos, 100f * i, 0f);

		// Page 1: the beam pulls a survivor in to the ship, and its cargo icon shows.
		var ship = Obj ("DemoShip", browser.instr3D [0]);
		Body (ship);
		Sphere (ship, 1f, true);
		ship.AddComponent<InstructionsReset> ();
		var pilot = ship.AddComponent<InstrPlayerCtrl> ();
		pilot.tractorBeamTime = 1f;
		for (int i = 0; i < 3; i++) {
			pilot.personArray [i] = Picture ("DemoPerson" + (i + 1), instructions, -40f + 40f * i, -150f).gameObject;
			pilot.podArray [i] = Picture ("DemoPod" + (i + 1), instructions, -40f + 40f * i, -150f).gameObject;
		}
		var beam = Art (Obj ("DemoBeam", browser.instr3D [0]));
		Sphere (beam, 1.5f, true);
		var tractor = beam.AddComponent<InstrTractorCtrl> ();
		tractor.forwardsSpeed = 0.3f;
		tractor.acceleration = 0.005f;
		tractor.forceMultiplier = -2f;
		tractor.counterForceMultiplier = 0.1f;
		tractor.player = ship;
		tractor.collectFX = Effect ("CollectFX", prefabs);
		pilot.tractorBeam = beam;
		var survivor = Obj ("DemoSurvivor", browser.instr3D [0], 0f, 8f, "CollectPerson");
		Body (survivor);
		Sphere (survivor, 0.5f, true);
		survivor.AddComponent<InstructionsReset> ();
		browser.tutSurvivor = survivor;

		// Page 2: a gravity well pulls a ship.
		var well = Obj ("DemoWell", browser.instr3D [1], -3f, 0f);
		Body (well);
		Sphere (well, 1f);
		well.AddComponent<InstructionsReset> ();
		var attractor = well.AddComponent<InstrAttractor> ();
		attractor.suckMultiplier = 40f;
		attractor.maxDistance = 10f;
		var pulled = Obj ("DemoShip2", browser.instr3D [1], 3f, 0f, "Player");
		Body (pulled);
		Sphere (pulled, 1f);
		pulled.AddComponent<InstructionsReset> ();
		for (int i = 1; i < 4; i++)
			browser.instr3D [i].SetActive (false);

		// Options: music, tutorials, record screen, back.
		var options = Hidden (Ui ("Options", canvas, 0f, 0f));
		var optionsBrowser = options.AddComponent<OptionsBrowser> ();
		string[] rows = { "Music", "Tutorials", "Record", "Back" };
		for (int i = 0; i < 4; i++)
			Label (rows [i] + "Option", options, 0f, 60f - 40f * i, rows [i]);
		optionsBrowser.selector = Picture ("OptionsSelector", options, -100f, 60f).gameObject;
		optionsBrowser.selectorMusic = Picture ("MusicToggle", options, 100f, 60f).gameObject;
		optionsBrowser.selectorTut = Picture ("TutorialsToggle", options, 100f, 20f).gameObject;
		optionsBrowser.selectorMove = new Vector3 (0f, 40f, 0f);
		optionsBrowser.togglerMove = new Vector3 (40f, 0f, 0f);
		optionsBrowser.music = music;
		optionsBrowser.titleScreen = menu;
		optionsBrowser.menuChoose = choose;
		optionsBrowser.menuValidate = validate;

		// The record screen: keep or clear the saved record.
		var recordScreen = Hidden (Ui ("RecordScreen", canvas, 0f, 0f));
		optionsBrowser.recordScreen = recordScreen;
		var recordBrowser = recordScreen.AddComponent<RecordBrowser> ();
		Label ("KeepLabel", recordScreen, 0f, 20f, "Keep the record");
		Label ("ClearLabel", recordScreen, 0f, -20f, "Clear the record");
		recordBrowser.selector = Picture ("RecordSelector", recordScreen, -100f, 20f).gameObject;
		recordBrowser.selectorMove = new Vector3 (0f, 40f, 0f);
		recordBrowser.optns = options;
		recordBrowser.scoreBoard = record;
		recordBrowser.menuChoose = choose;
		recordBrowser.menuValidate = validate;

		var credits = Hidden (Ui ("Credits", canvas, 0f, 0f));
		Label ("CreditsText", credits, 0f, 0f, "Credits");
		var creditsBrowser = credits.AddComponent<CreditsBrowser> ();
		creditsBrowser.title = menu;
		creditsBrowser.hiScore = record;
		creditsBrowser.menuValidate = validate;

		starter.instructions = instructions;
		starter.instr3D = demos;
		starter.blackScreen = quad;
		starter.hiScore = record;
		starter.credits = credits;
		starter.options = options;
		starter.music = music.GetComponent<SoundFader> ();
		starter.menuChoose = choose;
		starter.menuValidate = validate;
		fader.fadeSpeed = 0.02f;
		fader.guiCanvas = canvas;
		fader.titleScreen = menu;
		fader.hiScore = record;
		fader.music = music;
	}
}
