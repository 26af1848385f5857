// Stand-in for the engine's AndroidJavaObject and AndroidJavaClass: each call is logged and nothing is called (UnityEngine).
namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected readonly string m_className;
		public AndroidJavaObject(string className) { m_className = className; }
		public void CallStatic(string methodName, params object[] args) { Debug.Log("AndroidJava " + m_className + "." + methodName + "(" + string.Join(", ", args) + ")"); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
