// Stand-in for the engine's player loop and scene loading, driven by the host program and the tests (UnityEngine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	/// <summary>
	/// The host registers scene builders with RegisterScene, then drives frames with Step or
	/// RunUntil, and Reset clears all the shared static lists between runs. Step waits out the
	/// target frame rate, advances Time, finishes async loads whose activation is allowed, calls
	/// the script messages by reflection in the engine's order, advances coroutines and due
	/// invokes, and destroys the objects queued during the frame only at its end. Scene loads and
	/// copies raise s_deferDepth, so Awake and OnEnable run from EndDefer only once the whole build
	/// is done.
	/// </summary>
	public static class EngineHost
	{
		internal class Invocation { public MonoBehaviour m_owner; public string m_name; public float m_at, m_repeat; }

		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> s_invokes = new List<Invocation>();
		internal static readonly List<Object> s_pendingDestroy = new List<Object>();
		internal static readonly List<AsyncOperation> s_loads = new List<AsyncOperation>();
		static readonly Dictionary<int, KeyValuePair<string, Action>> s_scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly Stopwatch s_clock = Stopwatch.StartNew();
		static double s_lastFrame;

		// While a scene or a copy is being built, Awake/OnEnable wait until it is whole.
		internal static int s_deferDepth;
		static readonly List<MonoBehaviour> s_deferred = new List<MonoBehaviour>();

		internal static double Now { get { return s_clock.Elapsed.TotalSeconds; } }

		public static bool IsQuitting { get; internal set; }

		public static void RegisterScene(int buildIndex, string name, Action build)
		{
			s_scenes[buildIndex] = new KeyValuePair<string, Action>(name, build);
		}

		// One frame: Start (once), FixedUpdate, Update, due invokes, coroutines, LateUpdate, OnGUI,
		// end-of-frame coroutines, then the objects destroyed during the frame go.
		public static void Step()
		{
			double wait = s_lastFrame + 1.0 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60) - Now;
			if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
			double now = Now;
			float delta = (float)Math.Min(now - s_lastFrame, 1 / 3.0); // the engine's largest step
			s_lastFrame = now;
			Time.deltaTime = delta * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;

			foreach (AsyncOperation op in s_loads.ToArray())
			{
				op.progress = 0.9f;
				if (!op.allowSceneActivation) continue;
				s_loads.Remove(op);
				Load(op.m_index, op.m_name);
				op.progress = 1;
				op.isDone = true;
			}

			MonoBehaviour[] live = s_behaviours.ToArray();
			foreach (MonoBehaviour b in live)
			{
				if (!Runs(b) || b.m_started) continue;
				b.m_started = true;
				IEnumerator routine = Call(b, "Start", null) as IEnumerator;
				if (routine != null) b.StartCoroutine(routine);
			}
			// Exactly one FixedUpdate per frame, on the frame's own delta; the engine instead runs
			// it on a fixed timestep, so a frame there may get none or several.
			foreach (MonoBehaviour b in live) if (Runs(b) && b.m_started) Call(b, "FixedUpdate", null);
			foreach (MonoBehaviour b in live) if (Runs(b) && b.m_started) Call(b, "Update", null);
			foreach (Invocation inv in s_invokes.ToArray())
			{
				if (Time.time < inv.m_at) continue;
				if (inv.m_repeat > 0 && !inv.m_owner.m_destroyed) inv.m_at += inv.m_repeat;
				else s_invokes.Remove(inv);
				if (!inv.m_owner.m_destroyed) Call(inv.m_owner, inv.m_name, null);
			}
			foreach (Coroutine c in s_coroutines.ToArray()) if (!c.m_done && !c.AtEndOfFrame && c.Ready) c.Advance();
			foreach (MonoBehaviour b in live) if (Runs(b) && b.m_started) Call(b, "LateUpdate", null);
			// One OnGUI call per frame; the engine can call OnGUI several times a frame, once per
			// GUI event such as layout, repaint and input.
			foreach (MonoBehaviour b in live) if (Runs(b) && b.m_started) Call(b, "OnGUI", null);
			foreach (Coroutine c in s_coroutines.ToArray()) if (!c.m_done && c.AtEndOfFrame) c.Advance();

			while (s_pendingDestroy.Count > 0)
			{
				Object[] doomed = s_pendingDestroy.ToArray();
				s_pendingDestroy.Clear();
				foreach (Object o in doomed) DestroyNow(o);
			}
			s_coroutines.RemoveAll(c => c.m_done);
			s_behaviours.RemoveAll(b => b.m_destroyed);
		}

		public static bool RunUntil(Func<bool> done, double timeoutSeconds)
		{
			double end = Now + timeoutSeconds;
			while (!done())
			{
				if (IsQuitting || Now > end) return false;
				Step();
			}
			return true;
		}

		// Everything goes (kept objects too), with the scenes, settings, quit flag and log callback.
		public static void Reset()
		{
			while (s_objects.Count > 0)
				foreach (GameObject go in s_objects.ToArray()) DestroyNow(go);
			s_behaviours.Clear(); s_coroutines.Clear(); s_invokes.Clear(); s_pendingDestroy.Clear(); s_loads.Clear();
			s_scenes.Clear(); s_deferred.Clear(); s_deferDepth = 0;
			IsQuitting = false;
			PlayerPrefs.DeleteAll();
			Resources.s_loaded.Clear();
			Application.loadedLevel = 0;
			Application.loadedLevelName = "";
			Application.s_logCallback = null;
			Time.timeScale = 1;
		}

		// The device suspends (true) or resumes (false) the application: OnApplicationPause to each
		// running behaviour.
		public static void Suspend(bool paused)
		{
			foreach (MonoBehaviour b in s_behaviours.ToArray())
				if (Runs(b)) Send(b, "OnApplicationPause", paused);
		}

		static bool Runs(MonoBehaviour b) { return !b.m_destroyed && b.m_enabled && b.m_awoken && b.gameObject.activeInHierarchy; }

		// Destroys the objects not kept by DontDestroyOnLoad and builds the scene the host registered
		// (an unregistered scene is empty). A name or an index (-1 = by name) picks the scene.
		internal static void Load(int index, string name)
		{
			KeyValuePair<string, Action> scene = default(KeyValuePair<string, Action>);
			foreach (var s in s_scenes) if (s.Key == index || (index < 0 && s.Value.Key == name)) { index = s.Key; scene = s.Value; }
			foreach (GameObject go in s_objects.ToArray()) if (go.transform.parent == null && !go.m_keepOnLoad) DestroyNow(go);
			Application.loadedLevel = index;
			Application.loadedLevelName = scene.Key ?? name ?? "";
			if (scene.Value == null) return;
			s_deferDepth++;
			try { scene.Value(); }
			finally { EndDefer(); }
		}

		internal static void EndDefer()
		{
			if (--s_deferDepth > 0) return;
			MonoBehaviour[] woken = s_deferred.ToArray();
			s_deferred.Clear();
			foreach (MonoBehaviour mb in woken) if (!mb.m_awoken) Wake(mb);
		}

		internal static void Added(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || !c.gameObject.m_live) return;
			s_behaviours.Add(mb);
			if (s_deferDepth > 0) s_deferred.Add(mb);
			else Wake(mb);
		}

		// Awake the first time its object is active, then OnEnable when enabled.
		static void Wake(MonoBehaviour mb)
		{
			if (mb.m_destroyed || !mb.gameObject.activeInHierarchy) return;
			if (!mb.m_awoken) { mb.m_awoken = true; Send(mb, "Awake", null); }
			if (mb.m_enabled && !mb.m_destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable", null);
		}

		// The object (and its children with activeSelf) just became active or inactive; going
		// inactive stops their coroutines.
		internal static void Activation(GameObject go, bool active)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_destroyed || !go.m_live) continue;
				if (active) { if (!(s_deferDepth > 0 && s_deferred.Contains(mb))) Wake(mb); }
				else
				{
					if (mb.m_awoken && mb.m_enabled) Send(mb, "OnDisable", null);
					mb.StopAllCoroutines();
				}
			}
			foreach (Transform child in go.transform.m_children.ToArray())
				if (child.gameObject.m_activeSelf) Activation(child.gameObject, active);
		}

		internal static void DestroyNow(Object o)
		{
			if (o == null) return;
			GameObject go = o as GameObject;
			Component c = o as Component;
			if (go != null)
			{
				Transform parent = go.transform.parent;
				DestroyTree(go, parent == null || parent.gameObject.activeInHierarchy);
				if (parent != null) parent.m_children.Remove(go.transform);
			}
			else if (c != null && !(c is Transform))
			{
				DestroyComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject.m_components.Remove(c);
			}
			else o.m_destroyed = true;
		}

		static void DestroyTree(GameObject go, bool active)
		{
			active &= go.m_activeSelf;
			foreach (Transform child in go.transform.m_children.ToArray()) DestroyTree(child.gameObject, active);
			foreach (Component c in go.m_components.ToArray()) DestroyComponent(c, active);
			go.m_destroyed = true;
			s_objects.Remove(go);
		}

		static void DestroyComponent(Component c, bool active)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.m_awoken)
			{
				if (active && mb.m_enabled) Send(mb, "OnDisable", null);
				Send(mb, "OnDestroy", null);
			}
			if (mb != null) mb.StopAllCoroutines();
			c.m_destroyed = true;
		}

		// Messages: the method of that name (any access, on the script's own type or the nearest
		// base below MonoBehaviour that has one; no parameter preferred, else one). Send tells
		// whether there was one.
		internal static bool Send(Component target, string name, object arg)
		{
			if (Find(target.GetType(), name) == null) return false;
			Call(target, name, arg);
			return true;
		}

		internal static object Call(Component target, string name, object arg)
		{
			MethodInfo m = Find(target.GetType(), name);
			if (m == null) return null;
			try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new object[] { arg }, null); }
			catch (Exception e) { Debug.LogException(e); return null; }
		}

		static MethodInfo Find(Type type, string name)
		{
			var key = (type, name);
			MethodInfo found;
			if (s_methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
					if (m.Name == name && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length == 0)) found = m;
			return s_methods[key] = found;
		}
	}
}
