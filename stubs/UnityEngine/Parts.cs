// Stand-in for the Unity engine's parts: camera, physics bodies and colliders, renderers and
// materials, assets, Resources, PlayerPrefs, and an audio source that prints what plays: the audio device.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>
		/// Fixed at 1 until set, while Unity's camera derives its aspect from the screen or
		/// viewport.
		/// </summary>
		public float aspect = 1;
		public float orthographicSize = 5;
		// The enabled camera tagged MainCamera.
		public static Camera main { get { return Engine.objects.Where(go => go.activeInHierarchy && go.CompareTag("MainCamera")).Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); } }
	}

	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { public Vector2 center, size; }
	public class BoxCollider : Behaviour { }
	public class Rigidbody2D : Component { public Vector2 velocity; }

	public class Renderer : Behaviour
	{
		private Material _material;
		// Each renderer has a material of its own.
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public Sprite sprite;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class Material : Object
	{
		private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();
		public void SetFloat(string property, float value) { _properties[property] = value; }
		public float GetFloat(string property) { return _properties.TryGetValue(property, out object v) ? (float)v : 0; }
		public void SetColor(string property, Color value) { _properties[property] = value; }
		// A colour the shader was not given is white.
		public Color GetColor(string property) { return _properties.TryGetValue(property, out object v) ? (Color)v : Color.white; }
		public void SetTexture(string property, Texture2D value) { _properties[property] = value; }
	}

	public class Sprite : Object { public Texture2D texture; }

	// A blank texture.
	public class Texture2D : Object
	{
		public readonly int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class TextAsset : Object { public string text; }

	public static class Resources
	{
		// The file at that path under Resources/ in the build output, whatever its extension.
		public static Object Load(string path)
		{
			// Every matching file is read as text and returned as a TextAsset, while Unity's
			// Resources.Load returns the stored asset in its own type, such as a prefab or
			// texture.
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
		}
	}

	// Kept in a file of the working folder, so that a second launch remembers.
	public static class PlayerPrefs
	{
		private const string FILE = "PlayerPrefs.txt";
		private static Dictionary<string, string> _values;

		private static Dictionary<string, string> values
		{
			get
			{
				if (_values == null)
					_values = File.Exists(FILE) ? File.ReadAllLines(FILE).Select(line => line.Split('=', 2)).ToDictionary(kv => kv[0], kv => kv[1]) : new Dictionary<string, string>();
				return _values;
			}
		}

		private static string get(string key) { return values.TryGetValue(key, out string value) ? value : null; }
		private static void set(string key, IConvertible value)
		{
			values[key] = value.ToString(CultureInfo.InvariantCulture);
			// The whole file is rewritten on each set, while Unity writes its preferences on
			// PlayerPrefs.Save or on quitting.
			File.WriteAllLines(FILE, values.Select(kv => kv.Key + "=" + kv.Value));
		}

		public static int GetInt(string key, int defaultValue = 0) { string v = get(key); return v == null ? defaultValue : int.Parse(v); }
		public static float GetFloat(string key, float defaultValue = 0) { string v = get(key); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { return get(key) ?? defaultValue; }
		public static void SetInt(string key, int value) { set(key, value); }
		public static void SetFloat(string key, float value) { set(key, value); }
		public static void SetString(string key, string value) { set(key, value); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); File.Delete(FILE); }
	}

	public class AudioClip : Object { }

	// The audio device: it prints what plays, pauses and stops.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		private bool _paused;

		private void say(string what) { Debug.Log("[audio] " + what + " " + clip.name); }
		public void Play() { isPlaying = true; _paused = false; say("play"); }
		public void Pause() { if (isPlaying) say("pause"); _paused = isPlaying; isPlaying = false; }
		public void UnPause() { if (_paused) Play(); }
		public void Stop() { if (isPlaying || _paused) say("stop"); isPlaying = _paused = false; }
	}
}
