// The start: a console program that does the host's part for the game's scripts. It builds the two
// scenes in code (Scenes.cs), loads the title screen, plays frames on typed commands and prints what
// changed on screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	static readonly string[] keys = { "up", "down", "left", "right", "space", "return", "enter", "r" };

	public static void Main (string[] args) {
		int at = Array.IndexOf (args, "--seed");
		UnityEngine.Random.InitState (at >= 0 && at + 1 < args.Length ? int.Parse (args [at + 1]) : Environment.TickCount);
		Run (Console.In, Console.Out);
	}

	/// <summary>Loads the title screen and plays it on the commands, one a line; saves PlayerPrefs at the end.</summary>
	public static void Run (TextReader input, TextWriter output) {
		Scenes.Register ();
		Engine.LoadScene ("TitleScreen");
		Frames (1);
		var screen = new Screen ();
		screen.Print (output);
		string line;
		while ((line = input.ReadLine ()) != null && Command (line, output))
			screen.Print (output);
		PlayerPrefs.Save ();
	}

	/// <summary>KEY[+KEY...] [SECONDS], wait SECONDS, look or quit; false on quit.</summary>
	public static bool Command (string line, TextWriter output) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		int frames = words.Length > 1 && float.TryParse (words [1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)
			? Math.Max (1, (int)Math.Round (seconds / Time.fixedDeltaTime)) : 1;
		string[] held = words [0].Split ('+');
		if (words [0] == "quit") {
			return false;
		} else if (words [0] == "look") {
			Look (output);
		} else if (words [0] == "wait") {
			Frames (frames);
		} else if (held.All (keys.Contains)) {
			Array.ForEach (held, Input.Press);
			Frames (frames);
			Array.ForEach (held, Input.Release);
		} else {
			output.WriteLine ("commands: KEY [SECONDS] (keys " + string.Join (", ", keys) + ", joined by +), wait SECONDS, look, quit");
		}
		return true;
	}

	/// <summary>Runs frames; a scene that loads on the last one runs a frame more, so that it shows as started.</summary>
	public static void Frames (int count) {
		for (int i = 0; i < count; i++) {
			int loads = Engine.loads;
			Engine.Step ();
			if (i == count - 1 && Engine.loads != loads)
				count++;
		}
	}

	/// <summary>The active objects with a Rigidbody, nearest the player first.</summary>
	static void Look (TextWriter output) {
		GameObject player = GameObject.FindWithTag ("Player");
		Vector3 from = player != null ? player.transform.position : Vector3.zero;
		foreach (Rigidbody body in Engine.allObjects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Rigidbody> ())
			.Where (b => b != null).OrderBy (b => Vector3.Distance (b.transform.position, from)).ToList ())
			output.WriteLine ($"{body.gameObject.name} {body.tag} {body.transform.position} speed {body.velocity.magnitude:F1}");
	}
}

/// <summary>
/// What changed on screen since the last print: objects shown or hidden, spawned or taken (the topmost
/// that changed), texts and colours of what shows, UI objects moved, sounds started or stopped, a scene loaded.
/// </summary>
public class Screen {
	class State {
		public bool shown, visual, playing;
		public string text, colour, place;
		public int plays;
	}

	static readonly Dictionary<string, string> colourNames = new [] { ("white", Color.white), ("black", Color.black),
		("red", Color.red), ("green", Color.green), ("cyan", Color.cyan) }.ToDictionary (c => c.Item2.ToString (), c => c.Item1);

	Dictionary<GameObject, State> last = new Dictionary<GameObject, State> ();
	int loads;

	public void Print (TextWriter output) {
		if (Engine.loads != loads) {
			loads = Engine.loads;
			last.Clear ();
			output.WriteLine ("scene: " + Engine.scene);
		}
		var now = new Dictionary<GameObject, State> ();
		var visual = new HashSet<GameObject> ();
		foreach (GameObject o in Engine.allObjects)
			if (o.GetComponent<Renderer> () != null || o.GetComponent<Graphic> () != null || o.GetComponent<Canvas> () != null)
				for (Transform t = o.transform; t != null; t = t.parent)
					visual.Add (t.gameObject);
		foreach (GameObject o in Engine.allObjects) {
			GameObject parent = o.transform.parent?.gameObject;
			State s = now [o] = Read (o, parent == null || now [parent].shown);
			s.visual = visual.Contains (o);
			State before = last.GetValueOrDefault (o) ?? new State ();
			if (s.shown != before.shown && s.visual && (parent == null || now [parent].shown == last.GetValueOrDefault (parent)?.shown))
				output.WriteLine ((s.shown ? "+" : "-") + o.name);
			if (s.text != null && s.text != (before.text ?? ""))
				output.WriteLine (o.name + ": " + s.text);
			if (s.colour != null && before.colour != null && s.colour != before.colour)
				output.WriteLine (o.name + " colour: " + s.colour);
			if (s.place != null && before.place != null && s.place != before.place && (parent == null || now [parent].place == last [parent].place))
				output.WriteLine (o.name + " moved to " + s.place);
			if (s.plays > before.plays)
				output.WriteLine ("sound: " + o.name);
			else if (before.playing && !s.playing)
				output.WriteLine ("sound stopped: " + o.name);
		}
		foreach (KeyValuePair<GameObject, State> gone in last) {
			GameObject parent = gone.Key.transform.parent?.gameObject;
			if (!now.ContainsKey (gone.Key) && gone.Value.shown && gone.Value.visual && (parent is null || now.ContainsKey (parent)))
				output.WriteLine ("-" + gone.Key.name);
		}
		last = now;
	}

	static State Read (GameObject o, bool parentShown) {
		Graphic graphic = o.GetComponent<Graphic> ();
		Camera camera = o.GetComponent<Camera> ();
		AudioSource audio = o.GetComponent<AudioSource> ();
		var s = new State {
			shown = parentShown && o.activeSelf && (o.GetComponent<Renderer> ()?.enabled ?? true)
				&& (graphic?.enabled ?? true) && (o.GetComponent<Canvas> ()?.enabled ?? true),
			plays = audio?.plays ?? 0,
			playing = audio?.isPlaying ?? false
		};
		if (s.shown) {
			s.text = o.GetComponent<Text> ()?.text;
			Color? colour = graphic?.color ?? camera?.backgroundColor;
			if (colour.HasValue)
				s.colour = colourNames.GetValueOrDefault (colour.Value.ToString ()) ?? colour.Value.ToString ();
			if (o.transform is RectTransform)
				s.place = string.Format (CultureInfo.InvariantCulture, "({0:F0}, {1:F0})", o.transform.position.x, o.transform.position.y);
		}
		return s;
	}
}
