using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks hull damage, the far-out warning and loss, the station's timed blast, the gravity well,
/// tutorial bubbles and capsule markers in the main scene, through the Play base. Each test loads
/// the scene, lets it run a second, stages a case by setting the ship's position or velocity or
/// spawning Game prefabs, then advances time with Do commands such as "wait 0.5". Do returns a
/// report of what changed in that span, and the tests search it for lines such as "+Name"
/// (appeared), "-Name" (gone), "Name: text", "Name colour: ..." and "sound: Name". The numbers are
/// timings and distances in the scene, so they move together with the scene's settings.
/// </summary>
public class HazardAndGuideTests : Play {

	static Rigidbody Body (GameObject o) => o.GetComponent<Rigidbody> ();

	/// <summary>Sends a copy of the prefab at the resting ship from ahead.</summary>
	string Hit (GameObject prefab) {
		// The ship is stopped so that only the junk's own speed sets the impact.
		Body (Ship).velocity = Vector3.zero;
		GameObject junk = Spawn (prefab, 5f);
		// One 0.02 s wait, which is one fixed physics step, passes before the copy's velocity is
		// set.
		Do ("wait 0.02");
		// At 10 units per second the copy covers the 5-unit gap within the 0.5 s wait, so the
		// impact lands in the returned report.
		Body (junk).velocity = new Vector3 (0f, 0f, -10f);
		return Do ("wait 0.5");
	}

	[Fact]
	public void JunkAndExplosivesWearTheHullDown () {
		// A saved high score of 1 is lower than the score of 3 added below, so the check at the
		// end shows that dying keeps the old record.
		Prefs ("HighScore=1");
		Load ("MainScene");
		Do ("wait 1");
		Clear ();
		Game.AddScore (3);
		string small = Hit (Game.smallJunk);
		// Hull steps for this run: small junk 100 to 90%, mid junk to 75% (15), big junk to 55%
		// (20), the first explosive to 25% (30), and the second to 0%.
		foreach (string change in new [] { "HullText: HULL: 90%", "HullText colour: red", "LifeBar19 colour: red", "sound: SmallImpactSound" })
			Assert.Contains (change, small);
		// Within 1.2 s the red flash on the hull text is over and LifeBar19 and LifeBar20 are
		// gone.
		string later = Do ("wait 1.2");
		foreach (string change in new [] { "HullText colour: white", "-LifeBar19", "-LifeBar20" })
			Assert.Contains (change, later);
		Assert.Contains ("HullText: HULL: 75%", Hit (Game.midJunk));
		Do ("wait 0.3");
		Assert.Contains ("HullText: HULL: 55%", Hit (Game.bigJunk));

		Body (Ship).velocity = Vector3.zero;
		Spawn (Game.explosive, 3f);
		Assert.Contains ("HullText: HULL: 25%", Do ("wait 0.1"));
		// The explosive both damages the ship and throws it, here faster than 10 units per second.
		Assert.True (Body (Ship).velocity.magnitude > 10f);
		Body (Ship).velocity = Vector3.zero;
		Spawn (Game.explosive, 3f);
		string over = Do ("wait 0.1");
		foreach (string change in new [] { "HullText: HULL: 0%", "GameOverText: IT'S OVER", "HiScoreNote: Your record wasn't saved because you died." })
			Assert.Contains (change, over);
		// The record stays 1 although 3 was scored, matching the note that a death does not save
		// it.
		Assert.Equal (1, PlayerPrefs.GetInt ("HighScore", 0));
	}

