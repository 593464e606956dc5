// Part of the stand-in Unity engine (no Unity counterpart of its own): the registry of live GameObjects, components and
// ScriptableObjects behind FindObjectOfType(s) and GameObject.Find. Lists keep creation order; removed
// entries leave a hole that is compacted away when holes are many, so adding and removing stay cheap.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal sealed class ObjectList<T> where T : Object
	{
		private readonly List<T> m_Items = new List<T>();
		private readonly Dictionary<T, int> m_Index = new Dictionary<T, int>(ReferenceEqualityComparer.Instance);
		private int m_Holes;

		public void Add(T item)
		{
			if (this.m_Index.ContainsKey(item))
			{
				return;
			}
			this.m_Index[item] = this.m_Items.Count;
			this.m_Items.Add(item);
		}

		public void Remove(T item)
		{
			int i;
			if (!this.m_Index.TryGetValue(item, out i))
			{
				return;
			}
			this.m_Index.Remove(item);
			this.m_Items[i] = null;
			this.m_Holes++;
			if (this.m_Holes > 64 && this.m_Holes > this.m_Items.Count / 2)
			{
				this.Compact();
			}
		}

		private void Compact()
		{
			int w = 0;
			for (int r = 0; r < this.m_Items.Count; r++)
			{
				T item = this.m_Items[r];
				if ((object)item != null)
				{
					this.m_Items[w] = item;
					this.m_Index[item] = w;
					w++;
				}
			}
			this.m_Items.RemoveRange(w, this.m_Items.Count - w);
			this.m_Holes = 0;
		}

		/// <summary>The live items, in creation order (a copy: safe to change the registry while walking it).</summary>
		public List<T> Snapshot()
		{
			List<T> list = new List<T>(this.m_Items.Count - this.m_Holes);
			foreach (T item in this.m_Items)
			{
				if ((object)item != null)
				{
					list.Add(item);
				}
			}
			return list;
		}

		/// <summary>Walks the items in place; the callback must not add or remove items.</summary>
		public void ForEach(Action<T> action)
		{
			int count = this.m_Items.Count;
			for (int i = 0; i < count; i++)
			{
				T item = this.m_Items[i];
				if ((object)item != null)
				{
					action(item);
				}
			}
		}

		/// <summary>The first item that matches, walking in place; the callback must not add or remove items.</summary>
		public T First(Func<T, bool> match)
		{
			foreach (T item in this.m_Items)
			{
				if ((object)item != null && match(item))
				{
					return item;
				}
			}
			return null;
		}

		public void Clear()
		{
			this.m_Items.Clear();
			this.m_Index.Clear();
			this.m_Holes = 0;
		}
	}

	internal static class Registry
	{
		private static readonly ObjectList<GameObject> s_GameObjects = new ObjectList<GameObject>();
		private static readonly ObjectList<Component> s_Components = new ObjectList<Component>();
		private static readonly ObjectList<ScriptableObject> s_ScriptableObjects = new ObjectList<ScriptableObject>();

		internal static void AddGameObject(GameObject go)
		{
			s_GameObjects.Add(go);
		}

		internal static void AddComponent(Component c)
		{
			s_Components.Add(c);
		}

		internal static void AddScriptableObject(ScriptableObject so)
		{
			s_ScriptableObjects.Add(so);
		}

		internal static void Remove(Object o)
		{
			if (o is GameObject go)
			{
				s_GameObjects.Remove(go);
			}
			else if (o is Component c)
			{
				s_Components.Remove(c);
			}
			else if (o is ScriptableObject so)
			{
				s_ScriptableObjects.Remove(so);
			}
		}

		internal static List<GameObject> AllGameObjects()
		{
			return s_GameObjects.Snapshot();
		}

		internal static List<ScriptableObject> AllScriptableObjects()
		{
			return s_ScriptableObjects.Snapshot();
		}

		/// <summary>Forgets everything (EngineLoop.Reset marks the objects destroyed itself).</summary>
		internal static void Clear()
		{
			s_GameObjects.Clear();
			s_Components.Clear();
			s_ScriptableObjects.Clear();
		}

		private static bool Matches(Object o, Type type, bool includeInactive)
		{
			if (o.m_Destroyed || !type.IsInstanceOfType(o))
			{
				return false;
			}
			if (includeInactive)
			{
				return true;
			}
			if (o is Component c)
			{
				return c.m_GameObject != null && c.m_GameObject.activeInHierarchy;
			}
			if (o is GameObject go)
			{
				return go.activeInHierarchy;
			}
			return true;
		}

		private static bool WantsComponents(Type type)
		{
			return type.IsInterface || type.IsAssignableFrom(typeof(Component)) || typeof(Component).IsAssignableFrom(type);
		}

		private static bool WantsScriptableObjects(Type type)
		{
			return type.IsInterface || type.IsAssignableFrom(typeof(ScriptableObject)) || typeof(ScriptableObject).IsAssignableFrom(type);
		}

		internal static Object FindFirst(Type type, bool includeInactive)
		{
			if (type == typeof(GameObject))
			{
				return s_GameObjects.First(o => Matches(o, type, includeInactive));
			}
			Object found = null;
			if (WantsComponents(type))
			{
				found = s_Components.First(o => Matches(o, type, includeInactive));
			}
			if ((object)found == null && WantsScriptableObjects(type))
			{
				found = s_ScriptableObjects.First(o => Matches(o, type, includeInactive));
			}
			return found;
		}

		internal static T[] FindAll<T>(bool includeInactive) where T : Object
		{
			List<T> list = new List<T>();
			Collect(typeof(T), includeInactive, o => list.Add((T)o));
			return list.ToArray();
		}

		private static void Collect(Type type, bool includeInactive, Action<Object> add)
		{
			Action<Object> visit = o =>
			{
				if (Matches(o, type, includeInactive))
				{
					add(o);
				}
			};
			if (type == typeof(GameObject))
			{
				s_GameObjects.ForEach(visit);
				return;
			}
			if (WantsComponents(type))
			{
				s_Components.ForEach(visit);
			}
			if (WantsScriptableObjects(type))
			{
				s_ScriptableObjects.ForEach(visit);
			}
		}

		// ---- GameObject look-ups ----

		internal static GameObject FindGameObject(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				return null;
			}
			bool fromRoot = path[0] == '/';
			string[] parts = path.Trim('/').Split('/');
			return s_GameObjects.First(go => go.activeInHierarchy && PathMatches(go.m_Transform, parts, fromRoot));
		}

		private static bool PathMatches(Transform t, string[] parts, bool fromRoot)
		{
			for (int i = parts.Length - 1; i >= 0; i--)
			{
				if (t == null || t.m_GameObject.name != parts[i])
				{
					return false;
				}
				t = t.m_Parent;
			}
			return !fromRoot || t == null;
		}

		internal static int RootIndex(Transform t)
		{
			int index = 0;
			foreach (GameObject go in s_GameObjects.Snapshot())
			{
				if (go.m_Transform == t)
				{
					return index;
				}
				if (go.m_Transform.m_Parent == null)
				{
					index++;
				}
			}
			return -1;
		}
	}
}

namespace UnityEngine
{
	internal static class RefListExtensions
	{
		// List.Remove / IndexOf would use Object's Unity-null equality, under which two destroyed objects are equal.
		internal static int IndexOfRef<T>(this System.Collections.Generic.List<T> list, T item) where T : class
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (ReferenceEquals(list[i], item))
				{
					return i;
				}
			}
			return -1;
		}

		internal static bool RemoveRef<T>(this System.Collections.Generic.List<T> list, T item) where T : class
		{
			int i = list.IndexOfRef(item);
			if (i < 0)
			{
				return false;
			}
			list.RemoveAt(i);
			return true;
		}
	}
}
