// Stand-in for the Unity engine's services and components (UnityEngine): input, application,
// screen, camera, 3D and 2D physics queries, renderers, audio, animator, gizmos, player prefs,
// WWW file loads and Resources. No rendering, sound or physics simulation: values are stored and
// queries answered from the colliders' boxes; contacts come from the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, LeftArrow, RightArrow, UpArrow, DownArrow,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		KeypadPlus, KeypadMinus, LeftControl, RightControl, LeftShift, RightShift, Delete
	}

	/// <summary>Held keys and buttons set by the host; Down and Up last one frame.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly bool[] mouse = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
		public static Vector3 mousePosition;
		static float wheel;

		public static void SetKey(KeyCode k, bool pressed)
		{
			if (pressed && held.Add(k)) down.Add(k);
			if (!pressed && held.Remove(k)) up.Add(k);
		}
		public static void SetMouseButton(int b, bool pressed)
		{
			if (pressed && !mouse[b]) mouseDown[b] = true;
			if (!pressed && mouse[b]) mouseUp[b] = true;
			mouse[b] = pressed;
		}
		/// <summary>The wheel delta of the next frame.</summary>
		public static void SetWheel(float d) { wheel = d; }
		internal static void Clear()
		{
			held.Clear();
			mousePosition = Vector3.zero;
			for (int i = 0; i < 3; i++) mouse[i] = false;
			EndFrame();
		}
		internal static void EndFrame()
		{
			down.Clear(); up.Clear(); wheel = 0f;
			for (int i = 0; i < 3; i++) mouseDown[i] = mouseUp[i] = false;
		}
		public static bool GetKey(KeyCode k) { return held.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return up.Contains(k); }
		public static bool GetMouseButton(int b) { return mouse[b]; }
		public static bool GetMouseButtonDown(int b) { return mouseDown[b]; }
		public static bool GetMouseButtonUp(int b) { return mouseUp[b]; }
		public static float GetAxis(string axis) { return axis == "Mouse ScrollWheel" ? wheel : 0f; }
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static bool quitting;
		/// <summary>Set by the environment variable UNITY_PERSISTENT_DATA_PATH.</summary>
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Path.GetTempPath(), "unity-persistent");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static int loadedLevel { get { return Engine.activeScene; } }
		public static void Quit()
		{
			quitting = true;
			Engine.Broadcast("OnApplicationQuit");
		}
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static float dpi = 160f;
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	/// <summary>Orthographic only.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public static Camera main
		{
			get
			{
				return Engine.Objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera")
					.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}
		public static Camera current { get { return main; } }
		float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 o = ScreenToWorldPoint(p);
			return new Ray(new Vector3(o.x, o.y, transform.position.z), Vector3.forward);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	/// <summary>Sized to the sprite when added beside a SpriteRenderer, else 1x1x1.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override void Added()
		{
			var sr = GetComponent<SpriteRenderer>();
			if (sr != null && sr.sprite != null) size = new Vector3(sr.sprite.rect.width / sr.sprite.pixelsPerUnit, sr.sprite.rect.height / sr.sprite.pixelsPerUnit, 0.2f);
		}
	}

	public static class Physics
	{
		/// <summary>The nearest enabled BoxCollider on an active object along a ray towards +z.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = ~(1 << 2))
		{
			hit = default(RaycastHit);
			float best = float.MaxValue;
			foreach (var go in Engine.Objects.Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0).ToList())
				foreach (var b in go.components.OfType<BoxCollider>())
				{
					if (!b.enabled) continue;
					Vector3 s = Vector3.Scale(b.size, b.transform.lossyScale) / 2f;
					Vector3 c = b.transform.position;
					s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
					if (ray.origin.x < c.x - s.x || ray.origin.x > c.x + s.x || ray.origin.y < c.y - s.y || ray.origin.y > c.y + s.y) continue;
					float d = c.z - s.z - ray.origin.z;
					if (c.z + s.z < ray.origin.z || d > maxDistance) continue;
					d = Math.Max(d, 0f);
					if (d < best)
					{
						best = d;
						hit = new RaycastHit { transform = b.transform };
					}
				}
			return best < float.MaxValue;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		internal virtual bool Overlaps(Vector2 p, float r) { return false; }
		protected Vector2 Center { get { return transform.position; } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override bool Overlaps(Vector2 p, float r)
		{
			Vector3 s = transform.lossyScale;
			float hx = Math.Abs(size.x * s.x) / 2f, hy = Math.Abs(size.y * s.y) / 2f;
			Vector2 c = Center;
			float dx = Math.Max(Math.Abs(p.x - c.x) - hx, 0f), dy = Math.Max(Math.Abs(p.y - c.y) - hy, 0f);
			return dx * dx + dy * dy <= r * r;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override bool Overlaps(Vector2 p, float r)
		{
			float rr = radius * Math.Abs(transform.lossyScale.x) + r;
			return (p - Center).sqrMagnitude <= rr * rr;
		}
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	public static class Physics2D
	{
		internal static HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		public static void IgnoreLayerCollision(int a, int b, bool ignore = true)
		{
			if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
			else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
		}
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = ~0)
		{
			return Engine.Objects.Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0)
				.SelectMany(o => o.components.OfType<Collider2D>()).FirstOrDefault(c => c.enabled && c.Overlaps(point, radius));
		}
	}

	/// <summary>No simulation: forces are recorded.</summary>
	public class Rigidbody2D : Component
	{
		public Vector2 lastForce;
		public void AddForce(Vector2 force) { lastForce = force; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public float pixelsPerUnit = 100f;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			return new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit };
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool enabled = true;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
	}

	/// <summary>Stores parameters; triggers stay set until read by the test or host.</summary>
	public class Animator : Behaviour
	{
		public Dictionary<string, object> parameters = new Dictionary<string, object>();
		public HashSet<string> triggers = new HashSet<string>();
		public void SetBool(string n, bool v) { parameters[n] = v; }
		public bool GetBool(string n) { return parameters.TryGetValue(n, out var v) && (bool)v; }
		public void SetTrigger(string n) { triggers.Add(n); }
	}

	/// <summary>Keeps the lines of the last OnDrawGizmos pass.</summary>
	public static class Gizmos
	{
		public static List<(Vector3 from, Vector3 to)> lines = new List<(Vector3, Vector3)>();
		public static void DrawLine(Vector3 from, Vector3 to) { lines.Add((from, to)); }
	}

	/// <summary>Kept in a file under Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (var line in File.ReadAllLines(FilePath))
						{
							int t = line.IndexOf('\t');
							if (t > 0) values[Uri.UnescapeDataString(line.Substring(0, t))] = Uri.UnescapeDataString(line.Substring(t + 1));
						}
				}
				return values;
			}
		}
		static void Set(string key, string v)
		{
			Values[key] = v;
			File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
		}
		/// <summary>Forgets what was read, so the next read comes from the file (a new run).</summary>
		public static void Reload() { values = null; }
		public static void SetInt(string key, int v) { Set(key, "i" + v); }
		public static void SetFloat(string key, float v) { Set(key, "f" + v.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string v) { Set(key, "s" + v); }
		public static int GetInt(string key, int d = 0) { return Values.TryGetValue(key, out var v) && v[0] == 'i' ? int.Parse(v.Substring(1)) : d; }
		public static float GetFloat(string key, float d = 0f)
		{
			return Values.TryGetValue(key, out var v) && v[0] == 'f' ? float.Parse(v.Substring(1), System.Globalization.CultureInfo.InvariantCulture) : d;
		}
		public static string GetString(string key, string d = "") { return Values.TryGetValue(key, out var v) && v[0] == 's' ? v.Substring(1) : d; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
	}

	/// <summary>file:// addresses only; the texture's size comes from the PNG header.</summary>
	/// <summary>The file is read in the background: until isDone, and after Dispose, texture is the 8x8 placeholder.</summary>
	public class WWW : IDisposable
	{
		public string url;
		Task<byte[]> load;
		public WWW(string url)
		{
			this.url = url;
			string path = url.StartsWith("file:///") ? url.Substring(8) : url.StartsWith("file://") ? url.Substring(7) : url;
			if (!path.StartsWith("/") && File.Exists("/" + path)) path = "/" + path;
			load = Task.Run(() => File.Exists(path) ? File.ReadAllBytes(path) : new byte[0]);
		}
		public bool isDone { get { return load == null || load.IsCompleted; } }
		public void Dispose() { load = null; }
		public Texture2D texture
		{
			get
			{
				byte[] data = load != null && load.IsCompleted ? load.Result : new byte[0];
				if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
					return new Texture2D(BigEndian(data, 16), BigEndian(data, 20)) { name = Path.GetFileNameWithoutExtension(url) };
				return new Texture2D(8, 8);
			}
		}
		static int BigEndian(byte[] d, int i) { return d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3]; }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>Serves the text files of the Resources folder copied beside the program.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == path);
			return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
		}
	}
}