	[Fact]
	public void FarOutTheSignalFadesTheHudFlickersAndTheShipIsLost () {
		Load ("MainScene");
		Do ("wait 1");
		Clear ();
		Ship.transform.position = new Vector3 (0f, 0f, -35f);
		// At z = -35 the warning shows and the signal reads 70%.
		string warned = Do ("wait 0.1");
		Assert.Contains ("WarningText: You are venturing too far. Get closer to the warp gate!", warned);
		Assert.Contains ("SignalText: Warp gate signal strength: 70%", warned);

		Ship.transform.position = new Vector3 (0f, 0f, -45f);
		// The small outward speed keeps the ship drifting further out while the flicker runs.
		Body (Ship).velocity = new Vector3 (0f, 0f, -1f);
		// Ten 0.2 s waits, 2 s in all, are joined so that a single search covers the whole span.
		string flicker = string.Concat (Enumerable.Range (0, 10).Select (i => Do ("wait 0.2")));
		Assert.Contains ("sound: LostSound", flicker);
		Assert.Contains ("-Grid", flicker);
		Assert.Contains ("SignalText: Warp gate signal strength: 0%", flicker);
		// Two seconds out is not yet enough for a game over; the loss comes in the next 5.1 s, and
		// the ship is removed 1.1 s after that.
		Assert.DoesNotContain ("GameOverText", flicker);
		string lost = Do ("wait 5.1");
		foreach (string change in new [] { "GameOverText: You got lost in space", "+FadeToBlack" })
			Assert.Contains (change, lost);
		Assert.Contains ("-Ship", Do ("wait 1.1"));

		Load ("MainScene");
		Do ("wait 1");
		Ship.transform.position = new Vector3 (0f, 0f, -150f);
		// At z = -150 the loss is reported within 0.1 s, without the delay seen at -45.
		Assert.Contains ("GameOverText: You got lost in space", Do ("wait 0.1"));
	}

	[Fact]
	public void AtTimeOutTheStationExplodesAndItsWaveBlastsEverything () {
		Load ("MainScene");
		Do ("wait 1");
		Clear ();
		Ship.transform.position = new Vector3 (0f, 0f, -31f);
		GameObject junk = Object.Instantiate (Game.smallJunk, new Vector3 (25f, 0f, 33f), Quaternion.identity);
		// The station has not blown up 90.7 s after load (1 + 89.7), and does within the next 0.5
		// s.
		Assert.DoesNotContain ("+FinalExplosion", Do ("wait 89.7"));
		string boom = Do ("wait 0.5");
		foreach (string change in new [] { "+FinalExplosion", "-StationModel1", "-StationModel5", "Main Camera colour: white" })
			Assert.Contains (change, boom);
		Assert.True (Body (Find ("StationPiece1")).velocity.magnitude > 1f);
		// The junk placed at (25, 0, 33) gets thrown faster than 10 units per second by the blast
		// wave.
		Assert.True (Body (junk).velocity.magnitude > 10f);
		string wave = Do ("wait 1.5");
		Assert.Contains ("GameOverText: IT'S OVER", wave);
		Assert.Contains ("sound: StationExplosionSound", wave);
		// After the blast the warp gate carries a Rigidbody and the drop-off is switched off.
		Assert.NotNull (Find ("WarpGate").GetComponent<Rigidbody> ());
		Assert.False (Find ("DropOff").activeSelf);
		// One second later the camera background has left pure white; only the leading "(0." of
		// the colour is checked.
		Assert.Contains ("Main Camera colour: (0.", Do ("wait 1"));
	}

	[Fact]
	public void TheGravityWellPullsTheShipWithinReach () {
		Load ("MainScene");
		Do ("wait 1");
		Clear ();
		Transform well = Find ("GravityWell").transform;
		Ship.transform.position = new Vector3 (-25f, 0f, -5f);
		Do ("wait 0.5");
		// At z = -5 the well does nothing, so the speed stays exactly 0.
		Assert.Equal (0f, Body (Ship).velocity.magnitude);
		Ship.transform.position = new Vector3 (-25f, 0f, 5f);
		Do ("wait 0.5");
		// At z = 5 the well pulls the ship toward +z within half a second.
		Assert.True (Body (Ship).velocity.z > 0.3f);
		Assert.True (well.position.z < 15f);
	}

