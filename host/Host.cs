// The host: plays Unity's part for the game's scripts, and no more. It builds the scenes as blank
// objects (no art, no layout), runs the frames and passes on the player's commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Startup and each command share one sequence: the constructor builds scene 0 and runs a frame,
/// then every Run applies one command and advances one more frame. Because of this, a command's
/// effects show only after Awake, Start and Update have had that frame.
/// </summary>
public class Host {

	/// <summary>
	/// This is the build order. LoadLevel(string) maps a name to its index here, and Load uses the
	/// index: 0 is the splash, 1 is "main menui", and 2 to 4 are Map1 to Map3.
	/// </summary>
	public static readonly string[] Scenes = { "splash", "main menui", "Map1", "Map2", "Map3" };
	/// <summary>
	/// 0.05 s per frame is 20 frames a second, so "wait 1" is 20 frames and "wait 0.25" is 5.
	/// </summary>
	public const float FrameSeconds = 0.05f;

	// Inspector arrays, sized as the scripts index them.
	static readonly Dictionary<string, int> arraySizes = new Dictionary<string, int> {
		{ "chaptersObjs", 3 }, { "btnLockedObjs", 6 }, { "btnLockedObjs2", 6 }, { "btnLockedObjs3", 6 },
		{ "btnDoneObjs", 6 }, { "ticks", 2 }, { "cross", 2 }, { "s1", 13 }, { "weaponObjs", 5 }, { "weaponsAttributes", 5 },
	};
	/// <summary>
	/// The test is exact type equality, so a field of any other type, including a subclass of
	/// these, stays null.
	/// </summary>
	static readonly Type[] blankTypes = { typeof (GameObject), typeof (Text), typeof (Image), typeof (AudioSource) };
	// Buttons shown from the start; every other blank object (panels, popups, markers) starts hidden.
	static readonly string[] shownAtStart = { "nextBtnObj", "prevBtnObj", "EquipBtnObj", "soundOffButton" };
	// Main-target dinosaurs in each task's level: enough for that task in any season.
	static readonly int[] dinosPerTask = { 3, 5, 5, 8, 9, 13 };

	/// <summary>
	/// These are the live scene roots. Menu survives every later load, while map is replaced on
	/// each map load.
	/// </summary>
	GameObject splash, menu, map;

	/// <summary>
	/// Reset must come first so that a second Host, as each test makes, starts with no objects,
	/// timers or saved values. The levels and loader must be set before LoadLevel, which calls the
	/// loader at once. The frame then wakes and starts the splash scripts.
	/// </summary>
	public Host () {
		PlayerLoop.Reset ();
		Application.levels = Scenes;
		Application.loader = Load;
		Application.LoadLevel (0);
		PlayerLoop.Frame (FrameSeconds);
	}

	/// <summary>
	/// The loop ends at end of input or once Application.Quit has set quitting.
	/// </summary>
	public static void Main () {
		Host host = new Host ();
		string line;
		while (!Application.quitting && (line = Console.ReadLine ()) != null) {
			// Piped input is echoed so the transcript shows each command above its output.
			if (Console.IsInputRedirected) {
				Console.WriteLine ("> " + line);
			}
			host.Run (line);
		}
	}

	/// <summary>
	/// Runs one command, then one frame.
	/// </summary>
	public void Run (string line) {
		// A limit of 2 keeps everything after the first space as one argument. An empty line
		// leaves words[0] as "", so only the frame runs.
		string[] words = line.Trim ().Split (' ', 2);
		try {
			if (words [0] == "key") {
				// An unknown key name or a missing argument throws, which goes to the second
				// catch. The pressed key then holds only for the frame at the end, because Frame
				// clears Input.down.
				Input.Press (Enum.Parse<KeyCode> (words [1]));
			} else if (words [0] == "wait") {
				// Seconds are rounded to whole frames: "wait 9.5" gives 190 frames and "wait 0.01"
				// gives 0. The command's own frame follows, so "wait 1" advances 21 frames, which
				// is 1.05 s of game time.
				int frames = (int)Math.Round (float.Parse (words [1], CultureInfo.InvariantCulture) / FrameSeconds);
				for (int i = 0; i < frames; i++) {
					PlayerLoop.Frame (FrameSeconds);
				}
			} else if (words [0] == "aim") {
				// With no argument the aim clears, so every Raycast misses.
				Physics.aim = words.Length > 1 ? words [1] : null;
			} else if (words [0] == "show") {
				Show ();
			} else if (words [0] != "") {
				Call (words [0], words.Length > 1 ? words [1] : null);
			}
		} catch (TargetInvocationException e) {
			Debug.Log (e.InnerException);
		} catch (Exception e) {
			Console.WriteLine ("? " + e.Message);
			return;
		}
		PlayerLoop.Frame (FrameSeconds);
	}

