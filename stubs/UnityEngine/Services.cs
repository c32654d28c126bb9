// Stand-in for the Unity engine's services (not the engine): GUI, input, levels, PlayerPrefs,
// resources, sound, animation, physics and the log. Nothing is rendered or played: each writes a
// line or records what it did.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class Texture : Object {}
	public class AudioClip : Object {}
	public class AnimationClip : Object {}
	public class AndroidJavaObject {}
	public class AndroidJavaClass : AndroidJavaObject {}
	public enum KeyCode { Escape }
	public enum PlayMode { StopAll }
	public enum AndroidActivityIndicatorStyle { Large }

	public class GUIStyle {
		public string name;
	}

	public class GUISkin : Object {
		public GUIStyle[] customStyles;
	}

	public static class GUI {
		public static GUISkin skin;
		public static void DrawTexture(Rect position, Texture image) => Engine.drawn.Add(image?.name + " " + position);

		public static bool Button(Rect position, string text, GUIStyle style) {
			Engine.drawn.Add("button " + style.name + " " + position);
			return Engine.tap is (float x, float y) && position.Contains(x, y);
		}
	}

	public static class Screen {
		public static int width => 800;
		public static int height => 480;
	}

	public static class Input {
		public static bool GetKeyDown(KeyCode key) => Engine.key == key;
	}

	public static class Application {
		public static void LoadLevel(int index) {
			if (index >= 0 && index < Engine.levels.Count) Engine.pending = index;
			else Debug.Log("Error: level " + index + " is not in the build");
		}

		public static void LoadLevel(string name) {
			int index = Engine.levels.FindIndex(l => l.name == name);
			if (index < 0) Debug.Log("Error: level '" + name + "' is not in the build");
			else LoadLevel(index);
		}

		public static void OpenURL(string url) => Debug.Log("Open URL " + url);

		public static void Quit() {
			Debug.Log("Quit");
			Engine.quit = true;
		}
	}

	public static class PlayerPrefs {
		public static Dictionary<string, string> prefs;
		static Dictionary<string, string> Prefs => prefs ??= !File.Exists("PlayerPrefs.txt") ? new Dictionary<string, string>()
			: File.ReadLines("PlayerPrefs.txt").Where(l => l.Contains('=')).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);

		public static int GetInt(string key, int defaultValue) =>
			Prefs.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
		public static string GetString(string key, string defaultValue) => Prefs.TryGetValue(key, out string v) ? v : defaultValue;
		public static void SetInt(string key, int value) => Prefs[key] = value.ToString();
		public static void Save() => File.WriteAllLines("PlayerPrefs.txt", Prefs.Select(p => p.Key + "=" + p.Value));
	}

	public static class Resources {
		static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static Object Load(string path) =>
			Directory.Exists(folder) && Directory.GetFiles(folder, path + ".*").Length > 0 ? new Texture { name = path } : null;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
			Engine.lines.Add(message?.ToString());
		}

		/// <summary>
		/// Draws nothing in this stub, unlike Unity, which draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) {}
	}

	public static class Gizmos {
		public static Color color;
		/// <summary>
		/// Draws nothing in this stub, unlike Unity, which draws the sphere in the Scene view.
		/// </summary>
		public static void DrawWireSphere(Vector3 center, float radius) {}
	}

	public static class Handheld {
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) => Debug.Log("Activity indicator style " + style);
		public static void StartActivityIndicator() => Debug.Log("Activity indicator started");
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public void Play() => Debug.Log("Sound " + clip?.name + " on " + gameObject.name);
		public void PlayOneShot(AudioClip clip, float volume) => Debug.Log("Sound " + clip?.name + " at volume " + volume);
	}

	public class Animation : Behaviour {
		public string playing;

		public void Play(string animation, PlayMode mode) {
			if (animation != playing) Debug.Log(gameObject.name + " plays " + animation);
			playing = animation;
		}

		/// <summary>
		/// The fade length is ignored and the clip switches at once. Unity blends the clips over
		/// fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength, PlayMode mode) => Play(animation, mode);
	}

	public class Collider : Component {
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Rigidbody : Component {
		/// <summary>
		/// Nothing in this stub moves a body by its velocity, unlike Unity's physics.
		/// </summary>
		public Vector3 velocity;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public struct LayerMask {
		public int value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public static class Physics {
		/// <summary>The nearest collider in the mask that the segment enters; one holding the start is skipped.</summary>
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) {
			Vector3 d = end - start;
			float nearest = 2;
			hitInfo = new RaycastHit();
			foreach (Collider c in Engine.Active<Collider>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0)) {
				Vector3 f = start - c.transform.position;
				float a = Vector3.Dot(d, d), b = 2 * Vector3.Dot(f, d), k = Vector3.Dot(f, f) - c.radius * c.radius, disc = b * b - 4 * a * k;
				if (k <= 0 || disc < 0) continue;
				float t = (-b - (float)Math.Sqrt(disc)) / (2 * a);
				if (t >= 0 && t <= 1 && t < nearest) {
					nearest = t;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}
	}
}
