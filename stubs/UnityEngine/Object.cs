// Stand-in for the engine's Object, the base of every engine object (UnityEngine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string m_name;
		internal bool m_destroyed;

		public string name
		{
			get { return this is Component ? ((Component)this).gameObject.name : m_name; }
			set { if (this is Component) ((Component)this).gameObject.name = value; else m_name = value; }
		}

		// As the engine does: a destroyed object compares equal to null and converts to false.
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		// Destroy takes effect at the end of the current frame.
		public static void Destroy(Object obj) { if (!IsNull(obj)) EngineHost.s_pendingDestroy.Add(obj); }
		public static void DestroyImmediate(Object obj) { EngineHost.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go != null) go.transform.root.gameObject.m_keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in EngineHost.s_objects)
			{
				if (go.m_destroyed || !go.activeInHierarchy) continue;
				Component c = go.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}

		public static Object Instantiate(Object original) { return Instantiate(original, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate(original, (Transform t) => { t.position = position; t.rotation = rotation; }); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		// A copy of the GameObject with its children and components (each component a shallow copy
		// pointed at its new GameObject); Awake/OnEnable run once the whole copy is made.
		static Object Instantiate(Object original, Action<Transform> place)
		{
			GameObject src = original is Component ? ((Component)original).gameObject : (GameObject)original;
			EngineHost.s_deferDepth++;
			GameObject copy;
			try
			{
				copy = Copy(src);
				copy.name = src.name + "(Clone)";
				if (place != null) place(copy.transform);
			}
			finally { EngineHost.EndDefer(); }
			return original is Component ? copy.m_components[src.m_components.IndexOf((Component)original)] : copy;
		}

		static GameObject Copy(GameObject src)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.m_activeSelf = src.m_activeSelf;
			Transform t = go.transform, st = src.transform;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			foreach (Component c in src.m_components)
			{
				if (c is Transform) continue;
				Component clone = (Component)c.MemberwiseClone();
				clone.m_destroyed = false;
				clone.m_gameObject = go;
				MonoBehaviour mb = clone as MonoBehaviour;
				if (mb != null) mb.m_awoken = mb.m_started = false;
				go.m_components.Add(clone);
				EngineHost.Added(clone);
			}
			foreach (Transform child in st.m_children)
			{
				Transform ct = Copy(child.gameObject).transform;
				Vector3 local = ct.localPosition;
				ct.parent = t;
				ct.localPosition = local;
			}
			return go;
		}
	}
}
