// Stand-in for the game engine: time, input, saved settings, the application, and the visible parts
// (renderers, texts, sound, particles), which only keep their state.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Input {
		public static float GetAxis(string axisName) { return Engine.axes.TryGetValue(axisName, out float v) ? v : 0; }
		public static bool GetButton(string buttonName) { return Engine.held.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return Engine.up.Contains(buttonName); }
	}

	public enum CursorLockMode { None, Locked }

	public static class Cursor {
		public static CursorLockMode lockState { get; set; }
		public static bool visible { get; set; } = true;
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; } = "";
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }
		public static void Quit() { Engine.quitRequested = true; }
	}

	public static class Debug {
		/// <summary>
		/// Draws nothing in this stub, while Unity draws the ray in the scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
	}

	public class Material : Object {
		public Material(string name) { this.name = name; }
	}

	public class Renderer : Component {
		public Material material;
	}

	public class TextMesh : Component {
		public string text;
	}

	public class CanvasRenderer : Component {
		float alpha = 1;
		public void SetAlpha(float alpha) { this.alpha = alpha; }
		public float GetAlpha() { return alpha; }
	}

	public class AudioSource : Component {
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying never turns false again here, while in Unity it does when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	// Alive for duration seconds from its first frame.
	public class ParticleSystem : Component {
		public float duration = 1;
		float end = float.PositiveInfinity;
		void Start() { end = Time.time + duration; }
		public bool IsAlive() { return Time.time < end; }
	}
}
