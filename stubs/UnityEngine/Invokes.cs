// Part of the stand-in Unity engine: Invoke, a method called by name once scaled time has passed (cancelled when its
// MonoBehaviour is destroyed).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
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