	// Type.Method [argument]: as a button on the scene's object of that type would call it.
	static void Call (string command, string argument) {
		string[] name = command.Split ('.');
		Type type = typeof (Host).Assembly.GetType (name [0]);
		Component target = type == null ? null : GameObject.all.SelectMany (go => go.components).FirstOrDefault (type.IsInstanceOfType);
		if (target == null || name.Length != 2) {
			throw new ArgumentException ("no command or scene object: " + command);
		}
		// A method name with public overloads makes GetMethod throw AmbiguousMatchException, which
		// Run reports with "? ".
		MethodInfo method = type.GetMethod (name [1]) ?? throw new ArgumentException ("no public method " + command);
		// Every parameter receives the same argument, converted to that parameter's type. For
		// example, "MissionsManager.ChapterButtons 2" passes the int 2, while a missing argument
		// for a value-type parameter throws.
		object[] args = method.GetParameters ().Select (p => Convert.ChangeType (argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray ();
		method.Invoke (target, args);
	}

	/// <summary>
	/// Energy and moving dinosaurs print only while energymenager exists, that is, once a map is
	/// loaded. Sound lists sources on all objects, hidden ones included.
	/// </summary>
	void Show () {
		List<GameObject> active = GameObject.all.Where (go => go.activeInHierarchy).ToList ();
		Console.WriteLine ("state: " + (GameManager.Instance ? GameManager.Instance.mainstate.ToString () : "-"));
		if (energymenager.Instance) {
			Console.WriteLine ("energy: " + energymenager.Instance.playerenergy + "; moving: " + string.Join (", ", active
				.Where (go => go.GetComponent<Movement> ()?.isActive == true || go.GetComponent<BrontoScript> ()?.isMoving == true).Select (go => go.name)));
		}
		// Objects holding a Text, Image or AudioSource are left out here because texts and images
		// are listed below and sources under sound.
		Console.WriteLine ("active: " + string.Join (", ", active.Where (go => !go.components.Any (c => c is Text || c is Image || c is AudioSource)).Select (go => go.name)));
		// Empty texts are skipped, and black is flagged because the zoom switches the HUD texts to
		// black.
		foreach (Text text in active.Select (go => go.GetComponent<Text> ()).Where (t => t && t.text != "")) {
			Console.WriteLine ("  " + text.name + ": " + text.text + (text.color == Color.black ? " (black)" : ""));
		}
		foreach (Image image in active.Select (go => go.GetComponent<Image> ()).Where (i => i)) {
			Console.WriteLine ("  " + image.name + ": fill " + image.fillAmount.ToString ("0.###", CultureInfo.InvariantCulture));
		}
		List<AudioSource> sources = GameObject.all.Select (go => go.GetComponent<AudioSource> ()).Where (s => s).ToList ();
		Console.WriteLine ("sound: volume " + AudioListener.volume + "; playing: " + string.Join (" ", sources.Where (s => s.isPlaying).Select (s => s.name))
			+ "; muted: " + string.Join (" ", sources.Where (s => s.mute).Select (s => s.name)));
	}

	// Scene 0 is the splash; 1, the menu's UI and managers, which stay; 2 and on, one map a season.
	void Load (int index) {
		// DestroyNow is used rather than Destroy so the old map leaves GameObject.all at once.
		// Otherwise Find, which takes the first match, could return the old map's "dino1" instead
		// of the new one's.
		if (map) {
			map.DestroyNow ();
		}
		// AdsManager is a root of its own, so it outlives the splash. Loading index 0 again would
		// add a second one.
		if (index == 0) {
			splash = new GameObject (Scenes [0]);
			Add<Spl> (splash);
			new GameObject ("AdsManager").AddComponent<AdsManager> ();
			return;
		}
		if (splash) {
			splash.DestroyNow ();
		}
		// The menu is built once. Its managers stay alive through every map load and every return
		// to the menu.
		if (!menu) {
			menu = Menu ();
		}
		if (index > 1) {
			map = Map (index);
		}
	}

	static GameObject Menu () {
		GameObject root = new GameObject (Scenes [1]);
		Add<GameManager> (root);
		GUIManager gui = Add<GUIManager> (root);
		Add<ScoreManager> (root);
		Add<SoundManager> (root);
		Add<MissionsManager> (root);
		WeaponManager weapons = Add<WeaponManager> (root);
		// Add fills only blank object fields, so the int arrays are set here, one entry per weapon
		// 0 to 4. For weapon 0, a total of 30 rounds with a clip of 6 gives Gun.AmmoSet a clip of
		// 6 and (30 - 6) / 6 = 4 magazines.
		weapons.clipSizeGuns = new[] { 6, 8, 5, 10, 5 };
		weapons.clipPriceGuns = new[] { 20, 30, 40, 50, 60 };
		weapons.totalAmmoGuns = new[] { 30, 40, 25, 50, 25 };
		LevelManager level = Add<LevelManager> (root);
		Add<Guns> (root);
		// This reads text fields that the Add calls above have just filled with blanks, so it must
		// stay after them.
		gui.gamePlayTexts = new[] { level.killsTxt, level.timerTxt, gui.clipInGame, gui.magazinesInGame };
		return root;
	}

	static GameObject Map (int index) {
		GameObject root = new GameObject (Scenes [index]);
		Add<energymenager> (root);
		Add<AS_ActionCamera> (root);
		GunHanddle gunHanddle = Add<GunHanddle> (root);
		// Gun i deals 20 × (i + 1): gun 0 deals 20 and gun 4 deals 100.
		gunHanddle.guns = new Gun [5];
		for (int i = 0; i < gunHanddle.guns.Length; i++) {
			gunHanddle.guns [i] = Child (gunHanddle.gameObject, "guns[" + i + "]").AddComponent<Gun> ();
			gunHanddle.guns [i].damage = 20 * (i + 1);
		}
		SetMap setMap = Add<SetMap> (root);
		// Every task level starts hidden, and the names repeat in each level ("dino1" and so on).
		// GameObject.Find skips inactive objects, so it finds the zones of the one level that is
		// shown.
		setMap.levels = new GameObject [dinosPerTask.Length];
		for (int task = 0; task < dinosPerTask.Length; task++) {
			GameObject level = setMap.levels [task] = Child (setMap.gameObject, "levels[" + task + "]");
			level.SetActive (false);
			// Main targets are numbered from 1, so task index 0 holds dino1 to dino3. Both of each
			// one's zones walk.
			for (int n = 1; n <= dinosPerTask [task]; n++) {
				Target[] dino = Dino (level, "dino" + n, "dino" + n + " body", 100);
				dino [0].isMainTarget = true;
				Walk (dino [0], 2);
				Walk (dino [1], 2);
			}
			// The bronto gets no Movement. Its root carries BrontoScript instead, and both zones
			// are flagged onBronto.
			Target[] bronto = Dino (level, "bronto", "bronto body", 300);
			bronto [0].parentObj.AddComponent<BrontoScript> ();
			bronto [0].onBronto = bronto [1].onBronto = true;
			// Only the raptor's head walks. Its inner zone is the hostage.
			Target[] raptor = Dino (level, "raptor", "hostage", 100);
			raptor [1].isHostage = true;
			Walk (raptor [0], 2);
		}
		return root;
	}

	// A dinosaur: the root that a kill removes, its head zone, and an inner zone under the head.
	static Target[] Dino (GameObject level, string name, string inner, float health) {
		GameObject dino = Child (level, name);
		Target head = Child (dino, name + " head").AddComponent<Target> ();
		Target body = Child (head.gameObject, inner).AddComponent<Target> ();
		head.parentObj = body.parentObj = dino;
		head.health = body.health = health;
		body.isInner = true;
		return new[] { head, body };
	}

	/// <summary>
	/// Movement starts inactive. Once active, 20 units at this speed take about 10 s of frames
	/// before it reaches the player and starts biting.
	/// </summary>
	static void Walk (Target zone, float speed) {
		Movement movement = zone.gameObject.AddComponent<Movement> ();
		movement.speed = speed;
		movement.distance = 20;
	}

	// The script on an object of its own, with every inspector reference it reads set to a blank object.
	static T Add<T> (GameObject parent) where T : Component, new() {
		T script = Child (parent, typeof (T).Name).AddComponent<T> ();
		foreach (FieldInfo field in typeof (T).GetFields ()) {
			Type type = field.FieldType;
			// Fields that the script has already set, through an initializer or an earlier Add,
			// are kept.
			if (field.GetValue (script) != null) {
				continue;
			}
			// Array sizes are looked up by field name alone, so any script with a field called
			// "ticks" gets 2 blanks. Arrays whose names are not listed stay null.
			if (type.IsArray && arraySizes.TryGetValue (field.Name, out int size)) {
				Array array = Array.CreateInstance (type.GetElementType (), size);
				for (int i = 0; i < size; i++) {
					array.SetValue (Blank (script.gameObject, field.Name + "[" + i + "]", type.GetElementType ()), i);
				}
				field.SetValue (script, array);
			} else if (blankTypes.Contains (type)) {
				field.SetValue (script, Blank (script.gameObject, field.Name, type));
			}
		}
		return script;
	}

	/// <summary>
	/// The blank is a child named after the field, for example "btnLockedObjs[0]".
	/// </summary>
	static object Blank (GameObject parent, string name, Type type) {
		GameObject blank = Child (parent, name);
		if (type == typeof (GameObject)) {
			// A GameObject field gets the blank object itself, hidden unless its name is in
			// shownAtStart.
			blank.SetActive (shownAtStart.Contains (name));
			return blank;
		}
		// The component type is known only at run time, so the generic AddComponent is closed over
		// it by reflection.
		return typeof (GameObject).GetMethod ("AddComponent").MakeGenericMethod (type).Invoke (blank, null);
	}

	/// <summary>
	/// The new object registers in GameObject.all in its constructor. Once parented, its
	/// activeInHierarchy follows the parent's.
	/// </summary>
	static GameObject Child (GameObject parent, string name) {
		GameObject child = new GameObject (name);
		child.transform.parent = parent.transform;
		return child;
	}
}
