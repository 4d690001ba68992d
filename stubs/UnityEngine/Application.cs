// Stand-in for the Unity engine (UnityEngine 4.x API): Application (scenes by build order, kept in the
// plain settings file BuildSettings.txt shipped with the game), Resources, PlayerPrefs, Screen,
// QualitySettings, TextAsset and WWW (local files).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum SystemLanguage { English, French, German, Italian, Spanish, Unknown }

	public static class Application
	{
		static List<string> scenes;
		static string pendingLevel;
		static string persistentPath;
		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get; private set; } = "";
		/// <summary>
		/// Stays English unless set, unlike Unity, which reports the operating system's language.
		/// </summary>
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int targetFrameRate;
		public static bool quitRequested;
		public static readonly List<string> openedUrls = new List<string>();
		// The host's part of a load: builds the objects the named scene holds, before OnLevelWasLoaded.
		public static Action<string> sceneContent;

		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static string persistentDataPath
		{
			get { return persistentPath ?? dataPath; }
			// Unlike Unity, where this path is read-only, setting it here creates the folder and
			// reloads PlayerPrefs from its PlayerPrefs.txt.
			set { persistentPath = value; Directory.CreateDirectory(value); PlayerPrefs.Reload(); }
		}

		// The build order: one scene name a line.
		public static List<string> Scenes
		{
			get
			{
				if (scenes == null)
				{
					scenes = new List<string>();
					foreach (string line in File.ReadAllLines(Path.Combine(dataPath, "BuildSettings.txt")))
						if (line.Trim().Length > 0 && !line.StartsWith("#")) scenes.Add(line.Trim());
				}
				return scenes;
			}
		}

		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= Scenes.Count) { Debug.LogError("Level " + index + " couldn't be loaded"); return; }
			pendingLevel = Scenes[index];
		}
		public static void LoadLevel(string name)
		{
			if (!Scenes.Contains(name)) { Debug.LogError("Level '" + name + "' couldn't be loaded"); return; }
			pendingLevel = name;
		}

		// The load happens at the end of the frame: what is not DontDestroyOnLoad goes, OnLevelWasLoaded is sent.
		internal static void FinishLoad()
		{
			if (pendingLevel == null) return;
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in GameObject.all.ToArray())
				if (go.transform.parentRef == null && !go.dontDestroyOnLoad && !go.destroyed) go.DestroyNow();
			loadedLevel = Scenes.IndexOf(name);
			loadedLevelName = name;
			Time.timeSinceLevelLoad = 0f;
			Debug.Log("Loaded scene " + name);
			if (sceneContent != null) sceneContent(name);
			foreach (GameObject go in GameObject.all.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).isLive) Messages.Send(c, "OnLevelWasLoaded", loadedLevel, true);
		}

		// Starts the game at a scene as if the engine had just loaded it (the host's part), or at the first one.
		public static void StartAt(string name)
		{
			loadedLevel = Scenes.IndexOf(name);
			loadedLevelName = name;
			if (sceneContent != null) sceneContent(name);
		}

		internal static void ResetState()
		{
			pendingLevel = null;
			loadedLevel = 0;
			loadedLevelName = "";
			quitRequested = false;
			openedUrls.Clear();
			sceneContent = null;
			systemLanguage = SystemLanguage.English;
		}

		/// <summary>
		/// The address is only recorded, and Quit only sets quitRequested, where Unity opens the
		/// browser or closes the player.
		/// </summary>
		public static void OpenURL(string url) { openedUrls.Add(url); }
		public static void Quit() { quitRequested = true; }
	}

	public sealed class TextAsset : Object
	{
		public TextAsset() { }
		public TextAsset(string text) { this.text = text; }
		public string text { get; internal set; }
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// Puts a prefab (or any asset) into the asset table under its Resources path. A GameObject put in
		// is taken out of the scene: it gets no messages and is not found; Instantiate makes live copies.
		public static void Add(string path, Object asset)
		{
			GameObject go = asset as GameObject;
			if (go != null) MarkAsset(go.transform);
			assets[path] = asset;
		}
		static void MarkAsset(Transform t)
		{
			t.gameObject.isAsset = true;
			GameObject.all.Remove(t.gameObject);
			foreach (Transform c in t.children) MarkAsset(c);
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			Object found;
			if (assets.TryGetValue(path, out found)) return type.IsInstanceOfType(found) ? found : null;
			string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? "");
			if ((type == typeof(Object) || type == typeof(TextAsset)) && Directory.Exists(dir))
				foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
					if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(path))
						return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			if (type == typeof(Object) && path.StartsWith("Audio/")) type = typeof(AudioClip);
			// A texture or audio clip with no asset behind it gives a blank placeholder here,
			// unlike Unity, which gives null.
			if (type == typeof(AudioClip) || type == typeof(Texture2D) || type == typeof(Texture))
				return Placeholder(path, type);
			return null;
		}
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		// Missing art (textures, audio clips) is a blank placeholder named as asked.
		static Object Placeholder(string path, Type type)
		{
			Object o = type == typeof(AudioClip) ? new AudioClip() : (Object)new Texture2D(1, 1);
			o.name = Path.GetFileName(path);
			return o;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null) Reload();
				return values;
			}
		}
		internal static void Reload()
		{
			values = new Dictionary<string, string>();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
			}
		}
		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values) lines.Add(Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value));
			File.WriteAllLines(FilePath, lines);
		}
		public static void SetString(string key, string value) { Values[key] = value; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return Values.ContainsKey(key) && int.TryParse(Values[key], out v) ? v : defaultValue; }
		public static void DeleteAll() { Values.Clear(); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1024 by 768, unlike Unity, which reports the real screen size.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
		public static bool fullScreen;
		public static int sleepTimeout;
		public static bool showCursor = true;
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class QualitySettings
	{
		static int level = 3;
		public static int vSyncCount = 1;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
	}

	// Reads local files (a path or a file:// address); nothing else is reachable.
	public sealed class WWW
	{
		public string text { get; private set; }
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		/// <summary>
		/// The file is read in the constructor, so a request is always done at once, unlike Unity's
		/// background loading.
		/// </summary>
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		/// <summary>
		/// A blank 1 by 1 texture whatever the file holds, unlike Unity, which decodes the image.
		/// </summary>
		public Texture2D texture { get { return error == null ? new Texture2D(1, 1) : null; } }
		/// <summary>
		/// The version is ignored and nothing is cached, unlike Unity.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public WWW(string url)
		{
			string path = url != null && url.StartsWith("file://") ? url.Substring(7) : url;
			try
			{
				bytes = File.ReadAllBytes(path);
				text = System.Text.Encoding.UTF8.GetString(bytes);
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
			{
				error = "Couldn't open file " + path;
				text = "";
			}
		}
	}
}
