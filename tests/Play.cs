// The tests' base: it plays play's scenes through the start program's own commands and returns
// what the program printed.
using System.Collections.Generic;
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
	protected static GameObject Ship => GameObject.FindWithTag ("Player");
	protected static PlayerController Pilot => Ship.GetComponent<PlayerController> ();
	protected static GameController Game => GameController.getTheGameController ();

	/// <summary>The spawned objects that drift in the scene.</summary>
	protected static List<GameObject> Spawned () =>
		Engine.allObjects.Where (o => o.activeInHierarchy && o.GetComponent<RandomRotator> () != null).ToList ();

	/// <summary>Takes the spawned objects away, so that none drifts into the ship.</summary>
	protected static void Clear () {
		Spawned ().ForEach (Object.Destroy);
		Engine.Step ();
	}

	protected static GameObject Spawn (GameObject prefab, float ahead) =>
		Object.Instantiate (prefab, Ship.transform.TransformPoint (0f, 0f, ahead), Quaternion.identity);
}
