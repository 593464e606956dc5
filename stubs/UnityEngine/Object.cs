// Stand-in for Unity's Object (UnityEngine.Object): the base of every engine object. Holds the name and instance id,
// gives Unity's "destroyed equals null" comparisons, Destroy / DestroyImmediate, Instantiate and the FindObject(s) look-ups
// over the registry of live objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private static int s_NextInstanceId;

		private int m_InstanceId;
		private string m_Name;
		internal bool m_Destroyed;
		internal bool m_DestroyPending;

		public Object()
		{
			this.m_InstanceId = ++s_NextInstanceId;
			this.m_Name = "";
		}

		public string name
		{
			get { return this.GetObjectName(); }
			set { this.SetObjectName(value); }
		}

		internal virtual string GetObjectName()
		{
			return this.m_Name;
		}

		internal virtual void SetObjectName(string value)
		{
			this.m_Name = value ?? "";
		}

		/// <summary>A field-by-field copy with its own instance id, alive (for Instantiate of assets such as Material).</summary>
		internal Object CloneShallow()
		{
			Object copy = (Object)this.MemberwiseClone();
			copy.m_InstanceId = ++s_NextInstanceId;
			copy.m_Destroyed = false;
			copy.m_DestroyPending = false;
			return copy;
		}

		public int GetInstanceID()
		{
			return this.m_InstanceId;
		}

		internal static bool IsNullOrDestroyed(Object o)
		{
			return (object)o == null || o.m_Destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNullOrDestroyed(a);
			bool bNull = IsNullOrDestroyed(b);
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNullOrDestroyed(o);
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (o == null && other != null && !(other is Object))
			{
				return false;
			}
			return this == o;
		}

		public override int GetHashCode()
		{
			return this.m_InstanceId;
		}

		// ---- Destroy ----

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (IsNullOrDestroyed(obj))
			{
				return;
			}
			Lifecycle.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNullOrDestroyed(obj))
			{
				return;
			}
			Lifecycle.DestroyNow(obj);
		}

		/// <summary>
		/// In Unity this call moves a root GameObject into a separate scene that later scene loads
		/// leave alone, and warns when the object is not a root; this stub does neither.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			// There is one scene and it is never unloaded: every object already survives.
		}

		// ---- Instantiate ----

		public static Object Instantiate(Object original)
		{
			return Cloner.Instantiate(original, null, false, false, default(Vector3), default(Quaternion));
		}

		public static Object Instantiate(Object original, Transform parent)
		{
			return Cloner.Instantiate(original, parent, false, false, default(Vector3), default(Quaternion));
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
		{
			return Cloner.Instantiate(original, parent, true, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Instantiate((Object)original, parent);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation, parent);
		}

		// ---- Find ----

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)Registry.FindFirst(typeof(T), false);
		}

		public static T FindObjectOfType<T>(bool includeInactive) where T : Object
		{
			return (T)Registry.FindFirst(typeof(T), includeInactive);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Registry.FindAll<T>(false);
		}

		public static T FindAnyObjectByType<T>() where T : Object
		{
			return (T)Registry.FindFirst(typeof(T), false);
		}
	}
}
