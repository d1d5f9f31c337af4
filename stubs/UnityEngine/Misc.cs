// Stand-in for the Unity engine, which can't be had here: time, input, saved preferences, level
// loading, logging, and the camera, canvas, light, renderer and audio components. There is no screen
// or sound device: each keeps the state that a host can show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public static class Time {
		public static float time { get; internal set; }
		public static float fixedDeltaTime => 0.02f;
	}

	/// <summary>Keys by Unity's names ("up", "space", "r", ...); the host presses and releases them.</summary>
	public static class Input {
		static readonly HashSet<string> held = new HashSet<string> (), pressed = new HashSet<string> (), released = new HashSet<string> ();
		static HashSet<string> down = new HashSet<string> (), up = new HashSet<string> ();

		public static bool GetKey (string name) => held.Contains (name);
		public static bool GetKeyDown (string name) => down.Contains (name);
		public static bool GetKeyUp (string name) => up.Contains (name);

		/// <summary>"Horizontal" is -1, 0 or 1 from left and right.</summary>
		public static float GetAxis (string axisName) =>
			axisName == "Horizontal" ? (GetKey ("right") ? 1f : 0f) - (GetKey ("left") ? 1f : 0f) : 0f;

		public static void Press (string key) {
			held.Add (key);
			pressed.Add (key);
		}

		public static void Release (string key) {
			held.Remove (key);
			released.Add (key);
		}

		internal static void NextFrame () {
			down = new HashSet<string> (pressed);
			up = new HashSet<string> (released);
			pressed.Clear ();
			released.Clear ();
		}
	}

	/// <summary>Kept in a plain file of key=value lines, whose path a host or test can set.</summary>
	public static class PlayerPrefs {
		static string file = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> values;

		public static string path {
			get => file;
			set { file = value; values = null; }
		}

		static Dictionary<string, int> Values => values ??= File.Exists (file)
			? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1]))
			: new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue) => Values.TryGetValue (key, out int v) ? v : defaultValue;
		public static void SetInt (string key, int value) => Values [key] = value;
		public static void Save () => File.WriteAllLines (file, Values.Select (p => p.Key + "=" + p.Value));
	}

	public static class Application {
		/// <summary>The scene is loaded at the end of the frame.</summary>
		public static void LoadLevel (string name) => Engine.pendingScene = name;
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}

	/// <summary>Looks straight down; an 800x600 screen centred on the camera, orthographicSize units high from the centre.</summary>
	public class Camera : Behaviour {
		public Color backgroundColor = Color.black;
		public float orthographicSize = 30f;

		public Vector3 WorldToScreenPoint (Vector3 position) {
			float pixels = 300f / orthographicSize;
			Vector3 eye = transform.position;
			return new Vector3 (400f + (position.x - eye.x) * pixels, 300f + (position.z - eye.z) * pixels, eye.y - position.y);
		}
	}

	public class Canvas : Behaviour {
	}

	public class Light : Behaviour {
		public float intensity = 1f;
	}

	public class Material {
		public Color color = Color.white;
	}

	public class Renderer : Component {
		public bool enabled = true;
		[NonSerialized] Material instance;
		public Material material => instance ??= new Material ();
	}

	public class MeshRenderer : Renderer {
	}

	public class AudioSource : Behaviour {
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		/// <summary>How many times Play was called, so that a host can show each one.</summary>
		public int plays { get; private set; }

		public void Play () {
			isPlaying = true;
			plays++;
		}

		public void Stop () => isPlaying = false;
	}
}
