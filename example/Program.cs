// The start: does the engine's part of running the game. It registers the scenes, loads Menu and plays
// frames of 0.02 s from the commands read on standard input, one a line (see README.md), printing
// what is on screen after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// Length of every frame in seconds; wait turns its seconds into frames with it.
	/// </summary>
	const float dt = 0.02f;
	/// <summary>
	/// These are the only names that press, hold and release accept, and the only axis names that
	/// axis accepts; any other name is reported as unknown.
	/// </summary>
	static readonly string[] buttons = { "Jump", "Cancel", "Fire1" }, axes = { "Horizontal", "Vertical", "Mouse X", "Mouse Y" };
	/// <summary>
	/// The object of the last hover. It gets OnMouseExit at the next hover, and State prints its
	/// text colour.
	/// </summary>
	static GameObject hovered;

	public static void Main() {
		Start("Menu");
		string line;
		// Stops at the end of input, or once Application.Quit has set quitRequested during a
		// frame.
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null) {
			// Splits at the first space only, so the argument keeps its own spaces, as in "axis
			// Mouse X 0.5".
			string[] words = line.Trim().Split(' ', 2);
			if (words[0] == "" || words[0].StartsWith("#")) continue;
			// A command that Run rejects plays no frame, and the line is echoed after "unknown: ".
			Console.WriteLine(Run(words[0], words.Length > 1 ? words[1] : "") ? State() : "unknown: " + line);
		}
	}

	// Loads the scene and plays its first frame.
	public static void Start(string scene) {
		Scenes.Register();
		Application.LoadLevel(scene);
		// LoadLevel only queues the scene. This frame builds it at its end, and the next frame
		// runs its Awake, Start and first updates, which leaves Time.time at 0.04.
		Engine.Frame(dt);
		Engine.Frame(dt);
	}

	public static bool Run(string command, string arg) {
		GameObject o = GameObject.Find(arg);
		// An axis argument splits at its last space: "Mouse X 0.5" gives the axis "Mouse X" and
		// the value 0.5.
		int space = arg.LastIndexOf(' ');
		if (command is "press" or "hold" or "release" && !buttons.Contains(arg)
			|| command == "axis" && (space < 0 || !axes.Contains(arg[..space]))) return false;
		switch (command) {
			case "click":
				Button b = o ? o.GetComponent<Button>() : null;
				if (!b) return false;
				// A locked button still counts as a known command and plays a frame, but its
				// listeners are not called.
				if (b.interactable) b.onClick.Invoke();
				break;
			case "hover":
				if (!o) return false;
				if (hovered) hovered.SendMessage("OnMouseExit");
				hovered = o;
				o.SendMessage("OnMouseEnter");
				// Only the nearest object up the parent chain that has a pointer-enter handler
				// gets the event.
				for (Transform t = o.transform; t; t = t.parent) {
					if (t.GetComponent<IPointerEnterHandler>() is IPointerEnterHandler h) {
						h.OnPointerEnter(new PointerEventData());
						break;
					}
				}
				break;
			case "press":
				// The button is held for one frame. After the release, the common frame below sees
				// it through GetButtonUp.
				Engine.Press(arg);
				Engine.Frame(dt);
				Engine.Release(arg);
				break;
			case "hold":
				Engine.Press(arg);
				break;
			case "release":
				Engine.Release(arg);
				break;
			case "axis":
				Engine.SetAxis(arg[..space], float.Parse(arg[(space + 1)..], CultureInfo.InvariantCulture));
				break;
			case "wait":
				// Plays one frame fewer than the rounded count, because the common frame below
				// adds the last one: wait 1 gives 50 frames, and wait 0 still plays one.
				for (int n = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / dt); n > 1; n--) Engine.Frame(dt);
				break;
			default:
				return false;
		}
		// A scene that has just loaded plays its first frame before it is shown.
		string level = Application.loadedLevelName;
		Engine.Frame(dt);
		// Reloading the scene already shown keeps the same name, so that load gets no extra frame.
		if (Application.loadedLevelName != level) Engine.Frame(dt);
		return true;
	}

	static string State() {
		string s = Application.loadedLevelName + " t=" + Time.time.ToString("F2");
		if (Application.loadedLevelName == "Menu") {
			// Only active objects are found, so this picks the panel that is shown, trying the
			// start panel first.
			GameObject panel = GameObject.FindGameObjectWithTag("menustart") ?? GameObject.FindGameObjectWithTag("menucampaign");
			s += " panel=" + panel.name;
			foreach (Transform c in panel.transform) {
				if (c.GetComponent<Button>() is Button b && c.gameObject.activeSelf) s += " " + c.name + (b.interactable ? "" : "(locked)");
				// Label has no Button, so it is printed through the text of its first child
				// instead.
				if (c.name == "Label") s += " label=" + TextOf(c);
			}
			if (hovered && hovered.GetComponent<Text>() is Text t) s += string.Format(" {0}=({1:F2}, {2:F2}, {3:F2})", hovered.name, t.color.r, t.color.g, t.color.b);
		} else {
			// Drops the four-letter "text" suffix, so whitesoldiertext prints as whitesoldier.
			foreach (string tag in new[] { "whitesoldiertext", "whitebasetext", "redsoldiertext", "redbasetext", "healthtext" })
				s += " " + tag[..^4] + "=" + GameObject.FindGameObjectWithTag(tag).GetComponent<Text>().text;
			foreach (string tag in new[] { "dialogbegin", "dialogwin", "dialoglose" }) {
				GameObject l = GameObject.FindGameObjectWithTag(tag);
				if (l) s += " dialog=\"" + l.GetComponent<Text>().text + "\"";
			}
			foreach (GameObject b in GameObject.FindGameObjectsWithTag("base"))
				s += " " + b.name + "=" + b.GetComponent<FactionObject>().getFactionName() + " '" + b.GetComponent<BaseController>().text.text + "'";
			GameObject p = GameObject.FindGameObjectWithTag("player");
			s += " player=" + (p ? p.transform.position.ToString() : "dead");
		}
		return s;
	}

	static string TextOf(Transform t) {
		// Returns the text of the first child only; an object without children gives an empty
		// string.
		foreach (Transform child in t) return child.GetComponent<Text>().text;
		return "";
	}
}
