using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The scene's part for a prefab that the project lacks: an inactive template holding the script,
/// with each object the script's inspector would fill (a GameObject, a component, a list of them)
/// made as a child of its own, named after the field, and wired the same way.
/// </summary>
static class Prefab
{
	public static GameObject Make<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		Wire(go.AddComponent<T>(), 3);
		return go;
	}

	static void Wire(Component script, int depth)
	{
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			Type t = f.FieldType;
			bool list = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
			Type item = list ? t.GetGenericArguments()[0] : t;
			if (f.GetValue(script) != null || !(item == typeof(GameObject) || (typeof(Component).IsAssignableFrom(item) && !item.IsAbstract))) continue;
			if (!list) { f.SetValue(script, Child(script, f.Name, item, depth)); continue; }
			IList objects = (IList)Activator.CreateInstance(t);
			for (int i = 0; i < 10; ++i) objects.Add(Child(script, f.Name + i, item, depth));
			f.SetValue(script, objects);
		}
	}

	static object Child(Component parent, string name, Type type, int depth)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		if (type == typeof(GameObject)) return go;
		Component c = go.GetComponent(type) ?? go.AddComponent(type);
		if (depth > 0) Wire(c, depth - 1);
		return c;
	}
}
