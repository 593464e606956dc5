// Stand-in for Unity's ScriptableObject (UnityEngine): a data object outside the hierarchy. CreateInstance makes one and
// sends it Awake and OnEnable; it is found by FindObjectsOfType until destroyed.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public ScriptableObject()
		{
			Registry.AddScriptableObject(this);
		}

		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		internal static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			Lifecycle.ScriptableObjectCreated(so);
			return so;
		}
	}
}
