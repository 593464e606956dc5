// Stand-in for Unity's UnityEvent and UnityAction delegates (UnityEngine.Events): an event holding the
// listeners added at run time and calling them in the order they were added. Listeners are not serialized, so a copied
// event starts with none, as in Unity.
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

		public void RemoveListener(UnityAction call)
		{
			if (this.m_Listeners == null)
			{
				return;
			}
			List<UnityAction> listeners = new List<UnityAction>(this.m_Listeners);
			listeners.RemoveAll(l => l == call);
			this.m_Listeners = listeners;
		}

		public void RemoveAllListeners()
		{
			this.m_Listeners = null;
		}

		/// <summary>Calls every listener in order; a listener added or removed meanwhile counts from the next Invoke.</summary>
		public void Invoke()
		{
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
}
