// Stand-in for the Unity engine (UnityEngine.dll), which cannot run here and no registry serves:
// time, input, levels, saved settings, the web, the GUI, animation and sound, with only the members
// the game's scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { C, E, M, R, Escape, LeftShift, Return, KeypadEnter }

	public static class Input
	{
		internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		internal static Vector3 mouse;

		public static Vector3 mousePosition => mouse;

		static string Name(KeyCode key) => key switch
		{
			KeyCode.Escape => "escape",
			KeyCode.LeftShift => "left shift",
			KeyCode.Return => "return",
			KeyCode.KeypadEnter => "enter",
			_ => key.ToString().ToLowerInvariant(),
		};

		public static bool GetKey(string name) => held.Contains(name);
		public static bool GetKey(KeyCode key) => GetKey(Name(key));
		public static bool GetKeyDown(string name) => down.Contains(name);
		public static bool GetKeyDown(KeyCode key) => GetKeyDown(Name(key));
		public static bool GetKeyUp(string name) => up.Contains(name);
		/// <summary>
		/// Button names are read as key names, where Unity looks them up in the Input Manager's
		/// axes.
		/// </summary>
		public static bool GetButton(string name) => GetKey(name);
		public static bool GetButtonDown(string name) => GetKeyDown(name);
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static string dataPath => Host.DataPath;

		// After the frame, as Unity's.
		public static void LoadLevel(string name) => Host.pendingLevel = name;
		public static void LoadLevel(int index) => Host.pendingLevel = Host.SceneName(index);
		public static void Quit() => Host.Quit = true;
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed sizes unless a script assigns them, where in Unity they are read-only.
		/// </summary>
		public static int width = 1024, height = 768;
		public static bool showCursor = true;
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Print(message?.ToString());
	}

	// Kept in a file in the data folder, so a second start sees what the first stored.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string File => Path.Combine(Application.dataPath, "PlayerPrefs.txt");

		static Dictionary<string, string> Values => values ??= System.IO.File.Exists(File)
			? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		static void Set(string key, string value)
		{
			Values[key] = value;
			// Writes the whole file on each change, where Unity keeps changes in memory until
			// PlayerPrefs.Save or the application quits.
			System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "\t" + p.Value));
		}

		internal static void Forget() => values = null;

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string v) ? v : defaultValue;
		public static void SetString(string key, string value) => Set(key, value);
	}

	// A real HTTP GET.
	public sealed class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task request;
		string body, failure;

		public WWW(string url) { request = Fetch(url); }

		async Task Fetch(string url)
		{
			try
			{
				using HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false);
				body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
				if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
		}

		internal void Wait() => request.Wait();
		/// <summary>
		/// Blocks until the request ends, where Unity's WWW does not block.
		/// </summary>
		public string data { get { Wait(); return body; } }
		public string error { get { Wait(); return failure; } }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal bool done;
	}

	public class Texture : Object { }

	// Missing art is a blank texture with a name.
	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	[Serializable]
	public sealed class GUIStyleState
	{
		public Color textColor;
	}

	[Serializable]
	public sealed class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
	}

	// Each frame's labels are kept in Host.Drawn for the host to read.
	public static class GUI
	{
		public static Color color = Color.white;

		static void Draw(string what)
		{
			if (what != null) Host.Drawn.Add(what);
		}

		public static void Label(Rect position, string text, GUIStyle style) => Draw(text);
		public static void Label(Rect position, Texture image) => Draw(image ? image.name : null);
		public static void DrawTexture(Rect position, Texture image) => Label(position, image);

		public static string TextField(Rect position, string text, int maxLength)
		{
			foreach (char c in Host.typed) text = c == '\b' ? text.Substring(0, Math.Max(0, text.Length - 1)) : text + c;
			Host.typed = "";
			if (text.Length > maxLength) text = text.Substring(0, maxLength);
			Draw(text);
			return text;
		}

		public static bool Button(Rect position, string text)
		{
			Draw(text);
			// Reports a click only when the host has set clicked to this exact caption, whatever
			// the position, where Unity tests the mouse against the rectangle.
			if (Host.clicked != text) return false;
			Host.clicked = null;
			return true;
		}
	}

	public enum WrapMode { Once = 1, Loop = 2 }

	public enum AnimationBlendMode { Blend, Additive }

	public sealed class AnimationState
	{
		public WrapMode wrapMode;
		public int layer;
		public float speed = 1;
		public AnimationBlendMode blendMode;
	}

	// Keeps which clip plays, for the host to read with IsPlaying.
	public sealed class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		/// <summary>
		/// An unknown name makes a new state, where Unity returns null.
		/// </summary>
		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState();

		public bool Play(string name)
		{
			// Always succeeds, where Unity returns false when the clip cannot play.
			playing = name;
			return true;
		}

		public void CrossFade(string name) => playing = name;
		/// <summary>
		/// Switches at once and ignores the fade length.
		/// </summary>
		public void CrossFade(string name, float fadeLength) => playing = name;
		public void Stop() => playing = null;
		public bool IsPlaying(string name) => playing == name;
	}

	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float time;
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = clip;

		// Time runs while playing, and the clip stops at its end.
		internal void Advance(float seconds)
		{
			if (!isPlaying) return;
			time += seconds;
			if (time >= clip.length) isPlaying = false;
		}
	}

	public sealed class Light : Behaviour
	{
		public float intensity = 1;
	}

	public sealed class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public sealed class MeshRenderer : Component { }
}
