// The game's scene, "MainScene", built in code from the real classes (see Scenes.cs). Plain values,
// chosen so that each part of the game can be reached in a short run: the gate opens after 15 s, the
// station blows up after 90 s.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {

	/// <summary>A prefab root that drifts and tumbles once spawned.</summary>
	static GameObject Drifter (string name, GameObject prefabs, float mass, string tag = "Untagged") {
		var o = Obj (name, prefabs, 0f, 0f, tag);
		Body (o, mass);
		var rotator = o.AddComponent<RandomRotator> ();
		rotator.tumble = 1f;
		rotator.minSpeed = 1f;
		rotator.maxSpeed = 3f;
		return o;
	}

	/// <summary>An escape pod or survivor: a solid body with a cargo trigger, an SOS marker and a halo.</summary>
	static GameObject Capsule (string name, GameObject prefabs, string tag) {
		var o = Drifter (name, prefabs, 1f);
		Sphere (o, 0.5f);
		var cargo = Obj ("Cargo", o, 0f, 0f, tag);
		Sphere (cargo, 1.2f, true);
		cargo.AddComponent<CargoCollector> ();
		Art (Obj ("SOS", o)).AddComponent<SosIndicator> ();
		Art (Obj ("Halo", o)).AddComponent<HaloPlacer> ();
		return o;
	}

	static GameObject Junk (string tag, GameObject prefabs, float radius, float mass) {
		var o = Drifter (tag, prefabs, mass, tag);
		Sphere (o, radius);
		return o;
	}

	static void MainScene () {
		var prefabs = Hidden (Obj ("Prefabs", null));
		var audio = Obj ("Audio", null);
		AudioSource music = Sound ("GameMusic", audio, 2f), lost = Sound ("LostSound", audio, 1f);

		var hud = Ui ("HUD", null, 400f, 300f);
		hud.tag = "UICanvas";
		var hudCanvas = hud.AddComponent<Canvas> ();
		var minimap = Obj ("Minimap", null);
		var grid = Art (Obj ("Grid", minimap)).GetComponent<MeshRenderer> ();
		var warningCircle = Art (Obj ("WarningCircle", minimap)).GetComponent<MeshRenderer> ();
		var warningBorder = Art (Obj ("WarningBorder", minimap));

		// The ship, with its sensor, hull, tractor beam, engine flames and cargo bay.
		var ship = Obj ("Ship", null, 0f, -10f, "Player");
		var shipBody = Body (ship, 1f, 0.3f);
		shipBody.angularDrag = 4f;
		var pc = ship.AddComponent<PlayerController> ();
		Sphere (Obj ("HullSensor", ship, 0f, 0f, "PlayerCollider"), 2f, true);
		Sphere (Obj ("Hull", ship), 1f);
		var beam = Art (Obj ("TractorBeam", ship, 0f, 2f, "TractorBeam"));
		Sphere (beam, 2f, true);
		Art (Obj ("FrontEngines", ship, 0f, 1.5f, "FrontEngines"));
		Art (Obj ("BackEngines", ship, 0f, -1.5f, "BackEngines"));
		var arrow = Art (Obj ("GateArrow", ship));
		arrow.AddComponent<PointAtTarget> ();
		pc.speedMultiplier = 10f;
		pc.boostMultiplier = 1.5f;
		pc.turnMultiplier = 8f;
		pc.capsuleMass = 0.5f;
		pc.warpWait = 5f;
		pc.playerHull = 100;
		pc.accelLimit = 150f;
		pc.tractorBeam = beam;
		pc.escapePod = Capsule ("EscapePod", prefabs, "CollectPod");
		pc.person = Capsule ("Person", prefabs, "CollectPerson");
		pc.collectFX = Effect ("CollectFX", prefabs);
		pc.vortexEffect = Effect ("Vortex", prefabs);
		pc.audioSource = new [] { Sound ("BeamSound", audio, 1f), Sound ("DeliverSound", audio), Sound ("EscapeSound", audio, 1f),
			Sound ("SmallImpactSound", audio), Sound ("MidImpactSound", audio), Sound ("BigImpactSound", audio), Sound ("CollectSound", audio),
			Sound ("ThrustSound", audio, 0.5f), Sound ("BrakeSound", audio, 0.5f), Sound ("TeleportSound", audio) };
		var tractor = beam.AddComponent<TractorBeamController> ();
		tractor.forwardsSpeed = 0.4f;
		tractor.acceleration = 0.01f;
		tractor.forceMultiplier = -3f;
		tractor.counterForceMultiplier = 0.1f;
		tractor.player = ship;
		tractor.activateSource = pc.audioSource [0];
		tractor.retractSource = Sound ("BeamRetractSound", audio);

		// The HUD: texts, hull bars and cargo slots.
		var gameController = Obj ("GameController", null, 0f, 0f, "GameController");
		var gc = gameController.AddComponent<GameController> ();
		gc.scoreText = Label ("ScoreText", hud, -300f, 270f, "Survivors rescued: 0");
		gc.timerText = Label ("TimerText", hud, 300f, 270f);
		gc.warpText = Label ("WarpText", hud, 0f, 200f);
		gc.gameOverText = Label ("GameOverText", hud, 0f, 60f);
		gc.escapeText = Label ("EscapeText", hud, 0f, 20f);
		gc.hiScoreNote = Label ("HiScoreNote", hud, 0f, -40f);
		gc.signalText = Label ("SignalText", hud, 0f, -200f);
		gc.spawnWaitDebug = Label ("SpawnWaitDebug", hud, -300f, -250f);
		gc.explosiveChanceDebug = Label ("ExplosiveChanceDebug", hud, -300f, -270f);
		pc.escapeText = gc.escapeText;
		pc.speedText = Label ("SpeedText", hud, 300f, -270f);
		pc.damageText = Label ("HullText", hud, 300f, -240f);
		pc.lifeBar = new Image[20];
		for (int i = 0; i < 20; i++)
			pc.lifeBar [i] = Picture ("LifeBar" + (i + 1), hud, 220f + 8f * i, -210f);
		for (int i = 0; i < 3; i++) {
			var slot = Picture ("CargoSlot" + (i + 1), hud, -340f, 150f - 50f * i).gameObject;
			pc.cargoSlotArray [i] = slot;
			pc.cargoEmptyArray [i] = Picture ("EmptySlot" + (i + 1), slot, 0f, 0f).gameObject;
			pc.cargoPersonArray [i] = Picture ("PersonIcon" + (i + 1), slot, 0f, 0f).gameObject;
			pc.cargoPodArray [i] = Picture ("PodIcon" + (i + 1), slot, 0f, 0f).gameObject;
			pc.personArray [i] = Art (Obj ("CargoPerson" + (i + 1), ship, -0.5f + 0.5f * i, -0.5f));
			pc.podArray [i] = Art (Obj ("CargoPod" + (i + 1), ship, -0.5f + 0.5f * i, -0.5f));
			pc.vortexSpot [i] = Obj ("VortexSpot" + (i + 1), ship, -0.5f + 0.5f * i, -0.5f);
		}
		var hudArrow = Picture ("HudGateArrow", hud, 0f, 240f).gameObject;
		hudArrow.AddComponent<UIWarpGateFinder> ().player = ship;

		var finder = ship.AddComponent<WarpgateFinder> ();
		finder.warningText = Label ("WarningText", hud, 0f, 160f);
		finder.signalText = gc.signalText;
		finder.indicator2 = Picture ("SignalIndicator", hud, 0f, -230f);
		finder.grid = grid;
		finder.warningCircle = warningCircle;
		finder.warningBorderMinimap = warningBorder;
		finder.gc = gc;
		finder.lostAudioSource = lost.GetComponent<SoundFader> ();
		finder.flickerLength = 0.2f;
		finder.warnMultip = 0.8f;

		// Boundaries, sized by GameController, and the warp gate with its drop-off at the origin.
		var playerBoundary = Obj ("PlayerBoundary", null);
		Sphere (playerBoundary, 1f, true);
		playerBoundary.AddComponent<PlayerBoundary> ();
		finder.playerBoundary = playerBoundary;
		var objectBoundary = Obj ("ObjectBoundary", null);
		Sphere (objectBoundary, 1f, true);
		objectBoundary.AddComponent<DestroyByBoundary> ();
		var gate = Art (Obj ("WarpGate", null, 0f, 0f, "WarpGate"));
		Sphere (gate, 3f, true);
		var dropOff = Obj ("DropOff", gate);
		Sphere (dropOff, 3f, true);
		var collisions = dropOff.AddComponent<PlayerCollisions> ();
		collisions.player = ship;
		collisions.suckMaxRadius = 30f;
		collisions.suckMinRadius = 3f;
		collisions.suckMultiplier = 200f;
		collisions.dragValue = 3f;
		Art (Obj ("GateMarker", null, 0f, 0f, "WarpIndicator"));
		Obj ("IndicatorMaker", null).AddComponent<IndicatorMaker> ().indicator = Art (Obj ("GateIndicator", prefabs));

		var cameraObject = Obj ("Main Camera", null, 0f, 0f, "MainCamera");
		cameraObject.transform.position = new Vector3 (0f, 50f, -10f);
		var mainCamera = cameraObject.AddComponent<Camera> ();
		cameraObject.AddComponent<CameraController> ().Player = ship;

		// The station, clear of the gate; at time-out its sphere is the explosion's wave.
		var station = Obj ("SpaceStation", null, 25f, 25f);
		Body (station, 100f);
		var wave = Sphere (station, 4f, true);
		var stationRotator = station.AddComponent<SpaceStationRotator> ();
		stationRotator.explosiveForce = 400f;
		stationRotator.gc = gc;
		stationRotator.returnSpot = dropOff;
		stationRotator.exploSound = Sound ("StationExplosionSound", audio);
		var finalExplosion = Hidden (Obj ("FinalExplosion", null, 25f, 25f));
		var exploder = finalExplosion.AddComponent<StationExploder> ();
		for (int i = 0; i < 5; i++)
			exploder.deactivatedObjects [i] = Art (Obj ("StationModel" + (i + 1), station));
		for (int i = 0; i < 4; i++) {
			var piece = Hidden (Obj ("StationPiece" + (i + 1), finalExplosion, i < 2 ? -2f : 2f, i % 2 == 0 ? -2f : 2f));
			Body (piece, 5f);
			exploder.stationPieces [i] = exploder.activatedObjects [i] = piece;
		}
		exploder.activatedObjects [4] = Hidden (Art (Obj ("StationWreck", finalExplosion)));
		exploder.exploLight = Obj ("ExplosionLight", finalExplosion).AddComponent<Light> ();
		exploder.explosionWave = wave;
		exploder.expansionSpeed = 1f;
		exploder.maxRadius = 200f;
		exploder.mainCamera = mainCamera;
		exploder.lightDimmingSpeed = 0.01f;
		exploder.bgDimmingSpeed = 0.01f;
		exploder.stationForceMultip = 20f;

		var well = Obj ("GravityWell", null, -25f, 15f);
		Body (well, 5f);
		Sphere (well, 1.5f);
		var attractor = well.AddComponent<Attractor> ();
		attractor.suckMultiplier = 150f;
		attractor.maxDistance = 15f;

		// Tutorial bubbles: UI objects whose first child holds the text.
		var tutorials = Obj ("Tutorials", null).AddComponent<Tutorials> ();
		tutorials.getMeBubble = Picture ("GetMeBubble", hud, 0f, 100f).gameObject;
		Label ("GetMeText", tutorials.getMeBubble, 0f, 0f, "Please take me to the warp gate!");
		tutorials.outThereBubble = Picture ("OutThereBubble", hud, 0f, 100f).gameObject;
		Label ("OutThereText", tutorials.outThereBubble, 0f, 0f, "There are more people out there!");
		tutorials.getUsBubble = Picture ("GetUsBubble", hud, -240f, 150f).gameObject;
		Label ("GetUsText", tutorials.getUsBubble, 0f, 0f, "Get us out of here!");
		tutorials.warpGateArrow = arrow;
		tutorials.podInd1 = pc.cargoPodArray [0];
		tutorials.podInd2 = pc.cargoPodArray [1];
		tutorials.podInd3 = pc.cargoPodArray [2];
		tutorials.person3Ind = pc.cargoPersonArray [2];
		tutorials.showMsgLength = 4f;
		tutorials.backOffset = 2f;
		tutorials.sideOffset = 3f;
		tutorials.xOffset = 60f;
		tutorials.yOffset = 40f;

		// Spawned objects.
		var helpBubble = Picture ("HelpBubble", prefabs, 0f, 0f).gameObject;
		Label ("HelpText", helpBubble, 0f, 0f, "Help!");
		var help = pc.person.AddComponent<HelpSpeechBubble> ();
		help.bubblePrefab = helpBubble;
		help.Xoffset = 40f;
		help.Yoffset = 40f;
		var explosive = Drifter ("Explosive", prefabs, 1f);
		var charge = Obj ("Charge", explosive, 0f, 0f, "Explosive");
		Sphere (charge, 1.5f, true);
		var blast = charge.AddComponent<Exploder> ();
		blast.explosionForce = 30f;
		blast.explosionRadius = 8f;
		blast.explosion = Effect ("Explosion", prefabs);

		gc.playerBoundary = playerBoundary;
		gc.objectBoundary = objectBoundary;
		gc.areaRadius = 40f;
		gc.startWait = 2f;
		gc.timeLimit = 90f;
		gc.openWarpTime = 75f;
		gc.intenseTime = 30f;
		gc.spawnWaitStart = 4f;
		gc.minSpawnWait = 1f;
		gc.startSpawnObjCount = 8;
		gc.startSpawnMinDist = 12f;
		gc.startSpawnMaxDist = 35f;
		gc.radialSpawnConeAngle = 40f;
		gc.podChance = 20f;
		gc.personChance = 20f;
		gc.exploChanceStart = 0f;
		gc.explosiveChanceMax = 20f;
		gc.escapePod = pc.escapePod;
		gc.person = pc.person;
		gc.smallJunk = Junk ("SmallJunk", prefabs, 0.8f, 1f);
		gc.midJunk = Junk ("MidJunk", prefabs, 1.5f, 3f);
		gc.bigJunk = Junk ("BigJunk", prefabs, 2.5f, 6f);
		gc.explosive = explosive;
		gc.openGateParticles = Hidden (Art (Obj ("GateParticles", gate)));
		gc.finalExplosion = finalExplosion;
		gc.lostAudioSource = finder.lostAudioSource;
		gc.minimap = minimap;
		gc.deactOnGameOver = new [] { minimap, gc.timerText.gameObject, pc.speedText.gameObject, finder.warningText.gameObject, hudArrow };

		var fade = Art (Obj ("FadeToBlack", null));
		var fader = fade.AddComponent<ScreenFader> ();
		fader.fadeSpeed = 0.02f;
		fader.guiCanvas = hudCanvas;
		fader.minimap = minimap;
		fader.player = ship;
		fader.music = music.GetComponent<SoundFader> ();
		gc.fadeToBlack = fade;
	}
}
