// Stand-in for the Unity engine (see README.md): time, input, screen, the recorded GUI, levels and
// the web page, the log, animation, audio, particles and render settings.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Time, input, screen, GUI, level, log, animation, audio and settings types that the test
	/// levels drive.
	/// </summary>
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		public static Vector3 mousePosition => Engine.MousePosition;
		/// <summary>
		/// An axis that has no value set reads 0 here, whereas Unity raises an error for an axis
		/// that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) => Engine.Axes.TryGetValue(axisName, out float value) ? value : 0;
		public static bool GetButton(string buttonName) => Engine.Buttons.Contains(buttonName);
		public static bool GetKeyDown(KeyCode key) => Engine.KeysDown.Contains(key);
	}

	public static class Screen
	{
		public static int width = 800, height = 600;
		public static bool showCursor = true;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	// A blank placeholder for art.
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class GUIContent
	{
		public string text;
		public Texture image;

		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
	}

	// There is no renderer: each call is recorded for the frame.
	public static class GUI
	{
		internal static void Record(string kind, Rect position, string text) => Engine.Gui.Add(new GuiCall(kind, position, text));

		// The click goes to the first control under it.
		static bool Clicked(Rect position)
		{
			if (!(Engine.click is Vector3 c) || !position.Contains(c)) return false;
			Engine.click = null;
			return true;
		}

		public static void Box(Rect position, string text) => Record("Box", position, text);
		/// <summary>
		/// The content's image is dropped here; Unity draws it in the box.
		/// </summary>
		public static void Box(Rect position, GUIContent content) => Record("Box", position, content.text);
		public static void Label(Rect position, string text) => Record("Label", position, text);
		public static void DrawTexture(Rect position, Texture image) => Record("DrawTexture", position, "");

		public static string TextArea(Rect position, string text)
		{
			// Returns the text exactly as given; in Unity it returns what the player has typed.
			Record("TextArea", position, text);
			return text;
		}

		public static bool Button(Rect position, string text)
		{
			Record("Button", position, text);
			return Clicked(position);
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			Vector3? at = Engine.click;
			if (Clicked(position)) value = leftValue + (at.Value.x - position.x) / position.width * (rightValue - leftValue);
			value = Math.Clamp(value, Math.Min(leftValue, rightValue), Math.Max(leftValue, rightValue));
			Record("HorizontalSlider", position, value.ToString("0.###"));
			return value;
		}
	}

	public static class GUILayout
	{
		public static void Label(string text) => GUI.Record("Label", default, text);
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) => Engine.pendingLevel = name;

		// Calls to the web page that hosts the game are recorded; no page answers.
		public static void ExternalEval(string script) => Engine.PageCalls.Add(script);

		public static void ExternalCall(string functionName, params object[] args) =>
			Engine.PageCalls.Add(functionName + "(" + string.Join(", ", args.Select(a => a is string s ? "\"" + s + "\"" : a)) + ")");
	}

	public static class Debug
	{
		public static void Log(object message) => Write(message + "");
		public static void LogError(object message) => Write("Error: " + message);
		/// <summary>
		/// Writes a log line here; Unity draws the line in the Scene view and logs nothing.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) => Write("DrawLine " + start + " " + end);

		static void Write(string line)
		{
			Engine.Log.Add(line);
			Console.WriteLine(line);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AnimationState
	{
		public float speed = 1, length = 1;
		internal double started = double.NaN;

		internal AnimationState Copy() => (AnimationState)MemberwiseClone();
	}

	// A clip plays from Play or Blend until its length has passed at its speed.
	public class Animation : Component
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// <summary>
		/// An unknown name makes a new state with length 1 here, where Unity gives null for a clip
		/// the Animation does not have.
		/// </summary>
		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState();

		public void Play(string animation)
		{
			foreach (var s in states.Values) s.started = double.NaN;
			this[animation].started = Engine.time;
		}

		public void Blend(string animation)
		{
			if (!IsPlaying(animation)) this[animation].started = Engine.time;
		}

		public bool IsPlaying(string name) => (Engine.time - this[name].started) * this[name].speed < this[name].length;

		internal override Component Copy()
		{
			var copy = (Animation)base.Copy();
			copy.states = states.ToDictionary(s => s.Key, s => s.Value.Copy());
			return copy;
		}
	}

	public class AudioSource : Component
	{
		public float pitch = 1, volume = 1;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Stays playing until Stop is called; in Unity a clip that does not loop stops by itself
		/// at its end.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings
	{
		public static QualityLevel currentLevel = QualityLevel.Good;
	}
}
