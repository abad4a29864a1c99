// Stand-in for Unity's player loop: the frame driver that the host and the tests step.
// Each frame: Start, taps (OnMouseDown), Update, Invoke, coroutines, tweens, OnGUI, then Destroy and LoadLevel at its end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;

		internal static readonly List<GameObject> Objects = new List<GameObject>();
		static readonly List<KeyValuePair<float, Object>> destroys = new List<KeyValuePair<float, Object>>();
		internal static event Action Ticking;
		static bool loading;
		internal static int frameCount;
		internal static string pendingLevel;

		// The scene builder for Application.LoadLevel (the host's, or a test's); null: the level is only named.
		public static Action<string> SceneBuilder;
		public static readonly List<string> LevelsLoaded = new List<string>();
		public static readonly List<string> OpenedURLs = new List<string>();

		// A fresh process: no scene, no prefs, time 0
		public static void Reset()
		{
			Objects.Clear();
			destroys.Clear();
			LevelsLoaded.Clear();
			OpenedURLs.Clear();
			Ticking = null;
			pendingLevel = null;
			SceneBuilder = null;
			Time.time = 0;
			frameCount = 0;
			Input.Reset();
			PlayerPrefs.DeleteAll();
			AndroidJavaObject.Reset();
			ResetHooks?.Invoke();
		}

		// add-ons in this library that keep state per process (audio, tweens)
		internal static event Action ResetHooks;

		// Builds a scene as Unity loads one: every object and field first, then Awake on the active ones.
		public static void LoadScene(string levelName, Action build)
		{
			foreach (var go in Objects.ToList()) go.destroyed = true;
			Objects.Clear();
			Application.loadedLevelName = levelName;
			loading = true;
			try { build(); }
			finally { loading = false; }
			foreach (var go in Objects.ToList()) AwakeAll(go);
		}

		internal static void Register(GameObject go) { Objects.Add(go); }

		internal static void AwakeAll(GameObject go)
		{
			if (loading || !go.activeInHierarchy) return;
			foreach (var b in go.Behaviours.Where(b => !b.awoken))
			{
				b.awoken = true;
				b.Receive("Awake", null, false);
			}
			foreach (var child in go.transform.Children.ToList()) AwakeAll(child.gameObject);
		}

		internal static void DestroyLater(Object obj, float t) { destroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj)); }

		static IEnumerable<MonoBehaviour> Live()
		{
			return Objects.ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.Behaviours).Where(b => !b.destroyed);
		}

		public static void Frame()
		{
			frameCount++;
			Time.time += FrameTime;
			foreach (var b in Live().Where(b => b.enabled && !b.started).ToList())
			{
				b.started = true;
				b.Receive("Start", null, false);
			}
			var tapped = Input.BeginFrame();
			if (tapped != null && Physics.Hittable(tapped))
				foreach (var b in tapped.Behaviours) b.Receive("OnMouseDown", null, false);
			foreach (var b in Live().Where(b => b.enabled && b.started)) b.Receive("Update", null, false);
			foreach (var b in Live())
				foreach (var inv in b.invokes.Where(i => i.Key <= Time.time + 1e-4f).ToList())
				{
					b.invokes.Remove(inv);
					b.Receive(inv.Value, null, false);
				}
			foreach (var b in Objects.ToList().Where(o => !o.activeInHierarchy).SelectMany(o => o.Behaviours)) b.StopAllCoroutines();
			foreach (var b in Live())
				foreach (var co in b.coroutines.ToList())
					if (Ready(co)) Step(b, co);
			Ticking?.Invoke();
			GUI.Labels.Clear();
			foreach (var b in Live().Where(b => b.enabled && b.started)) b.Receive("OnGUI", null, false);
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			foreach (var d in destroys.Where(d => d.Key <= Time.time + 1e-4f).ToList())
			{
				destroys.Remove(d);
				d.Value.destroyed = true;
				var go = d.Value as GameObject;
				if (go != null) Objects.Remove(go);
				else ((Component)d.Value).gameObject.components.Remove((Component)d.Value);
			}
			if (pendingLevel == null) return;
			var level = pendingLevel;
			pendingLevel = null;
			LevelsLoaded.Add(level);
			LoadScene(level, () => SceneBuilder?.Invoke(level));
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

		public static void Seconds(float seconds) { Frames((int)Math.Ceiling(seconds / FrameTime - 1e-3)); }

		// A finger on the object: the touch begins next frame and ends the frame after.
		// Returns whether the ray hit it (active, collider enabled).
		public static bool Tap(GameObject obj)
		{
			bool hit = Physics.Hittable(obj);
			Input.pendingTap = obj;
			Frames(2);
			return hit;
		}

		public static bool Tap(string name)
		{
			return Tap(GameObject.Find(name) ?? Objects.First(o => o.name == name));
		}

		static bool Ready(Coroutine co)
		{
			if (co.done) return false;
			if (co.waitWww != null) return co.waitWww.isDone;
			if (co.waitCoroutine != null) return co.waitCoroutine.done;
			return frameCount > co.frame && Time.time + 1e-4f >= co.waitUntil;
		}

		// runs a coroutine up to its next yield
		internal static void Step(MonoBehaviour b, Coroutine co)
		{
			co.waitWww = null;
			co.waitCoroutine = null;
			co.waitUntil = 0;
			co.frame = frameCount;
			while (co.stack.Count > 0 && !co.done)
			{
				var top = co.stack.Peek();
				if (!top.MoveNext()) { co.stack.Pop(); continue; }
				var y = top.Current;
				if (y is WaitForSeconds) co.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is WWW) co.waitWww = (WWW)y;
				else if (y is Coroutine) co.waitCoroutine = (Coroutine)y;
				else if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				return;
			}
			co.done = true;
			b.coroutines.Remove(co);
		}
	}
}
