// Stand-in for Unity's Component (UnityEngine): a part attached to a GameObject. Reaches its GameObject and Transform,
// the tag, the GetComponent family (which all ask the GameObject) and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject
		{
			get { return this.m_GameObject; }
		}

		public Transform transform
		{
			get { return this.m_GameObject != null ? this.m_GameObject.transform : null; }
		}

		internal override string GetObjectName()
		{
			return this.m_GameObject != null ? this.m_GameObject.name : base.GetObjectName();
		}

		internal override void SetObjectName(string value)
		{
			if (this.m_GameObject != null)
			{
				this.m_GameObject.name = value;
			}
			else
			{
				base.SetObjectName(value);
			}
		}

		public string tag
		{
			get { return this.m_GameObject.tag; }
			set { this.m_GameObject.tag = value; }
		}

		public bool CompareTag(string tag)
		{
			return this.m_GameObject.CompareTag(tag);
		}

		public T GetComponent<T>()
		{
			return this.m_GameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return this.m_GameObject.GetComponent(type);
		}

		public bool TryGetComponent<T>(out T component)
		{
			return this.m_GameObject.TryGetComponent<T>(out component);
		}

		public T[] GetComponents<T>()
		{
			return this.m_GameObject.GetComponents<T>();
		}

		public void GetComponents<T>(List<T> results)
		{
			this.m_GameObject.GetComponents<T>(results);
		}

		public Component[] GetComponents(Type type)
		{
			return this.m_GameObject.GetComponents(type);
		}

		public T GetComponentInChildren<T>()
		{
			return this.m_GameObject.GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return this.m_GameObject.GetComponentInChildren<T>(includeInactive);
		}

		public Component GetComponentInChildren(Type type)
		{
			return this.m_GameObject.GetComponentInChildren(type, false);
		}

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			return this.m_GameObject.GetComponentInChildren(type, includeInactive);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return this.m_GameObject.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return this.m_GameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
		{
			this.m_GameObject.GetComponentsInChildren<T>(includeInactive, results);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			return this.m_GameObject.GetComponentsInChildren(type, includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			return this.m_GameObject.GetComponentInParent<T>(false);
		}

		public T GetComponentInParent<T>(bool includeInactive)
		{
			return this.m_GameObject.GetComponentInParent<T>(includeInactive);
		}

		public Component GetComponentInParent(Type type)
		{
			return this.m_GameObject.GetComponentInParent(type, false);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			this.m_GameObject.SendMessage(methodName, value, options);
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}
}
