// The start: plays the part of the engine's player. It builds the menu or the level scene in code,
// runs its first frame, then reads the player's input, one action a line and one frame each, until
// the input ends or a level load or quit is asked for.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Game {
	public static void Main (string[] args) {
		if (args.Length == 0)
			Console.WriteLine ("usage: menu | level [N], then android to play as on a phone");
		else
			Run (args, Console.In);
	}

	/// <summary>
	/// Player.Load must run first: it empties Player.objects and the input, and each GameObject
	/// built below adds itself to that list.
	/// </summary>
	public static void Run (string[] args, TextReader input) {
		Player.Load ();
		// The word android may stand anywhere in args.
		Application.platform = args.Contains ("android") ? RuntimePlatform.Android : RuntimePlatform.WindowsPlayer;
		// The camera sits at z -100 unrotated, so a pointer at (x, y) casts a ray from (x, y,
		// -100) along +z, and pressing at an object's position hits its collider sphere if it has
		// one and is active.
		var camera = Add ("Main Camera", null, 0, 0, -100);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		// A second word that parses as a number sets the saved level, so "level 4" stores 4, while
		// "level android" passes null and keeps the saved one.
		if (args [0] == "menu")
			Menu ();
		else
			Level (args.Length > 1 && int.TryParse (args [1], out int level) ? level : null);
		// This frame runs Awake and Start before any input, once the builders have set every
		// field.
		Player.Frame ();
		for (string line; Player.running && (line = input.ReadLine ()) != null;) {
			var words = line.Split (' ');
			// For send the last word is the message, so "send Ladder Truck showProgressBar" takes
			// two words and names "Ladder Truck"; other actions take all the rest.
			string name = string.Join (" ", words.Skip (1).Take (words [0] == "send" ? words.Length - 2 : words.Length));
			// The truck reaches only a goal that shows.
			var target = words [0] == "arrive" ? GameObject.Find (name) : Find (name);
			// Only actions that need an object are refused, and a refused line runs no frame.
			if (target == null && new[] { "press", "arrive", "send", "show" }.Contains (words [0])) {
				Console.WriteLine ("nothing here named " + name);
				continue;
			}
			switch (words [0]) {
			case "press": Input.Press (target.transform.position); break;
			case "move": Input.Move (float.Parse (words [1]), float.Parse (words [2])); break;
			case "release": Input.Release (); break;
			case "key": Input.Key (Enum.Parse<KeyCode> (name)); break;
			// wait N runs N frames in all, N-1 here and one after the switch: wait 3 gives two
			// here, wait 1 none; a quit or level load stops it early.
			case "wait":
				for (int i = 1; i < int.Parse (name) && Player.running; i++)
					Player.Frame ();
				break;
			case "arrive":
				target.SetActive (false);
				// FindGameObjectWithTag sees only active objects, so the Objectives object must
				// stay active for arrive to count.
				GameObject.FindGameObjectWithTag ("Objectives").GetComponent<TargetObjectives> ().updateCount ();
				break;
			case "send": target.SendMessage (words [^1]); break;
			case "show": Show (target); break;
			}
			// Each handled line costs one frame, so a press's down flag and a release's up flag
			// last exactly that frame before Input.EndFrame clears them.
			Player.Frame ();
		}
	}

	// What the screen shows of an object.
	static void Show (GameObject g) {
		// A missing component is null, which the implicit bool makes false, so its part is left
		// out; the tests split these lines on " at (" and " facing ".
		var text = g.GetComponent<TextMesh> ();
		var particles = g.GetComponent<ParticleAnimator> ();
		var sound = g.GetComponent<AudioSource> ();
		var animation = g.GetComponent<Animation> ();
		Console.WriteLine (g.name + ": " + (g.activeInHierarchy ? "active" : "inactive") + " at " + g.transform.position + " facing " + g.transform.forward
			+ (text ? " text \"" + text.text + "\"" : "") + (particles ? " sizeGrow " + particles.sizeGrow.ToString ("F3") : "")
			+ (sound ? " sound " + (sound.isPlaying ? "playing" : "stopped") : "") + (animation ? " animation " + animation.playing : ""));
	}

	// The active object of that name, else an inactive one.
	static GameObject Find (string name) => Player.objects.Where (g => g.name == name).OrderBy (g => !g.activeInHierarchy).FirstOrDefault ();

	static GameObject Add (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, float radius = 0) {
		var g = new GameObject (name);
		// The parent is set first, so x, y and z are world coordinates, turned into a local offset
		// from the parent.
		g.transform.parent = parent?.transform;
		g.transform.position = new Vector3 (x, y, z);
		if (radius > 0)
			g.AddComponent<Collider> ().radius = radius;
		return g;
	}

	static GameObject Button (string name, GameObject parent, float x, float y) {
		var button = Add (name, parent, x, y, 0, 4);
		button.AddComponent<DialogButton> ();
		return button;
	}

	static void Menu () {
		var menu = Add ("Main Menu");
		var script = menu.AddComponent<MainMenuScript> ();
		menu.AddComponent<StoreScript> ();
		script.playButton = Button ("Play", null, 0, 20);
		script.moreappsButton = Button ("More Apps", null, 0, 10);
		script.feedbackButton = Button ("Feedback", null, 0, -10);
		script.removeAdsButton = Button ("Remove Ads", null, 0, -20);
		script.exitDialog = Add ("Exit Dialog");
		script.exitDialogYesButton = Button ("Yes", script.exitDialog, -10, 40);
		script.exitDialogNoButton = Button ("No", script.exitDialog, 10, 40);
		script.exitDialog.SetActive (false);
	}

	static PathWay Path (string name, GameObject parent, bool circular, params float[] xz) {
		var path = Add (name, parent).AddComponent<PathWay> ();
		path.isCircular = circular;
		// xz holds x, z pairs, each a child node numbered from 1: 60, 0, 60, 10, 60, 20 makes Open
		// Path 1 to 3 at z 0, 10 and 20.
		for (int i = 0; i < xz.Length; i += 2)
			Add (name + " " + (i / 2 + 1), path.gameObject, xz [i], 0, xz [i + 1]);
		return path;
	}

	// A traffic car set to start from its path's first node.
	static GameObject Car (string name, GameObject parent, PathWay path) {
		var start = path.transform.GetChild (0);
		var car = Add (name, parent, start.position.x, 0, start.position.z).AddComponent<Way_Points> ();
		car.path = path;
		car.isCustomStart = true;
		car.objectToMoveTowards = start;
		car.speed = car.turnSpeed = 50;
		return car.gameObject;
	}

	static void Level (int? level) {
		if (level != null)
			PlayerPrefs.SetInt ("Level", level.Value);
		var hud = Add ("Hud Camera").AddComponent<HudCameraScript> ();
		hud.Truck = Add ("Truck");
		var traffic = Add ("Traffic");
		Car ("Car", traffic, Path ("Path", traffic, true, 40, 0, 50, 0, 50, 10, 40, 10));
		Car ("LION", traffic, Path ("Open Path", traffic, false, 60, 0, 60, 10, 60, 20)).AddComponent<Animation> ();
		var banner = Add ("Objective");
		Add ("Objective Text", banner).AddComponent<TextMesh> ();
		var fireControls = Add ("Fire Controls");
		// The stick lives under Fire Controls, so it takes presses only while that group is
		// active.
		var stick = Add ("JoyStick", fireControls, -80, -40, 0, 10);
		stick.AddComponent<JoyStick> ();
		Add ("FireButton", fireControls, 80, -40, 0, 5);
		fireControls.SetActive (false);
		var ladderControls = Add ("Ladder Controls");
		var ladder = ladderControls.AddComponent<ladderControl> ();
		ladder.moveJoystickObject = stick;
		ladder.lifter = Add ("Lifter", ladderControls, 60, -40, 0, 5);
		ladderControls.SetActive (false);
		var ladderTruck = Add ("Ladder Truck");
		ladderTruck.AddComponent<Rigidbody> ();
		var progressBar = ladderTruck.AddComponent<AnimationEventsScript> ().progressBar = Add ("Progress Bar", ladderTruck);
		progressBar.SetActive (false);
		ladderTruck.SetActive (false);
		Add ("Ladder");
		var fireBlast = Add ("Fire Blast");
		fireBlast.SetActive (false);

		// Each level's goals, in the order they are shown.
		var objectives = Add ("Objectives");
		objectives.tag = "Objectives";
		// Level N's goals go, hidden, under a child named Level N; these names are what arrive and
		// show look up.
		string[] levels = { "GasStation", "StartingPosition,RepairShop", "RepairShop,GasStation,StartingPosition", "Fire Stop,Blaze,LadderStop,LadderPlace" };
		for (int i = 0; i < levels.Length; i++) {
			var goals = Add ("Level " + (i + 1), objectives);
			foreach (var goal in levels [i].Split (','))
				Add (goal, goals);
			goals.SetActive (false);
		}
		// The blaze lies 30 degrees right of the water truck's first heading.
		var blaze = Find ("Blaze");
		// Game.Find falls back to inactive objects, so it finds Blaze though its level group is
		// hidden.
		blaze.tag = "fireStop";
		var explosion = Add ("explosion", blaze, 2.5f, 1, 8.66f, 1.5f);
		explosion.AddComponent<ParticleAnimator> ();

		var waterTruck = Add ("Water Truck").AddComponent<Goat> ();
		waterTruck.moveJoystickObject = stick;
		waterTruck.hudcamera = hud.gameObject;
		waterTruck.nozle = Add ("nozle", waterTruck.gameObject).transform;
		waterTruck.fireAnimator = new[] { Add ("Flames", blaze).AddComponent<ParticleAnimator> (), Add ("Smoke", blaze).AddComponent<ParticleAnimator> () };
		var water = waterTruck.waterParticles = Add ("Water", waterTruck.nozle.gameObject);
		water.AddComponent<Water> ().fireParticles = explosion;
		waterTruck.waterAudio = water.AddComponent<AudioSource> ();
		water.SetActive (false);
		waterTruck.gameObject.SetActive (false);

		// Objectives is wired last but before the first frame, so the Awake and Start of
		// TargetObjectives see all these fields.
		var targets = objectives.AddComponent<TargetObjectives> ();
		targets.objective = banner;
		targets.hudcameraplusmap = hud.gameObject;
		targets.waterTruck = waterTruck.gameObject;
		targets.fireControls = fireControls;
		targets.ladderControls = ladderControls;
		targets.laddertruck = ladderTruck;
		targets.FireBlast = fireBlast;
	}
}
