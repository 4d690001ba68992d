// Stand-in for the Unity engine (UnityEngine 4.x API): MonoBehaviour with coroutines and Invoke,
// and the yield instructions the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal string methodName;
		internal bool done;
		internal float waitUntil = -1f;
		internal Coroutine waitFor;
		internal WWW waitWww;

		// Runs the routine until it yields something to wait for, or ends; a step that throws is logged and ends the routine.
		internal void Step()
		{
			waitUntil = -1f; waitFor = null; waitWww = null;
			while (!done && stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); done = true; return; }
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
				// WaitForEndOfFrame, like null or any other value not tested here, only waits for
				// the next ResumeCoroutines pass in PlayerLoop.Frame, which comes after Update.
				// Unity resumes it after the frame is rendered.
				if (y is WaitForSeconds) waitUntil = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is Coroutine) waitFor = (Coroutine)y;
				else if (y is WWW) waitWww = (WWW)y;
				return;
			}
		}
		internal bool Ready
		{
			get
			{
				if (waitFor != null) return waitFor.done;
				if (waitWww != null) return waitWww.isDone;
				return Time.time >= waitUntil;
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		[NonSerialized] internal readonly List<KeyValuePair<string, float[]>> invokes = new List<KeyValuePair<string, float[]>>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Start(routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			System.Reflection.MethodInfo m = Messages.Find(GetType(), methodName);
			// A name with no matching method leaves m null and throws here, whereas Unity logs an
			// error and starts nothing.
			object[] args = m.GetParameters().Length == 1 ? new object[] { value } : new object[0];
			return Start((IEnumerator)m.Invoke(this, args), methodName);
		}
		Coroutine Start(IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { owner = this, methodName = name };
			c.stack.Push(routine);
			coroutines.Add(c);
			c.Step();
			if (c.done) coroutines.Remove(c);
			return c;
		}
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.methodName == methodName) { c.done = true; coroutines.Remove(c); }
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines) c.done = true;
			coroutines.Clear();
		}
		internal void ResumeCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || !c.Ready) continue;
				c.Step();
				if (c.done) coroutines.Remove(c);
				if (destroyed || !gameObject.activeInHierarchy) return;
			}
		}

		public void Invoke(string methodName, float time) { invokes.Add(new KeyValuePair<string, float[]>(methodName, new float[] { Time.time + time, -1f })); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add(new KeyValuePair<string, float[]>(methodName, new float[] { Time.time + time, repeatRate })); }
		public void CancelInvoke() { invokes.Clear(); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.Key == methodName); }
		internal void RunInvokes()
		{
			foreach (KeyValuePair<string, float[]> i in invokes.ToArray())
			{
				if (destroyed) return;
				if (Time.time < i.Value[0] || !invokes.Contains(i)) continue;
				if (i.Value[1] > 0f) i.Value[0] += i.Value[1];
				else invokes.Remove(i);
				Messages.Send(this, i.Key, null, false);
			}
		}

		internal override void SendDisable()
		{
			base.SendDisable();
			if (!gameObject.activeInHierarchy) StopAllCoroutines();
		}
	}
}
