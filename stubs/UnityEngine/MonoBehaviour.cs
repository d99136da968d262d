// Stand-in for Unity's engine: MonoBehaviour (coroutines) and what a coroutine yields.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator it;
		internal string name;
		internal bool done;
		internal int kind, frame; // kind: 0 next frame, 1 seconds, 2 end of frame, 3 a nested coroutine
		internal double until;
		internal Coroutine waiter;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal Action update, late;

		// runs to the first yield at once
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.Method(GetType(), methodName);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Engine.StartRoutine(this, (IEnumerator)m.Invoke(this, Engine.Args(m, value)), methodName);
		}
		public void StopCoroutine(string methodName) { Engine.Stop(this, methodName); }
		public void StopAllCoroutines() { Engine.Stop(this, null); }

		public static void print(object message) { Debug.Log(message); }
	}
}
