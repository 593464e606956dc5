// Stand-in for Unity's GameObject (UnityEngine): an entity in the hierarchy with a Transform and components. Holds the
// active flag, layer and tag; AddComponent / GetComponent*; Find by name or path; SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		private string m_Tag = "Untagged";
		private int m_Layer;

		public GameObject(string name) : this(name, null)
		{
		}

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			bool rect = false;
			if (components != null)
			{
				foreach (Type t in components)
				{
					if (t == typeof(RectTransform))
					{
						rect = true;
					}
				}
			}
			Transform tr = rect ? new RectTransform() : new Transform();
			tr.m_GameObject = this;
			this.m_Transform = tr;
			this.m_Components.Add(tr);
			Registry.AddGameObject(this);
			Registry.AddComponent(tr);
			if (components != null)
			{
				foreach (Type t in components)
				{
					if (t != typeof(Transform) && t != typeof(RectTransform))
					{
						this.AddComponent(t);
					}
				}
			}
		}

		// Used by Instantiate: a bare object with a Transform (or RectTransform), not registered as active yet.
		internal GameObject(string name, bool rectTransform, bool activeSelf)
		{
			this.name = name;
			this.m_ActiveSelf = activeSelf;
			Transform tr = rectTransform ? new RectTransform() : new Transform();
			tr.m_GameObject = this;
			this.m_Transform = tr;
			this.m_Components.Add(tr);
			Registry.AddGameObject(this);
			Registry.AddComponent(tr);
		}

		public Transform transform
		{
			get { return this.m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return this.m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (this.m_Destroyed)
				{
					return false;
				}
				for (Transform t = this.m_Transform; t != null; t = t.m_Parent)
				{
					if (!t.m_GameObject.m_ActiveSelf)
					{
						return false;
					}
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			// A destroyed object returns here without a word, unlike Unity, which throws
			// MissingReferenceException when a destroyed GameObject is used.
			if (this.m_Destroyed || this.m_ActiveSelf == value)
			{
				return;
			}
			Lifecycle.SetActive(this, value);
		}

		public int layer
		{
			get { return this.m_Layer; }
			// Any int is stored here, unlike Unity, which rejects a layer outside 0 to 31 with an
			// error.
			set { this.m_Layer = value; }
		}

		public string tag
		{
			get { return this.m_Tag; }
			set { this.m_Tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
		}

		public bool CompareTag(string tag)
		{
			return this.m_Tag == tag;
		}

		// ---- components ----

		public T AddComponent<T>() where T : Component
		{
			return (T)this.AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			return Lifecycle.AddComponent(this, componentType);
		}

		public T GetComponent<T>()
		{
			return (T)(object)this.GetComponent(typeof(T));
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component c in this.m_Components)
			{
				if (!c.m_Destroyed && type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public bool TryGetComponent<T>(out T component)
		{
			component = this.GetComponent<T>();
			return component != null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			this.CollectOwn(typeof(T), list);
			return list.ToArray();
		}

		private void CollectOwn<T>(Type type, List<T> results)
		{
			foreach (Component c in this.m_Components)
			{
				if (!c.m_Destroyed && type.IsInstanceOfType(c))
				{
					results.Add((T)(object)c);
				}
			}
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return (T)(object)this.GetComponentInChildren(typeof(T), includeInactive);
		}

		private Component GetComponentInChildren(Type type, bool includeInactive)
		{
			if (!includeInactive && !this.activeInHierarchy)
			{
				return null;
			}
			return FindInChildren(this, type, includeInactive);
		}

		private static Component FindInChildren(GameObject go, Type type, bool includeInactive)
		{
			if (!includeInactive && !go.m_ActiveSelf)
			{
				return null;
			}
			Component own = go.GetComponent(type);
			if (own != null)
			{
				return own;
			}
			foreach (Transform child in go.m_Transform.m_Children)
			{
				Component found = FindInChildren(child.m_GameObject, type, includeInactive);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			this.GetComponentsInChildren<T>(includeInactive, list);
			return list.ToArray();
		}

		private void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
		{
			results.Clear();
			if (!includeInactive && !this.activeInHierarchy)
			{
				return;
			}
			CollectInChildren(this, typeof(T), includeInactive, results);
		}

		private static void CollectInChildren<T>(GameObject go, Type type, bool includeInactive, List<T> results)
		{
			if (!includeInactive && !go.m_ActiveSelf)
			{
				return;
			}
			go.CollectOwn(type, results);
			foreach (Transform child in go.m_Transform.m_Children)
			{
				CollectInChildren(child.m_GameObject, type, includeInactive, results);
			}
		}

		public T GetComponentInParent<T>(bool includeInactive)
		{
			return (T)(object)this.GetComponentInParent(typeof(T), includeInactive);
		}

		private Component GetComponentInParent(Type type, bool includeInactive)
		{
			for (Transform t = this.m_Transform; t != null; t = t.m_Parent)
			{
				GameObject go = t.m_GameObject;
				if (!includeInactive && !go.activeInHierarchy)
				{
					continue;
				}
				Component c = go.GetComponent(type);
				if (c != null)
				{
					return c;
				}
			}
			return null;
		}

		// ---- messages ----

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			// A destroyed object silently gets nothing here, where Unity throws
			// MissingReferenceException.
			if (this.m_Destroyed)
			{
				return;
			}
			Messages.SendToObject(this, methodName, value);
		}

		// ---- find ----

		public static GameObject Find(string name)
		{
			return Registry.FindGameObject(name);
		}
	}

	public enum SendMessageOptions
	{
		DontRequireReceiver = 1
	}
}
