// Stand-in for the Unity engine: the player loop that the host and the tests call to run frames.
// Each frame advances Time by a fixed step (one physics step) and sends Start, FixedUpdate, Update, Invoke,
// coroutines, LateUpdate and OnGUI, then carries out the destroys and the scene load asked for during the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		public static float step = 0.02f;
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();

		internal static void ScheduleDestroy(Object o, float when) { destroys.Add(new KeyValuePair<Object, float>(o, when)); }

		public static void Frame()
		{
			Time.deltaTime = step;
			Time.time += step;
			Time.timeSinceLevelLoad += step;
			Input.BeginFrame();
			List<MonoBehaviour> scripts = LiveScripts();
			foreach (MonoBehaviour m in scripts)
				if (m.isLive && !m.started) { m.started = true; Messages.Send(m, "Start", null, false); }
			foreach (MonoBehaviour m in scripts)
				if (m.isLive && m.started) Messages.Send(m, "FixedUpdate", null, false);
			foreach (MonoBehaviour m in scripts)
				if (m.isLive && m.started) Messages.Send(m, "Update", null, false);
			foreach (MonoBehaviour m in LiveScripts(true)) m.RunInvokes();
			foreach (MonoBehaviour m in LiveScripts()) m.ResumeCoroutines();
			foreach (MonoBehaviour m in scripts)
				if (m.isLive && m.started) Messages.Send(m, "LateUpdate", null, false);
			foreach (MonoBehaviour m in scripts)
				if (m.isLive && m.started) Messages.Send(m, "OnGUI", null, false);
			Input.EndFrame();
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
				if (Time.time >= d.Value) { destroys.Remove(d); Object.DestroyImmediate(d.Key); }
			Application.FinishLoad();
			if (Application.quitRequested && !quitSent)
			{
				quitSent = true;
				foreach (MonoBehaviour m in LiveScripts())
					if (m.isLive) Messages.Send(m, "OnApplicationQuit", null, false);
			}
		}
		static bool quitSent;

		public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }
		public static void Seconds(float seconds) { Frames((int)Math.Ceiling(seconds / step)); }

		static List<MonoBehaviour> LiveScripts(bool includeInactive = false)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in GameObject.all.ToArray())
			{
				if (!includeInactive && !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
					if (c is MonoBehaviour && !c.destroyed) list.Add((MonoBehaviour)c);
			}
			return list;
		}

		// Everything back to a fresh start: no objects, time zero, first scene, no input, no assets put in.
		public static void Reset()
		{
			foreach (GameObject go in GameObject.all.ToArray()) go.dontDestroyOnLoad = false;
			foreach (GameObject go in GameObject.all.ToArray()) if (go.transform.parentRef == null) go.DestroyNow();
			GameObject.all.Clear();
			destroys.Clear();
			quitSent = false;
			Time.time = Time.deltaTime = Time.timeSinceLevelLoad = 0f;
			Application.ResetState();
			Input.Reset();
			Resources.assets.Clear();
			Camera.ResetCameras();
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Debug
	{
		public static readonly List<string> logs = new List<string>();
		public static bool echo;
		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogError(object message) { Write("Error: " + message); }
		// How the engine reports a script's exception: logged, and the game goes on.
		public static void LogException(Exception exception) { Write("Exception: " + exception); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		static void Write(string s)
		{
			logs.Add(s);
			if (echo) Console.WriteLine(s);
		}
	}
}
