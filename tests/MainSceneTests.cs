/*
 * Plays the main scene through text commands and checks both the printed changes and the live
 * objects: the fade-in, the drifting spawns, the ship's handling, collecting and delivering cargo,
 * the warp gate and the end of the game. Most tests wait one second for the fade, then Clear the
 * drifting objects so that only cargo placed by Spawn, a set distance ahead of the ship, can reach
 * it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainSceneTests : Play {

	[Fact]
	public void FadeInThenHudMinimapMusicAndCountdown () {
		Load ("MainScene");
		// Load has already run 0.02 s, so at 0.52 s the HUD is still hidden. The next 0.6 s passes
		// the one-second mark, and everything in the list appears together.
		Assert.DoesNotContain ("+HUD", Do ("wait 0.5"));
		string shown = Do ("wait 0.6");
		foreach (string change in new [] { "-FadeToBlack", "+HUD", "+Minimap", "sound: GameMusic", "TimerText: TIME: 90" })
			Assert.Contains (change, shown);
		Assert.Contains ("TimerText: TIME: 88", Do ("wait 2"));

		// The music flag is static and outlives the scene, so the second load starts without
		// GameMusic. The Play constructor sets it back for the next test.
		OptionsBrowser.musicEnabled = false;
		Load ("MainScene");
		Assert.DoesNotContain ("sound: GameMusic", Do ("wait 1.1"));
	}

	[Fact]
	public void StartObjectsThenWavesThatDriftTumbleAndLeave () {
		Load ("MainScene");
		var start = Spawned ();
		// With the seed fixed at 1, the scene starts with eight objects, each 12 to 35 units out,
		// drifting at 1 to 3 units per second and spinning.
		Assert.Equal (8, start.Count);
		Assert.All (start, o => Assert.InRange (o.transform.position.magnitude, 11.9f, 35.1f));
		Assert.All (start, o => Assert.InRange (o.GetComponent<Rigidbody> ().velocity.magnitude, 1f, 3f));
		Assert.All (start, o => Assert.True (o.GetComponent<Rigidbody> ().angularVelocity.magnitude > 0f));
		Do ("wait 2.1");
		GameObject wave = Assert.Single (Spawned ().Except (start));
		Assert.InRange (wave.transform.position.magnitude, 87f, 90f);

		Do ("wait 30");
		Assert.InRange (float.Parse (Find ("SpawnWaitDebug").GetComponent<Text> ().text.Split ('=') [1]), 1f, 3f);
		Assert.InRange (float.Parse (Find ("ExplosiveChanceDebug").GetComponent<Text> ().text.Split ('=') [1]), 5f, 20f);
		// Once moved to 95 units, past the 87–90 band where waves appear, the wave object is
		// removed within a tenth of a second. An explosion copy at the centre stays, then is gone
		// a second later.
		wave.transform.position = new Vector3 (95f, 0f, 0f);
		var effect = Object.Instantiate (Find ("Explosion"), Vector3.zero, Quaternion.identity);
		Do ("wait 0.1");
		Assert.True (wave == null);
		Assert.True (effect != null);
		Do ("wait 1");
		Assert.True (effect == null);
	}

	[Fact]
	public void ThrustBrakeTurnSpeedFlamesAndCamera () {
		Load ("MainScene");
		Do ("wait 1");
		Clear ();
		Transform ship = Ship.transform;
		string thrust = Do ("up 1");
		foreach (string change in new [] { "+BackEngines", "sound: ThrustSound", "SpeedText: Speed: 13m/s" })
			Assert.Contains (change, thrust);
		Assert.True (ship.position.z > -5f);
		// The camera sits 50 units straight above the ship. Comparing the printed forms keeps tiny
		// float differences from failing the test.
		Assert.Equal ((ship.position + new Vector3 (0f, 50f, 0f)).ToString (), Find ("Main Camera").transform.position.ToString ());
		Assert.Contains ("; DANGER", Do ("up 2.5"));

		string brake = Do ("down 1");
		Assert.Contains ("+FrontEngines", brake);
		Assert.Contains ("-BackEngines", brake);
		Assert.InRange (Ship.GetComponent<Rigidbody> ().velocity.magnitude, 1f, 25f);
		Do ("left 0.5");
		// Yaw wraps below 360, so half a second of left turn lands between 270 and 350 degrees. A
		// full second of right turn then passes zero into 10 to 90.
		Assert.InRange (ship.eulerAngles.y, 270f, 350f);
		Do ("right 1");
		Assert.InRange (ship.eulerAngles.y, 10f, 90f);
	}

	[Fact]
	public void HullAndBeamLoadUpToThreeWithCargoHudMassAndSound () {
		Load ("MainScene");
		Do ("wait 1");
		Clear ();
		Spawn (Game.escapePod, 3f);
		string hull = Do ("wait 0.1");
		foreach (string change in new [] { "sound: CollectSound", "+PodIcon1", "+CargoPod1", "CargoSlot1 colour: green" })
			Assert.Contains (change, hull);
		Assert.Equal (1.5f, Ship.GetComponent<Rigidbody> ().mass);

		Spawn (Game.person, 8f);
		Assert.DoesNotContain ("+PersonIcon2", Do ("wait 0.1"));
		string beam = Do ("space", "wait 1");
		Assert.Contains ("+TractorBeam", beam);
		Assert.Contains ("sound: TeleportSound", beam);
		Assert.Contains ("+PersonIcon2", beam);

		Spawn (Game.person, 3f);
		Do ("wait 0.1");
		GameObject fourth = Spawn (Game.escapePod, 3f);
		Do ("wait 0.1");
		// The three slots hold a pod counted as 3 and two people counted as 1 each. With every
		// slot full, the fourth pod stays in the scene.
		Assert.Equal (new [] { 3, 1, 1 }, Pilot.cargoList);
		Assert.True (fourth != null);
	}

	[Fact]
	public void DeliveryAtTheGateScoresPodsAndSurvivors () {
		Load ("MainScene");
		Do ("wait 1");
		Clear ();
		// A pod and a person carry 3 and 1, so delivering both shows 4 survivors rescued and takes
		// the mass back from 1.5 to 1.
		Spawn (Game.escapePod, 3f);
		Spawn (Game.person, -3f);
		Do ("wait 0.1");
		string delivered = Do ("up 1.2");
		foreach (string change in new [] { "sound: DeliverSound", "ScoreText: Survivors rescued: 4", "ScoreText colour: green", "-PodIcon1" })
			Assert.Contains (change, delivered);
		Assert.Empty (Pilot.cargoList);
		Assert.Equal (1f, Ship.GetComponent<Rigidbody> ().mass);
		Assert.Contains ("ScoreText colour: white", Do ("wait 1.6"));
	}

	[Fact]
	public void OpenGateCountdownEscapeAndSavedRecord () {
		Prefs ("HighScore=2");
		Load ("MainScene");
		Do ("wait 1");
		Clear ();
		Spawn (Game.escapePod, 3f);
		// The gate opens between 14.5 and 15.1 seconds, and the ship is then moving forward along
		// z.
		Assert.DoesNotContain ("+GateParticles", Do ("wait 14.5"));
		string open = Do ("wait 0.6");
		Assert.Contains ("WarpText: The warp gate is now open for you. Evacuate quickly.", open);
		Assert.Contains ("+GateParticles", open);
		Assert.True (Ship.GetComponent<Rigidbody> ().velocity.z > 0f);

		// The pod's 3 are scored and an escape countdown starts. Five seconds later the ship is
		// gone, and the record of 3, which beats the saved 2, is written to the prefs file.
		string countdown = Do ("wait 5");
		Assert.Contains ("ScoreText: Survivors rescued: 3", countdown);
		Assert.Contains ("EscapeText: Escaping in", countdown);
		string escaped = Do ("wait 5");
		foreach (string change in new [] { "GameOverText: You escaped!", "You rescued 3 people!", "HiScoreNote: A new personal record!", "-Ship" })
			Assert.Contains (change, escaped);
		Assert.Equal ("HighScore=3", File.ReadAllText (PlayerPrefs.path).Trim ());
		Do ("r", "wait 1.1");
		Assert.Contains ("RecordLabel: Personal record: 3", Do ("wait 1.1"));
	}

	[Fact]
	public void AfterTheEndRFadesToTheTitleAndASecondRLoadsAtOnce () {
		// The ending runs twice. The first time, r starts a fade that loads the title after 1.1 s;
		// the second time, a further r loads it at once.
		for (int presses = 1; presses <= 2; presses++) {
			Load ("MainScene");
			Do ("wait 1");
			Clear ();
			Assert.DoesNotContain ("+FadeToBlack", Do ("r"));
			Ship.transform.position = new Vector3 (25f, 0f, 21f);
			Assert.Contains ("GameOverText: IT'S OVER", Do ("wait 0.1"));
			Assert.Contains ("+FadeToBlack", Do ("r"));
			string title = presses == 1 ? Do ("wait 1.1") : Do ("r");
			Assert.Contains ("scene: TitleScreen", title);
			Assert.DoesNotContain ("+Canvas", title);
		}
	}
}
