using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

[CollectionDefinition("Game")]
public class GameCollection { }

// Every test starts from a fresh engine and fresh game statics, with its own save folder.
[Collection("Game")]
public abstract class GameTest : IDisposable
{
	protected readonly string saveDir;

	protected GameTest()
	{
		PlayerLoop.Reset();
		Debug.logs.Clear();
		ResetGameStatics();
		UnityEngine.Random.InitState(1);
		saveDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Application.persistentDataPath = saveDir;
	}

	// A script's exception is logged by the engine and the game goes on: a test in which one was logged fails.
	public void Dispose()
	{
		PlayerLoop.Reset();
		if (Directory.Exists(saveDir)) Directory.Delete(saveDir, true);
		string exception = Debug.logs.Find(l => l.StartsWith("Exception: "));
		Assert.True(exception == null, exception);
	}

	// The game keeps its state in statics: each is set back to what it held when the game started.
	static List<KeyValuePair<FieldInfo, object>> initialStatics;

	protected static void ResetGameStatics()
	{
		if (initialStatics == null)
		{
			initialStatics = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Type t in typeof(LogicManager).Assembly.GetTypes())
			{
				if (t.IsGenericTypeDefinition) continue;
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) initialStatics.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
			}
		}
		foreach (KeyValuePair<FieldInfo, object> s in initialStatics) s.Key.SetValue(null, Copy(s.Value));
	}

	// Collections are copied so that a test's changes don't reach the kept start values.
	static object Copy(object value)
	{
		if (value is Array) return ((Array)value).Clone();
		if (value is IList && value.GetType().IsGenericType)
		{
			IList copy = (IList)Activator.CreateInstance(value.GetType());
			foreach (object o in (IList)value) copy.Add(o);
			return copy;
		}
		if (value is IDictionary && value.GetType().IsGenericType)
		{
			IDictionary copy = (IDictionary)Activator.CreateInstance(value.GetType());
			foreach (DictionaryEntry e in (IDictionary)value) copy.Add(e.Key, e.Value);
			return copy;
		}
		return value;
	}

	protected static void Frames(int n) { PlayerLoop.Frames(n); }
	protected static void Seconds(float s) { PlayerLoop.Seconds(s); }

	// The pointer over an object as a camera shows it.
	protected static void Point(GameObject go, Camera camera) { Input.mousePosition = camera.WorldToScreenPoint(go.transform.position); }

	// A click on an object as the player makes it: the pointer over it, the button down for a frame, then up.
	protected static void Click(GameObject go) { Click(go, Camera.main); }
	protected static void Click(GameObject go, Camera camera)
	{
		Input.mousePosition = camera.WorldToScreenPoint(go.transform.position);
		Input.Press(0);
		Frames(1);
		Input.Release(0);
		Frames(1);
	}

	protected static Camera GuiCamera { get { return GameObject.Find("_GUI_camera").camera; } }

	// Picks up an inventory item with the pointer, holds it while moving onto a scene object, and lets go there.
	protected static void Drag(GameObject item, GameObject target)
	{
		Point(item, GuiCamera);
		Input.Press(0);
		Seconds(0.3f);
		Point(target, Camera.main);
		Frames(3);
		Input.Release(0);
		Frames(1);
	}
}
