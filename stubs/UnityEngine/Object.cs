// Stand-in for the engine's Object, the base of every engine object (UnityEngine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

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

		// A copy of the GameObject with its children and components, made as the engine does: each
		// component is new (its constructor runs), then gets the fields the engine serialises (public
		// ones of plain, engine-value, object and list/array types); references into the copied tree
		// point at the copy's own objects. Awake/OnEnable run once the whole copy is made.
		static Object Instantiate(Object original, Action<Transform> place)
		{
			GameObject src = original is Component ? ((Component)original).gameObject : (GameObject)original;
			EngineHost.s_deferDepth++;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy;
			try
			{
				copy = Copy(src, map);
				foreach (KeyValuePair<Object, Object> pair in map)
				{
					Behaviour b = pair.Key as Behaviour;
					if (b != null) ((Behaviour)pair.Value).m_enabled = b.m_enabled;
					if (pair.Key is Component && !(pair.Key is Transform))
						for (Type t = pair.Key.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
							foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
								if (!f.IsInitOnly && Serialized(f.FieldType)) f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
				}
				copy.name = src.name + "(Clone)";
				if (place != null) place(copy.transform);
			}
			finally { EngineHost.EndDefer(); }
			return map[original];
		}

		static bool Serialized(Type t)
		{
			if (t.IsArray && t.GetArrayRank() == 1) t = t.GetElementType();
			else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) t = t.GetGenericArguments()[0];
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsValueType && t.Namespace == "UnityEngine");
		}

		// An object of the copied tree becomes the copy's own; an array or list is a new one.
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object, mine;
			if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out mine) ? mine : o;
			IList list = value as IList;
			if (list == null) return value;
			IList copy = value is Array ? Array.CreateInstance(value.GetType().GetElementType(), list.Count) : (IList)Activator.CreateInstance(value.GetType());
			for (int i = 0; i < list.Count; ++i)
				if (value is Array) copy[i] = Remap(list[i], map);
				else copy.Add(Remap(list[i], map));
			return copy;
		}

		static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			map[src] = go;
			go.tag = src.tag;
			go.m_activeSelf = src.m_activeSelf;
			Transform t = go.transform, st = src.transform;
			map[st] = t;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			foreach (Component c in src.m_components)
			{
				if (c is Transform) continue;
				Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
				clone.m_gameObject = go;
				map[c] = clone;
				go.m_components.Add(clone);
				EngineHost.Added(clone);
			}
			foreach (Transform child in st.m_children)
			{
				Transform ct = Copy(child.gameObject, map).transform;
				Vector3 local = ct.localPosition;
				ct.parent = t;
				ct.localPosition = local;
			}
			return go;
		}
	}
}
