// Stand-in for Unity's MonoBehaviour (UnityEngine): the base of game scripts. The player loop sends it messages by name
// (Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy, ...); it runs coroutines and Invokes.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		// Lifecycle bookkeeping, kept by Lifecycle.
		internal bool m_Awoken;
		internal bool m_Live;
		internal bool m_Started;
		internal bool m_StartQueued;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Coroutines.Start(this, routine);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Coroutines.Stop(this, routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			Coroutines.Stop(this, routine);
		}

		public void StopAllCoroutines()
		{
			Coroutines.StopAll(this);
		}

		public void Invoke(string methodName, float time)
		{
			Invokes.Add(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Invokes.Add(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			Invokes.Cancel(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			Invokes.Cancel(this, methodName);
		}

		public bool IsInvoking()
		{
			return Invokes.IsInvoking(this, null);
		}

		public bool IsInvoking(string methodName)
		{
			return Invokes.IsInvoking(this, methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
