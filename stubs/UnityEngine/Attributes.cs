// Stand-in for the engine's script attributes (AddComponentMenu, ExecuteInEditMode, HideInInspector, RequireComponent) (UnityEngine).
using System;

namespace UnityEngine
{
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	public sealed class ExecuteInEditMode : Attribute { }

	public sealed class HideInInspector : Attribute { }

	// AddComponent adds the required component first when the object lacks it.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
