// The job tests' base: it plays play's scenes through the start program's own commands and returns
// what the program printed.
using System.IO;
using System.Linq;
using UnityEngine;

public abstract class Play {
	readonly StringWriter output = new StringWriter ();
	Screen screen;

	protected Play () {
		Prefs ("");
		OptionsBrowser.musicEnabled = OptionsBrowser.tutorialsEnabled = true;
		Random.InitState (1);
		Scenes.Register ();
	}

	/// <summary>PlayerPrefs from a fresh file holding these lines.</summary>
	protected static void Prefs (string lines) {
		string path = Path.GetTempFileName ();
		File.WriteAllText (path, lines);
		PlayerPrefs.path = path;
	}

	/// <summary>Loads a scene and runs its first frame, as the start program does.</summary>
	protected string Load (string scene) {
		Engine.LoadScene (scene);
		screen = new Screen ();
		return Do ("wait 0.02");
	}

	protected string Do (params string[] commands) {
		output.GetStringBuilder ().Clear ();
		foreach (string command in commands) {
			Program.Command (command, output);
			screen.Print (output);
		}
		return output.ToString ();
	}

	protected static GameObject Find (string name) => Engine.allObjects.First (o => o.name == name);
}
