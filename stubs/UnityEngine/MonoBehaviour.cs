// Stand-in for Unity's MonoBehaviour (UnityEngine): the base of game scripts. The player loop sends it messages by name
// (Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy, ...); it runs Invokes.

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		// Lifecycle bookkeeping, kept by Lifecycle.
		internal bool m_Awoken;
		internal bool m_Live;
		internal bool m_Started;
		internal bool m_StartQueued;

		public void Invoke(string methodName, float time)
		{
			Invokes.Add(this, methodName, time);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
