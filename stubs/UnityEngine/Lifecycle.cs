// Part of the stand-in Unity engine: the lifecycle of components and GameObjects. Adding components, activation and
// deactivation (Awake, OnEnable, OnDisable), the queue of scripts waiting for Start, the per-frame Update / LateUpdate /
// FixedUpdate calls, and destruction (Destroy deferred to the end of the frame, DestroyImmediate at once; OnDisable then
// OnDestroy; a destroyed object compares equal to null).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Lifecycle
	{
		private sealed class ScriptInfo
		{
			public MethodInfo Update;
			public MethodInfo LateUpdate;
			public MethodInfo FixedUpdate;
		}

		private static readonly Dictionary<Type, ScriptInfo> s_Infos = new Dictionary<Type, ScriptInfo>();

		// Scripts with an Update, LateUpdate or FixedUpdate, in creation order.
		private static readonly List<MonoBehaviour> s_Scripts = new List<MonoBehaviour>();
		private static List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
		private static readonly List<Object> s_PendingDestroys = new List<Object>();
		private static readonly List<(Object obj, double time)> s_TimedDestroys = new List<(Object, double)>();

		private static ScriptInfo Info(Type type)
		{
			ScriptInfo info;
			if (!s_Infos.TryGetValue(type, out info))
			{
				info = new ScriptInfo
				{
					Update = Messages.FindParameterless(type, "Update"),
					LateUpdate = Messages.FindParameterless(type, "LateUpdate"),
					FixedUpdate = Messages.FindParameterless(type, "FixedUpdate"),
				};
				s_Infos[type] = info;
			}
			return info;
		}

		// ---- components ----

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (go.m_Destroyed)
			{
				Debug.LogError("Can't add component to a destroyed GameObject.");
				return null;
			}
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("AddComponent asking for invalid type " + (type != null ? type.Name : "null"));
				return null;
			}
			if (type == typeof(Transform))
			{
				return go.m_Transform;
			}
			if (type == typeof(RectTransform))
			{
				return MakeRectTransform(go);
			}
			foreach (RequireComponent req in type.GetCustomAttributes<RequireComponent>(true))
			{
				if (req.m_Type0 != null && go.GetComponent(req.m_Type0) == null)
				{
					AddComponent(go, req.m_Type0);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(go, c);
			if (go.activeInHierarchy)
			{
				Activate(c);
			}
			return c;
		}

		/// <summary>Puts a fresh component on the object and in the registries; sends nothing.</summary>
		internal static void Attach(GameObject go, Component c)
		{
			c.m_GameObject = go;
			go.m_Components.Add(c);
			Registry.AddComponent(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				ScriptInfo info = Info(mb.GetType());
				if (info.Update != null || info.LateUpdate != null || info.FixedUpdate != null)
				{
					s_Scripts.Add(mb);
				}
			}
		}

		// A GameObject made with a plain Transform turns it into a RectTransform (as Unity does), keeping its place.
		private static RectTransform MakeRectTransform(GameObject go)
		{
			RectTransform existing = go.m_Transform as RectTransform;
			if (existing != null)
			{
				return existing;
			}
			Transform old = go.m_Transform;
			RectTransform rt = new RectTransform();
			rt.m_GameObject = go;
			rt.m_Parent = old.m_Parent;
			if (old.m_Parent != null)
			{
				int i = old.m_Parent.m_Children.IndexOfRef(old);
				old.m_Parent.m_Children[i] = rt;
			}
			foreach (Transform child in old.m_Children)
			{
				child.m_Parent = rt;
				rt.m_Children.Add(child);
			}
			old.m_Children.Clear();
			rt.m_LocalRotation = old.m_LocalRotation;
			rt.m_LocalScale = old.m_LocalScale;
			rt.SetLocalPosition(old.m_LocalPosition);
			int index = go.m_Components.IndexOfRef(old);
			go.m_Components[index] = rt;
			go.m_Transform = rt;
			old.m_Destroyed = true;
			Registry.Remove(old);
			Registry.AddComponent(rt);
			return rt;
		}

		// ---- activation ----

		/// <summary>Awake (once) then OnEnable for a component of an object active in the hierarchy.</summary>
		internal static void Activate(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy)
			{
				return;
			}
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Messages.Send(mb, "Awake");
			}
			RefreshBehaviour(mb);
		}

		/// <summary>Sends OnEnable or OnDisable when a behaviour's enabled-and-active state changed.</summary>
		internal static void RefreshBehaviour(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null)
			{
				return;
			}
			bool active = mb.m_GameObject != null && mb.m_GameObject.activeInHierarchy;
			bool should = !mb.m_Destroyed && mb.m_Enabled && active;
			if (should && !mb.m_Awoken)
			{
				// Awake comes first; it may change the state itself.
				Activate(mb);
				return;
			}
			if (should && !mb.m_Live)
			{
				mb.m_Live = true;
				if (!mb.m_Started && !mb.m_StartQueued)
				{
					mb.m_StartQueued = true;
					s_StartQueue.Add(mb);
				}
				Messages.Send(mb, "OnEnable");
			}
			else if (!should && mb.m_Live)
			{
				mb.m_Live = false;
				Messages.Send(mb, "OnDisable");
			}
		}

		internal static void SetActive(GameObject go, bool value)
		{
			bool wasActive = go.activeInHierarchy;
			go.m_ActiveSelf = value;
			HierarchyActivityChanged(go, wasActive);
		}

		/// <summary>After a GameObject's own flag or its parent changed: sends the messages of the objects under it whose
		/// activeInHierarchy changed.</summary>
		internal static void HierarchyActivityChanged(GameObject go, bool wasActive)
		{
			bool nowActive = go.activeInHierarchy;
			if (wasActive == nowActive)
			{
				return;
			}
			List<GameObject> affected = new List<GameObject>();
			CollectSelfActive(go, affected);
			foreach (GameObject g in affected)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					if (c.m_Destroyed || (object)c.m_GameObject != (object)g)
					{
						continue;
					}
					if (nowActive)
					{
						Activate(c);
					}
					else
					{
						Behaviour b = c as Behaviour;
						if (b != null)
						{
							RefreshBehaviour(b);
						}
					}
				}
			}
		}

		// The object and the descendants reached through children whose own flag is on (those whose activity follows it).
		private static void CollectSelfActive(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.m_Transform.m_Children)
			{
				if (child.m_GameObject.m_ActiveSelf)
				{
					CollectSelfActive(child.m_GameObject, into);
				}
			}
		}

		internal static void ScriptableObjectCreated(ScriptableObject so)
		{
			Messages.Send(so, "Awake");
			Messages.Send(so, "OnEnable");
		}

		// ---- player loop phases ----

		internal static void RunStarts()
		{
			if (s_StartQueue.Count == 0)
			{
				return;
			}
			List<MonoBehaviour> queue = s_StartQueue;
			s_StartQueue = new List<MonoBehaviour>();
			foreach (MonoBehaviour mb in queue)
			{
				if (mb.m_Destroyed || mb.m_Started)
				{
					mb.m_StartQueued = false;
					continue;
				}
				if (!mb.m_Live)
				{
					// Disabled before its Start: it waits until it is enabled again.
					s_StartQueue.Add(mb);
					continue;
				}
				mb.m_Started = true;
				mb.m_StartQueued = false;
				Messages.Send(mb, "Start");
			}
		}

		private static List<MonoBehaviour> ScriptsSnapshot()
		{
			return new List<MonoBehaviour>(s_Scripts);
		}

		internal static void RunUpdate()
		{
			foreach (MonoBehaviour mb in ScriptsSnapshot())
			{
				MethodInfo m = Info(mb.GetType()).Update;
				if (m != null && mb.m_Live && mb.m_Started && !mb.m_Destroyed)
				{
					Messages.Call(mb, m, null);
				}
			}
		}

		internal static void RunLateUpdate()
		{
			foreach (MonoBehaviour mb in ScriptsSnapshot())
			{
				MethodInfo m = Info(mb.GetType()).LateUpdate;
				if (m != null && mb.m_Live && mb.m_Started && !mb.m_Destroyed)
				{
					Messages.Call(mb, m, null);
				}
			}
		}

		internal static void RunFixedUpdate()
		{
			foreach (MonoBehaviour mb in ScriptsSnapshot())
			{
				MethodInfo m = Info(mb.GetType()).FixedUpdate;
				if (m != null && mb.m_Live && mb.m_Started && !mb.m_Destroyed)
				{
					Messages.Call(mb, m, null);
				}
			}
		}

		// ---- destruction ----

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (delay > 0f)
			{
				s_TimedDestroys.Add((obj, Time.s_Time + delay));
				return;
			}
			if (!obj.m_DestroyPending)
			{
				obj.m_DestroyPending = true;
				s_PendingDestroys.Add(obj);
			}
		}

		/// <summary>End of frame: destroys what Destroy was asked for (and timed destroys that are due).</summary>
		internal static void RunPendingDestroys()
		{
			for (int i = s_TimedDestroys.Count - 1; i >= 0; i--)
			{
				if (s_TimedDestroys[i].time <= Time.s_Time)
				{
					Object o = s_TimedDestroys[i].obj;
					s_TimedDestroys.RemoveAt(i);
					if (!o.m_Destroyed && !o.m_DestroyPending)
					{
						o.m_DestroyPending = true;
						s_PendingDestroys.Add(o);
					}
				}
			}
			// Destroys asked for from OnDestroy are done in the same pass.
			for (int i = 0; i < s_PendingDestroys.Count; i++)
			{
				Object o = s_PendingDestroys[i];
				if (!o.m_Destroyed)
				{
					DestroyNow(o);
				}
			}
			s_PendingDestroys.Clear();
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed)
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null)
			{
				DestroyGameObject(go);
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				if (c is Transform)
				{
					Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
					return;
				}
				DestroyComponent(c);
				if (c.m_GameObject != null)
				{
					c.m_GameObject.m_Components.RemoveRef(c);
				}
				return;
			}
			ScriptableObject so = obj as ScriptableObject;
			if (so != null)
			{
				Messages.Send(so, "OnDisable");
				Messages.Send(so, "OnDestroy");
			}
			obj.m_Destroyed = true;
			Registry.Remove(obj);
		}

		private static void DestroyGameObject(GameObject go)
		{
			// OnDisable for everything under it that was live, then OnDestroy, then mark them all destroyed.
			List<GameObject> all = new List<GameObject>();
			CollectAll(go, all);
			foreach (GameObject g in all)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.m_Live && !mb.m_Destroyed)
					{
						mb.m_Live = false;
						Messages.Send(mb, "OnDisable");
					}
				}
			}
			foreach (GameObject g in all)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					DestroyComponent(c);
				}
				g.m_Destroyed = true;
				Registry.Remove(g);
			}
			Transform t = go.m_Transform;
			if (t.m_Parent != null)
			{
				t.m_Parent.m_Children.RemoveRef(t);
			}
		}

		private static void CollectAll(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
			{
				if (!child.m_GameObject.m_Destroyed)
				{
					CollectAll(child.m_GameObject, into);
				}
			}
		}

		private static void DestroyComponent(Component c)
		{
			if (c.m_Destroyed)
			{
				return;
			}
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (mb.m_Live)
				{
					mb.m_Live = false;
					Messages.Send(mb, "OnDisable");
				}
				if (mb.m_Awoken)
				{
					Messages.Send(mb, "OnDestroy");
				}
				Invokes.CancelAll(mb);
				s_Scripts.RemoveRef(mb);
			}
			c.m_Destroyed = true;
			Registry.Remove(c);
		}

		/// <summary>EngineLoop.Reset: every object goes at once, without messages.</summary>
		internal static void DestroyEverything()
		{
			foreach (GameObject go in Registry.AllGameObjects())
			{
				foreach (Component c in go.m_Components)
				{
					c.m_Destroyed = true;
				}
				go.m_Destroyed = true;
			}
			foreach (ScriptableObject so in Registry.AllScriptableObjects())
			{
				so.m_Destroyed = true;
			}
			Registry.Clear();
			s_Scripts.Clear();
			s_StartQueue.Clear();
			s_PendingDestroys.Clear();
			s_TimedDestroys.Clear();
		}
	}
}