	[Fact]
	public void TutorialBubblesFollowTheFirstPickupsAndDelivery () {
		Load ("MainScene");
		Do ("wait 1");
		Clear ();
		Spawn (Game.person, 3f);
		string pickup = Do ("wait 0.1");
		Assert.Contains ("+GetMeBubble", pickup);
		Assert.Contains ("+GateArrow", pickup);
		// The bubble's position is in screen pixels; only x and y are checked, to one decimal
		// place, through ToString.
		Assert.StartsWith ("(490.0, 320.0,", Find ("GetMeBubble").transform.position.ToString ());
		string delivered = Do ("up 1.2");
		foreach (string change in new [] { "+OutThereBubble", "-GetMeBubble", "-GateArrow" })
			Assert.Contains (change, delivered);
		Assert.Contains ("-OutThereBubble", Do ("wait 4.1"));
		Spawn (Game.person, 3f);
		Do ("wait 0.1");
		Spawn (Game.escapePod, 3f);
		Assert.Contains ("+GetUsBubble", Do ("wait 0.1"));
		// The bubble for escape pods sits 100 pixels up from its parent.
		Assert.Equal (100f, Find ("GetUsBubble").transform.localPosition.y);
		Assert.Contains ("-GetUsBubble", Do ("wait 2.5"));
		// After the three tutorial steps the Tutorials object is off.
		Assert.False (Find ("Tutorials").activeSelf);

		GameObject person = Spawn (Game.person, 10f);
		string help = Do ("wait 0.1");
		Assert.Contains ("+HelpBubble(Clone)", help);
		Assert.Contains ("HelpText: Help!", help);
		// Moving the person 40 units aside takes it out of help range, so its bubble goes.
		person.transform.position += new Vector3 (40f, 0f, 0f);
		Assert.Contains ("-HelpBubble(Clone)", Do ("wait 0.1"));

		// This static setting survives the reload, so it is changed only after every check that
		// needs tutorials on.
		OptionsBrowser.tutorialsEnabled = false;
		Load ("MainScene");
		Do ("wait 1");
		Spawn (Game.person, 3f);
		Assert.DoesNotContain ("+GetMeBubble", Do ("wait 0.1"));
		Assert.False (Find ("Tutorials").activeSelf);
	}

	[Fact]
	public void MarkersShowInRangeAndFollowTheirCapsules () {
		Assert.Contains ("+GateIndicator(Clone)", Load ("MainScene"));
		Do ("wait 1");
		Clear ();
		GameObject near = Spawn (Game.escapePod, 20f), far = Object.Instantiate (Game.escapePod, new Vector3 (0f, 0f, 80f), Quaternion.identity);
		Do ("wait 0.1");
		// Child 1 of a capsule carries the marker: shown for the pod 20 units away, hidden for the
		// one at z = 80.
		Assert.True (near.transform.GetChild (1).GetComponent<MeshRenderer> ().enabled);
		Assert.False (far.transform.GetChild (1).GetComponent<MeshRenderer> ().enabled);
		Assert.InRange (near.transform.GetChild (1).position.y, 5f, 15f);
		Ship.transform.position = new Vector3 (0f, 0f, -80f);
		// With the ship at z = -80 the near pod is too far, and its SOS goes.
		Assert.Contains ("-SOS", Do ("wait 0.1"));
		Ship.transform.position = new Vector3 (0f, 0f, -10f);
		Vector3 halo = near.transform.GetChild (2).position, pod = near.transform.position;
		// The halo, child 2, lies under the pod at y = -1; comparing the ToString forms checks
		// each coordinate to one decimal place.
		Assert.Equal (new Vector3 (pod.x, -1f, pod.z).ToString (), halo.ToString ());
		Vector3 marker = Find ("GateMarker").transform.position;
		// The gate indicator created on load sits at the GateMarker's position, again compared to
		// one decimal place.
		Assert.Equal (marker.ToString (), Engine.allObjects.Single (o => o.name == "GateIndicator(Clone)").transform.position.ToString ());
	}
}
