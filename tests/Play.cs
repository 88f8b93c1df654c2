using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// Plays the scenes the way the program does: loaded through its Start, driven through its commands.
static class Play {
	public static void Start(string scene) {
		Engine.Reset();
		Program.Start(scene);
	}

	// Valley, past its begin dialog.
	public static GameObject Valley() {
		Start("Valley");
		Program.Run("press", "Jump");
		Program.Run("press", "Jump");
		return GameObject.FindGameObjectWithTag("player");
	}

	public static void Wait(float seconds) { Program.Run("wait", seconds.ToString(CultureInfo.InvariantCulture)); }

	public static string Text(string tag) { return GameObject.FindGameObjectWithTag(tag).GetComponent<Text>().text; }

	public static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }
}
