// Stand-in for Unity's UnityEvent and UnityAction delegates (UnityEngine.Events): an event holding the
// listeners wired in the editor (persistent: serialized, so a copied event calls them on the copy's objects) and those
// added at run time (not serialized, so a copied event starts without them, as in Unity); and the editor's
// UnityEventTools.AddPersistentListener, through which the game's builder wires its templates as the editor would.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public class UnityEvent
	{
		[NonSerialized] private List<UnityAction> m_Listeners;

		[SerializeField] internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

		public void AddListener(UnityAction call)
		{
			if (call == null)
			{
				throw new ArgumentNullException("call");
			}
			List<UnityAction> listeners = this.m_Listeners != null ? new List<UnityAction>(this.m_Listeners) : new List<UnityAction>();
			listeners.Add(call);
			this.m_Listeners = listeners;
		}

		/// <summary>Calls every listener in order; a listener added or removed meanwhile counts from the next Invoke.</summary>
		public void Invoke()
		{
			foreach (PersistentCall call in this.m_PersistentCalls)
			{
				if (call.target != null)
				{
					call.target.GetType().GetMethod(call.methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(call.target, null);
				}
			}
			List<UnityAction> listeners = this.m_Listeners;
			if (listeners == null)
			{
				return;
			}
			for (int i = 0; i < listeners.Count; i++)
			{
				listeners[i]();
			}
		}
	}

	[Serializable]
	internal class PersistentCall
	{
		public Object target;
		public string methodName;
	}
}

namespace UnityEditor.Events
{
	public static class UnityEventTools
	{
		/// <summary>Wires a method of an Object as the inspector does; a lambda or a non-Object target can't be.</summary>
		public static void AddPersistentListener(UnityEngine.Events.UnityEvent unityEvent, UnityEngine.Events.UnityAction call)
		{
			unityEvent.m_PersistentCalls.Add(new UnityEngine.Events.PersistentCall { target = (UnityEngine.Object)call.Target, methodName = call.Method.Name });
		}
	}
}
