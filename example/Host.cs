/*
 * Reads commands one per line, from each file named on the command line in turn or, with no
 * arguments, from standard input. Each command is echoed and dispatched by its first word. Scene
 * lines build objects and components by reflection, input lines set tilt, axes, joystick and taps
 * on PlayerLoop, contact lines deliver hits and triggers, and "run" advances the loop in frames of
 * a sixtieth of a second. "show" and "state" print what the scripts did. Paths made by "object"
 * lines are kept so later lines can name them, and Reset forgets them along with the loop's
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Plays the engine's and the player's part: lays out the level from scene files, runs the player
/// loop, and feeds the player's input and the contacts, one command a line.
/// </summary>
public static class Host {
	/// <summary>
	/// Full path given to "object" (e.g. "UI/Panel") to the object made for it, parents included;
	/// Find looks here before searching the scene by name.
	/// </summary>
	static readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

	public static void Main(string[] args) {
		// Keeps int.Parse in Prefs and the health figure printed by State independent of the
		// machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		if (args.Length == 0)
			for (string line; (line = Console.ReadLine()) != null;)
				Run(line);
		foreach (string path in args)
			RunFile(path);
	}

	public static void RunFile(string path) {
		foreach (string line in File.ReadLines(path))
			Run(line);
	}

	public static void Reset() {
		PlayerLoop.Clear();
		objects.Clear();
	}

	public static void Run(string line) {
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#"))
			return;
		// The "> " echo puts each command above the output it causes.
		Console.WriteLine("> " + line);
		// A name with spaces is written in quotes.
		string[] words = Regex.Matches(line, "(\"[^\"]*\"|\\S)+").Select(m => m.Value.Replace("\"", "")).ToArray();
		// A command with too few words, a bad number or a missing object throws here and is
		// printed as "cannot WORD: message", and the next line still runs.
		try {
			switch (words[0]) {
			case "prefs": Prefs(words); break;
			// Any word other than android or iphone selects the desktop player.
			case "platform": Application.platform = words[1] == "android" ? RuntimePlatform.Android : words[1] == "iphone" ? RuntimePlatform.IPhonePlayer : RuntimePlatform.LinuxPlayer; break;
			case "object": MakeObject(words); break;
			case "tilt": PlayerLoop.Tilt(new Vector3(Number(words[1]), Number(words[2]), Number(words[3]))); break;
			case "axes": PlayerLoop.SetAxis("Horizontal", Number(words[1])); PlayerLoop.SetAxis("Vertical", Number(words[2])); break;
			case "stick": case "release": Stick(words); break;
			case "tap": PlayerLoop.Tap(); break;
			case "click": Find(words[1]).SendMessage("OnClick"); break;
			// The optional fourth word is parsed as a float; MonoBehaviour.Call converts it to the
			// receiving method's parameter type.
			case "send": Find(words[1]).SendMessage(words[2], words.Length > 3 ? Number(words[3]) : null); break;
			case "hit": PlayerLoop.Collide(Find(words[1]), Find(words[2])); break;
			case "trigger": PlayerLoop.Trigger(Find(words[1]), Find(words[2])); break;
			// Seconds times 60, rounded, gives the frame count: from time zero "run 0.5" runs 30
			// frames, which hold 25 physics steps of 0.02 s. Zero or negative runs nothing.
			case "run": for (int frame = (int)Math.Round(Number(words[1]) * 60); frame > 0; frame--) PlayerLoop.Frame(1f / 60); break;
			case "show": Show(words[1]); break;
			case "state": State(); break;
			default: Console.WriteLine("unknown command: " + words[0]); break;
			}
		} catch (Exception e) {
			Console.WriteLine("cannot " + words[0] + ": " + e.Message);
		}
	}

	static float Number(string text) {
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static void Prefs(string[] words) {
		// Each word after "prefs" is NAME=VALUE, e.g. "prefs episode=2 level=3". An unknown name
		// throws after the earlier pairs are already set.
		foreach (string[] pair in words.Skip(1).Select(w => w.Split('='))) {
			int value = int.Parse(pair[1]);
			if (pair[0] == "episode") UserPrefs.currentEpisode = value;
			else if (pair[0] == "level") UserPrefs.currentLevel = value;
			else if (pair[0] == "controls") UserPrefs.accelerometerFactor = value;
			else if (pair[0] == "vehicle") UserPrefs.currentVehicle = value;
			else throw new ArgumentException("no pref " + pair[0]);
		}
	}

	// A path made by a scene file, or the name of an active object that a script made.
	public static GameObject Find(string path, bool destroyed = false) {
		// Paths made by "object" come first, so an inactive object made there can still be found;
		// otherwise the first active object with that name.
		GameObject found = objects.TryGetValue(path, out GameObject made) ? made : GameObject.Find(path);
		// The cast catches a missing object; the second test uses the engine's equality, where a
		// destroyed object equals null, so a destroyed one is returned only when destroyed is
		// true.
		if ((object)found == null || found == null && !destroyed)
			throw new ArgumentException("no object " + path);
		return found;
	}

	// The object and its missing parents along the path.
	static GameObject Make(string path) {
		if (objects.TryGetValue(path, out GameObject made))
			return made;
		// "A/B/C" names the object "C" and makes or reuses "A/B" and then "A" as its parents; a
		// path with no slash, or only a leading one, gets no parent.
		int slash = path.LastIndexOf('/');
		made = new GameObject(path.Substring(slash + 1));
		if (slash > 0)
			made.transform.parent = Make(path.Substring(0, slash)).transform;
		return objects[path] = made;
	}

	/// <summary>
	/// Words after the path are applied left to right: tag=T, at=x,y,z, inactive, a type name to
	/// add that component, or Type.field=value. A component must be added before its fields are
	/// set, or GetComponent gives null and the assignment throws.
	/// </summary>
	static void MakeObject(string[] words) {
		GameObject made = Make(words[1]);
		foreach (string word in words.Skip(2)) {
			// The limit of 2 keeps any further '=' inside the value.
			string[] pair = word.Split('=', 2);
			if (pair[0] == "tag")
				made.tag = pair[1];
			else if (pair[0] == "at") {
				float[] at = pair[1].Split(',').Select(Number).ToArray();
				made.transform.localPosition = new Vector3(at[0], at[1], at[2]);
			} else if (word == "inactive")
				made.SetActive(false);
			else if (pair.Length == 1)
				made.AddComponent(TypeNamed(word));
			else {
				string[] member = pair[0].Split('.');
				Component component = made.GetComponent(TypeNamed(member[0]));
				// Only public instance fields are found; an unknown field name makes the next line
				// throw.
				FieldInfo field = component.GetType().GetField(member[1]);
				field.SetValue(component, Value(field.FieldType, pair[1]));
			}
		}
	}

	static Type TypeNamed(string name) {
		// Looks in the assembly holding FishController, first under the name as given, then in the
		// UnityEngine namespace, so "Rigidbody" needs no prefix.
		return typeof(FishController).Assembly.GetType(name) ?? typeof(FishController).Assembly.GetType("UnityEngine." + name)
			?? throw new ArgumentException("no type " + name);
	}

	// As the engine's inspector sets a field.
	static object Value(Type type, string text) {
		// Items are comma-separated and each is converted by the element type, so
		// "TutorialContoller.panels=UI/Move,UI/Attack" gives an array of two objects.
		if (type.IsArray) {
			string[] items = text.Split(',');
			Array array = Array.CreateInstance(type.GetElementType(), items.Length);
			for (int i = 0; i < items.Length; i++)
				array.SetValue(Value(type.GetElementType(), items[i]), i);
			return array;
		}
		// References are resolved when the line runs, so the object named must come from an
		// earlier line.
		if (type == typeof(GameObject))
			return Find(text);
		if (type == typeof(Transform))
			return Find(text).transform;
		if (type == typeof(Texture))
			return new Texture { name = text };
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	static void Stick(string[] words) {
		// Needs an active object tagged JoyStick that carries the joystick; otherwise the null
		// reference is caught in Run.
		EasyMobileJoystick stick = GameObject.FindGameObjectWithTag("JoyStick").GetComponent<EasyMobileJoystick>();
		stick.isJoyStickAlive = words[0] == "stick";
		stick.position = stick.isJoyStickAlive ? new Vector2(Number(words[1]), Number(words[2])) : new Vector2(0, 0);
	}

	static void Show(string path) {
		// A destroyed object prints "destroyed" instead of failing; a path never made still
		// throws.
		GameObject shown = Find(path, true);
		if (shown == null) {
			Console.WriteLine(path + ": destroyed");
			return;
		}
		Transform transform = shown.transform;
		// Position and angles are world values.
		string line = path + ": at " + transform.position + ", euler " + transform.eulerAngles + ", parent " + (transform.parent == null ? "none" : transform.parent.name)
			+ (shown.activeInHierarchy ? ", active" : ", inactive");
		Rigidbody body = shown.rigidbody;
		if (body != null)
			line += ", velocity " + body.velocity + (body.useGravity ? ", gravity" : "");
		Animator animator = shown.GetComponent<Animator>();
		if (animator != null)
			line += ", animator " + animator;
		Renderer renderer = shown.GetComponent<Renderer>();
		if (renderer != null && renderer.material.mainTexture != null)
			line += ", texture " + renderer.material.mainTexture.name;
		UILabel label = shown.GetComponent<UILabel>();
		if (label != null)
			line += ", text \"" + label.text + "\"";
		Console.WriteLine(line);
	}

	static void State() {
		// Instance makes a GameManager if the scene has none.
		GameManager manager = SingeltonBase<GameManager>.Instance;
		GameObject bar = GameObject.FindGameObjectWithTag("HealthBar");
		// The table stays null until filled, which prints "-"; the 1-based prefs index it, so
		// episode 2, level 3 reads [1, 2].
		int[,] food = Constants.totalFoodPerLevel;
		Console.WriteLine("state " + manager.GetCurrentGameState() + ", coins " + manager.coins
			+ ", health " + (bar == null ? "-" : bar.transform.localScale.x.ToString("0.##"))
			+ ", food left " + (food == null ? "-" : food[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1].ToString())
			+ ", tutorial step " + TutorialContoller.step);
	}
}
