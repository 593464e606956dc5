// Stand-in for Unity's Component (UnityEngine): a part attached to a GameObject. Reaches its GameObject and Transform,
// and the GetComponent family (which all ask the GameObject).

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		/// <summary>
		/// Reading gameObject on a destroyed component gives the stored object in this stub, where
		/// Unity throws MissingReferenceException.
		/// </summary>
		public GameObject gameObject
		{
			get { return this.m_GameObject; }
		}

		public Transform transform
		{
			get { return (object)this.m_GameObject != null ? this.m_GameObject.transform : null; }
		}

		internal override string GetObjectName()
		{
			return (object)this.m_GameObject != null ? this.m_GameObject.name : base.GetObjectName();
		}

		internal override void SetObjectName(string value)
		{
			if ((object)this.m_GameObject != null)
			{
				this.m_GameObject.name = value;
			}
			else
			{
				base.SetObjectName(value);
			}
		}

		public T GetComponent<T>()
		{
			return this.m_GameObject.GetComponent<T>();
		}

		public bool TryGetComponent<T>(out T component)
		{
			return this.m_GameObject.TryGetComponent<T>(out component);
		}

		public T[] GetComponents<T>()
		{
			return this.m_GameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return this.m_GameObject.GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return this.m_GameObject.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return this.m_GameObject.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return this.m_GameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			return this.m_GameObject.GetComponentInParent<T>(false);
		}
	}
}
