// Stand-in for the Unity engine (UnityEngine 4.x API): audio, animation and immediate-mode GUI keep their
// state only: nothing is heard or drawn. A clip plays for its length; a GUI button answers a click in its rect.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public bool mute;
		public float volume = 1f;
		public AudioRolloffMode rolloffMode;
		float startedAt = -1f;
		public readonly List<AudioClip> oneShots = new List<AudioClip>();
		public bool isPlaying { get { return startedAt >= 0f && clip != null && (loop || Time.time < startedAt + clip.length); } }
		public float time { get { return isPlaying ? Time.time - startedAt : 0f; } }
		public void Play() { startedAt = Time.time; }
		public void Stop() { startedAt = -1f; }
		public void PlayOneShot(AudioClip c) { oneShots.Add(c); }
		/// <summary>
		/// volumeScale is ignored here, unlike Unity, which scales the one-shot's volume by it.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale) { oneShots.Add(c); }
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public class AnimationState
	{
		public float speed = 1f;
		public float time;
		public float length = 1f;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				// An unknown name gets a new state in this stub, where Unity gives null.
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}
		public AnimationClip clip;
		public bool playAutomatically = true;
		public string playing;
		float startedAt = -1f;
		public bool isPlaying { get { return startedAt >= 0f && Time.time < startedAt + (clip != null ? clip.length : 1f); } }
		public bool Play() { return Play(clip != null ? clip.name : ""); }
		/// <summary>
		/// Always true here; Unity answers false when the named animation cannot be played.
		/// </summary>
		public bool Play(string name) { playing = name; startedAt = Time.time; return true; }
		public void Stop() { startedAt = -1f; }
		public void Rewind() { if (startedAt >= 0f) startedAt = Time.time; }
	}

	public class GUISkin : Object { }

	public enum EventType { MouseDown, MouseUp, Repaint, Layout }

	// OnGUI is sent once a frame, as a repaint.
	public class Event
	{
		public EventType type = EventType.Repaint;
		public static Event current = new Event();
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static GUISkin skin;
		public static void DrawTexture(Rect position, Texture image) { }
		public static bool Button(Rect position, string text)
		{
			Vector2 p = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			return Input.GetMouseButtonUp(0) && position.Contains(p);
		}
	}

	public enum CursorMode { Auto, ForceSoftware }
}
