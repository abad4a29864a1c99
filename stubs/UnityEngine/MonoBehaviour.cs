// Stand-in for Unity's MonoBehaviour: messages by name (private methods too), coroutines and Invoke,
// run by the frame driver (Engine) as Unity's player loop runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal float waitUntil;
		internal WWW waitWww;
		internal Coroutine waitCoroutine;
		internal bool done;
		internal int frame;
	}

	public class MonoBehaviour : Behaviour
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal bool awoken, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal readonly List<KeyValuePair<float, string>> invokes = new List<KeyValuePair<float, string>>();

		internal MethodInfo Method(string methodName)
		{
			for (var t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				var m = t.GetMethod(methodName, Any | BindingFlags.DeclaredOnly);
				if (m != null) return m;
			}
			return null;
		}

		// SendMessage / Invoke / the engine's own calls (Awake, Start, Update ...)
		internal bool Receive(string methodName, object value, bool hasValue)
		{
			var m = Method(methodName);
			if (m == null) return false;
			var args = m.GetParameters().Length == 0 ? new object[0] : new[] { hasValue ? value : null };
			object result;
			try { result = m.Invoke(this, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (result is IEnumerator) StartCoroutine((IEnumerator)result);
			return true;
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine();
			co.stack.Push(routine);
			coroutines.Add(co);
			Engine.Step(this, co);
			return co;
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Method(methodName);
			var args = m.GetParameters().Length == 0 ? new object[0] : new[] { value };
			return StartCoroutine((IEnumerator)m.Invoke(this, args));
		}

		/// <summary>
		/// Internal here, so only the frame driver calls it; Unity's StopAllCoroutines is public
		/// and callable from scripts.
		/// </summary>
		internal void StopAllCoroutines()
		{
			foreach (var co in coroutines) co.done = true;
			coroutines.Clear();
		}

		public void Invoke(string methodName, float time)
		{
			invokes.Add(new KeyValuePair<float, string>(Time.time + time, methodName));
		}
	}
}
