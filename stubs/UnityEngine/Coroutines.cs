// Stand-in for Unity's coroutines (UnityEngine): YieldInstruction, Coroutine, WaitForSeconds, WaitForEndOfFrame, and the
// scheduler that resumes coroutines on the player loop. A coroutine runs at once up to its first yield; `yield return null`
// resumes it after Update of the next frame, WaitForSeconds once scaled time has passed (at the earliest next frame),
// WaitForEndOfFrame after LateUpdate; a yielded IEnumerator runs inside it and a yielded Coroutine is waited for.
// Coroutines stop when their MonoBehaviour is destroyed or its GameObject deactivated. Also Invoke: a method called by
// name once scaled time has passed.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait
		{
			NextFrame,
			Seconds,
			EndOfFrame,
			Other
		}

		internal readonly MonoBehaviour m_Owner;
		internal readonly IEnumerator m_Routine;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		internal Wait m_Wait;
		internal int m_ResumeFrame;
		internal double m_ResumeTime;
		internal Coroutine m_WaitingFor;
		internal List<Coroutine> m_Waiters;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.m_Owner = owner;
			this.m_Routine = routine;
			this.m_Stack.Push(routine);
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			this.m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	internal static class Coroutines
	{
		private static readonly List<Coroutine> s_Running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
			{
				return null;
			}
			if (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(owner, routine);
			s_Running.Add(co);
			Advance(co);
			return co;
		}

		private static bool OwnerGone(Coroutine co)
		{
			return co.m_Owner.m_Destroyed || !co.m_Owner.m_GameObject.activeInHierarchy;
		}

		// Runs the coroutine until it yields something to wait for, or ends.
		private static void Advance(Coroutine co)
		{
			co.m_WaitingFor = null;
			while (!co.m_Done)
			{
				if (OwnerGone(co))
				{
					Finish(co);
					return;
				}
				IEnumerator top = co.m_Stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(co);
					return;
				}
				if (co.m_Done)
				{
					return; // stopped from inside
				}
				if (!moved)
				{
					co.m_Stack.Pop();
					if (co.m_Stack.Count == 0)
					{
						Finish(co);
						return;
					}
					continue;
				}
				object y = top.Current;
				if (y == null)
				{
					co.m_Wait = Coroutine.Wait.NextFrame;
					co.m_ResumeFrame = Time.frameCount + 1;
					return;
				}
				WaitForSeconds seconds = y as WaitForSeconds;
				if (seconds != null)
				{
					co.m_Wait = Coroutine.Wait.Seconds;
					co.m_ResumeTime = Time.s_Time + seconds.m_Seconds;
					co.m_ResumeFrame = Time.frameCount + 1;
					return;
				}
				if (y is WaitForEndOfFrame)
				{
					co.m_Wait = Coroutine.Wait.EndOfFrame;
					co.m_ResumeFrame = Time.frameCount;
					return;
				}
				Coroutine other = y as Coroutine;
				if (other != null)
				{
					if (other.m_Done)
					{
						continue;
					}
					co.m_Wait = Coroutine.Wait.Other;
					co.m_WaitingFor = other;
					(other.m_Waiters ?? (other.m_Waiters = new List<Coroutine>())).Add(co);
					return;
				}
				IEnumerator nested = y as IEnumerator;
				if (nested != null)
				{
					co.m_Stack.Push(nested);
					continue;
				}
				// Anything else waits one frame.
				co.m_Wait = Coroutine.Wait.NextFrame;
				co.m_ResumeFrame = Time.frameCount + 1;
				return;
			}
		}

		private static void Finish(Coroutine co)
		{
			if (co.m_Done)
			{
				return;
			}
			co.m_Done = true;
			co.m_Stack.Clear();
			List<Coroutine> waiters = co.m_Waiters;
			co.m_Waiters = null;
			if (waiters != null)
			{
				foreach (Coroutine w in waiters)
				{
					if (!w.m_Done && w.m_WaitingFor == co)
					{
						Advance(w);
					}
				}
			}
		}

		private static void Kill(Coroutine co)
		{
			// Stopped: it and whatever waits for it never resume.
			co.m_Done = true;
			co.m_Stack.Clear();
			co.m_Waiters = null;
		}

		private static void ResumeWhere(Func<Coroutine, bool> due)
		{
			if (s_Running.Count == 0)
			{
				return;
			}
			foreach (Coroutine co in s_Running.ToArray())
			{
				if (co.m_Done)
				{
					continue;
				}
				if (OwnerGone(co))
				{
					Kill(co);
					continue;
				}
				if (due(co))
				{
					Advance(co);
				}
			}
			s_Running.RemoveAll(c => c.m_Done);
		}

		/// <summary>After Update: coroutines waiting for a frame or for seconds.</summary>
		internal static void RunUpdatePhase()
		{
			int frame = Time.frameCount;
			double now = Time.s_Time;
			ResumeWhere(co => (co.m_Wait == Coroutine.Wait.NextFrame && frame >= co.m_ResumeFrame)
				|| (co.m_Wait == Coroutine.Wait.Seconds && now >= co.m_ResumeTime && frame >= co.m_ResumeFrame));
		}

		/// <summary>After LateUpdate: coroutines waiting for the end of this frame.</summary>
		internal static void RunEndOfFramePhase()
		{
			int frame = Time.frameCount;
			ResumeWhere(co => co.m_Wait == Coroutine.Wait.EndOfFrame && frame >= co.m_ResumeFrame);
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine co in s_Running)
			{
				if (ReferenceEquals(co.m_Owner, owner))
				{
					Kill(co);
				}
			}
		}

		internal static void Clear()
		{
			foreach (Coroutine co in s_Running)
			{
				Kill(co);
			}
			s_Running.Clear();
		}
	}

	internal static class Invokes
	{
		private sealed class Entry
		{
			public MonoBehaviour Owner;
			public string Method;
			public double Next;
			public bool Cancelled;
		}

		private static readonly List<Entry> s_Entries = new List<Entry>();

		internal static void Add(MonoBehaviour owner, string methodName, float time)
		{
			s_Entries.Add(new Entry { Owner = owner, Method = methodName, Next = Time.s_Time + Math.Max(0f, time) });
		}

		internal static void CancelAll(MonoBehaviour owner)
		{
			foreach (Entry e in s_Entries)
			{
				if (ReferenceEquals(e.Owner, owner))
				{
					e.Cancelled = true;
				}
			}
		}

		/// <summary>Calls the Invokes that are due (scaled time).</summary>
		internal static void Run()
		{
			if (s_Entries.Count == 0)
			{
				return;
			}
			double now = Time.s_Time;
			foreach (Entry e in s_Entries.ToArray())
			{
				if (e.Cancelled || now < e.Next)
				{
					continue;
				}
				if (e.Owner.m_Destroyed)
				{
					e.Cancelled = true;
					continue;
				}
				e.Cancelled = true;
				System.Reflection.MethodInfo m = Messages.FindParameterless(e.Owner.GetType(), e.Method);
				if (m == null)
				{
					Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
					e.Cancelled = true;
					continue;
				}
				Messages.Call(e.Owner, m, null);
			}
			s_Entries.RemoveAll(x => x.Cancelled);
		}

		internal static void Clear()
		{
			s_Entries.Clear();
		}
	}
}
