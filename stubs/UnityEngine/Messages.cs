// Part of the stand-in Unity engine: the message system by which MonoBehaviours receive Awake, Start, Update, ...,
// SendMessage and Invoke. Methods are found by name via reflection among the public and private instance methods of the
// script's class and its base classes (cached per type); an exception thrown inside a message is logged through
// Debug.LogException and the loop goes on, as in Unity.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		private static readonly Dictionary<(Type, string), MethodInfo[]> s_Cache = new Dictionary<(Type, string), MethodInfo[]>();

		/// <summary>The methods named so in the most derived class that declares one (the overloads of that class).</summary>
		internal static MethodInfo[] Find(Type type, string name)
		{
			MethodInfo[] found;
			if (s_Cache.TryGetValue((type, name), out found))
			{
				return found;
			}
			found = Array.Empty<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
			{
				List<MethodInfo> list = null;
				foreach (MethodInfo m in t.GetMethods(Flags))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition)
					{
						(list ?? (list = new List<MethodInfo>())).Add(m);
					}
				}
				if (list != null)
				{
					found = list.ToArray();
					break;
				}
			}
			s_Cache[(type, name)] = found;
			return found;
		}

		/// <summary>The parameterless method of that name, or null.</summary>
		internal static MethodInfo FindParameterless(Type type, string name)
		{
			foreach (MethodInfo m in Find(type, name))
			{
				if (m.GetParameters().Length == 0)
				{
					return m;
				}
			}
			return null;
		}

		/// <summary>Calls a method, logging what it throws. Returns what it returned.</summary>
		internal static object Call(object target, MethodInfo method, object[] args)
		{
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		/// <summary>Sends a lifecycle message (Awake, OnEnable, Start, ...) if the script has it.</summary>
		internal static void Send(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindParameterless(mb.GetType(), name);
			if (m != null)
			{
				Call(mb, m, null);
			}
		}

		/// <summary>Sends a lifecycle message to a ScriptableObject.</summary>
		internal static void Send(ScriptableObject so, string name)
		{
			MethodInfo m = FindParameterless(so.GetType(), name);
			if (m != null)
			{
				Call(so, m, null);
			}
		}

		/// <summary>Picks the overload that takes the value (or nothing) and calls it. False when none fits.</summary>
		internal static bool SendWithValue(MonoBehaviour mb, string name, object value, out object result)
		{
			result = null;
			MethodInfo best = null;
			object[] args = null;
			foreach (MethodInfo m in Find(mb.GetType(), name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
				{
					best = m;
					args = new object[] { value };
					break;
				}
				if (ps.Length == 0 && best == null)
				{
					best = m;
				}
			}
			if (best == null)
			{
				return false;
			}
			result = Call(mb, best, args);
			return true;
		}

		/// <summary>GameObject.SendMessage: every MonoBehaviour of the object that has the method gets it.</summary>
		internal static bool SendToObject(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed)
				{
					continue;
				}
				object ignored;
				received |= SendWithValue(mb, name, value, out ignored);
			}
			return received;
		}
	}
}
