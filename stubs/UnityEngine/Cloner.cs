// Part of the stand-in Unity engine: what Object.Instantiate does. A GameObject (or a Component's GameObject) is cloned
// with its children and components; a ScriptableObject or another asset (Material, Mesh, ...) is copied.
// Field copying follows Unity's serializer: for game scripts the public and [SerializeField] fields of serializable types;
// for the stand-ins' own types (this assembly and the Plugins stand-ins) every instance field except [NonSerialized] ones
// and delegates. References to
// Objects inside the cloned tree are pointed at their clones, others stay; arrays, List<T> (and the engine's dictionaries)
// are copied element by element, [Serializable] plain objects deeply. After the tree is built and placed, Awake and
// OnEnable run for its components if it is active in the hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		private const int MaxDepth = 10;
		private static readonly Assembly EngineAssembly = typeof(Object).Assembly;
		private static readonly Dictionary<Assembly, bool> s_StandInAssemblies = new Dictionary<Assembly, bool>();
		private static readonly Dictionary<Type, FieldInfo[]> s_FieldCache = new Dictionary<Type, FieldInfo[]>();

		private sealed class Context
		{
			public readonly Dictionary<Object, Object> Map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);

			public Object Remap(Object o)
			{
				Object clone;
				return this.Map.TryGetValue(o, out clone) ? clone : o;
			}
		}

		internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, bool usePose, Vector3 position, Quaternion rotation)
		{
			if ((object)original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			if (original.m_Destroyed)
			{
				throw new MissingReferenceException("The object of type '" + original.GetType().Name + "' has been destroyed but you are still trying to access it.");
			}
			GameObject go = original as GameObject;
			Component component = original as Component;
			if (go != null || component != null)
			{
				return CloneTree(go ?? component.m_GameObject, component, parent, worldPositionStays, usePose, position, rotation);
			}
			ScriptableObject so = original as ScriptableObject;
			if (so != null)
			{
				return CloneScriptableObject(so);
			}
			return CloneAsset(original);
		}

		// ---- GameObject trees ----

		private static Object CloneTree(GameObject source, Component wanted, Transform parent, bool worldPositionStays, bool usePose, Vector3 position, Quaternion rotation)
		{
			Context ctx = new Context();
			List<(Component from, Component to)> pairs = new List<(Component, Component)>();
			GameObject root = BuildTree(source, null, ctx, pairs);
			root.name = source.name + "(Clone)";
			foreach ((Component from, Component to) pair in pairs)
			{
				CopyFields(pair.from, pair.to, pair.from.GetType(), ctx, 0, false);
			}

			Transform rt = root.m_Transform;
			Transform st = source.m_Transform;
			if ((object)parent != null && !parent.m_Destroyed)
			{
				rt.m_Parent = parent;
				parent.m_Children.Add(rt);
			}
			if (usePose)
			{
				rt.position = position;
				rt.rotation = rotation;
			}
			else if ((object)rt.m_Parent == null || worldPositionStays)
			{
				rt.position = st.position;
				rt.rotation = st.rotation;
				if ((object)rt.m_Parent != null)
				{
					Vector3 world = st.lossyScale;
					Vector3 ps = rt.m_Parent.lossyScale;
					rt.m_LocalScale = new Vector3(ps.x == 0f ? world.x : world.x / ps.x, ps.y == 0f ? world.y : world.y / ps.y, ps.z == 0f ? world.z : world.z / ps.z);
				}
			}

			if (root.activeInHierarchy)
			{
				List<GameObject> active = new List<GameObject>();
				CollectActive(root, active);
				foreach (GameObject g in active)
				{
					foreach (Component c in g.m_Components.ToArray())
					{
						Lifecycle.Activate(c);
					}
				}
			}
			return wanted != null ? ctx.Remap(wanted) : root;
		}

		private static void CollectActive(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.m_Transform.m_Children)
			{
				if (child.m_GameObject.m_ActiveSelf)
				{
					CollectActive(child.m_GameObject, into);
				}
			}
		}

		private static GameObject BuildTree(GameObject source, GameObject parentClone, Context ctx, List<(Component, Component)> pairs)
		{
			Transform st = source.m_Transform;
			RectTransform srt = st as RectTransform;
			GameObject clone = new GameObject(source.name, srt != null, source.m_ActiveSelf);
			clone.layer = source.layer;
			clone.tag = source.tag;
			ctx.Map[source] = clone;

			Transform ct = clone.m_Transform;
			ctx.Map[st] = ct;
			ct.m_LocalPosition = st.m_LocalPosition;
			ct.m_LocalRotation = st.m_LocalRotation;
			ct.m_LocalScale = st.m_LocalScale;
			if (srt != null)
			{
				RectTransform crt = (RectTransform)ct;
				crt.m_AnchorMin = srt.m_AnchorMin;
				crt.m_AnchorMax = srt.m_AnchorMax;
				crt.m_Pivot = srt.m_Pivot;
				crt.m_SizeDelta = srt.m_SizeDelta;
				crt.m_AnchoredPosition = srt.m_AnchoredPosition;
			}
			if (parentClone != null)
			{
				ct.m_Parent = parentClone.m_Transform;
				parentClone.m_Transform.m_Children.Add(ct);
			}

			foreach (Component c in source.m_Components)
			{
				if (c.m_Destroyed || c is Transform)
				{
					continue;
				}
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				Lifecycle.Attach(clone, copy);
				Behaviour b = c as Behaviour;
				if (b != null)
				{
					((Behaviour)copy).m_Enabled = b.m_Enabled;
				}
				ctx.Map[c] = copy;
				pairs.Add((c, copy));
			}

			foreach (Transform child in st.m_Children)
			{
				if (!child.m_Destroyed)
				{
					BuildTree(child.m_GameObject, clone, ctx, pairs);
				}
			}
			return clone;
		}

		// ---- ScriptableObjects and assets ----

		private static Object CloneScriptableObject(ScriptableObject source)
		{
			Context ctx = new Context();
			ScriptableObject copy = (ScriptableObject)Activator.CreateInstance(source.GetType(), true);
			ctx.Map[source] = copy;
			CopyFields(source, copy, source.GetType(), ctx, 0, false);
			copy.name = source.name + "(Clone)";
			Lifecycle.ScriptableObjectCreated(copy);
			return copy;
		}

		private static Object CloneAsset(Object source)
		{
			Context ctx = new Context();
			Object copy = source.CloneShallow();
			ctx.Map[source] = copy;
			CopyFields(source, copy, source.GetType(), ctx, 0, true);
			copy.name = source.name + "(Clone)";
			return copy;
		}

		// ---- fields ----

		// The engine stand-in and the plug-in stand-ins keep their state in plain fields, all of which belong to the copy.
		private static bool IsStandIn(Type t)
		{
			Assembly a = t.Assembly;
			if (a == EngineAssembly)
			{
				return true;
			}
			bool standIn;
			if (!s_StandInAssemblies.TryGetValue(a, out standIn))
			{
				standIn = a.GetName().Name == "Plugins";
				s_StandInAssemblies[a] = standIn;
			}
			return standIn;
		}

		private static bool IsBookkeeping(Type t)
		{
			return t == typeof(object) || t == typeof(ValueType) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
				|| t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(ScriptableObject);
		}

		/// <summary>The fields to copy for a type: per declaring class, Unity's serialized fields for game classes, every
		/// field for the stand-ins' classes; the bookkeeping of Object/Component/Behaviour/MonoBehaviour/Transform excluded.
		/// [NonSerialized] fields and delegates of the engine's classes are listed too, flagged by IsSkipped.</summary>
		private static FieldInfo[] FieldsOf(Type type)
		{
			FieldInfo[] fields;
			if (s_FieldCache.TryGetValue(type, out fields))
			{
				return fields;
			}
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && !IsBookkeeping(t); t = t.BaseType)
			{
				bool engine = IsStandIn(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (engine || JsonUtility.IsSerializedField(f))
					{
						list.Add(f);
					}
				}
			}
			fields = list.ToArray();
			s_FieldCache[type] = fields;
			return fields;
		}

		private static bool IsSkipped(FieldInfo f)
		{
			return f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType);
		}

		// Copies src's fields into dst. resetSkipped: dst is a memberwise copy, so its skipped fields are cleared.
		private static void CopyFields(object src, object dst, Type type, Context ctx, int depth, bool resetSkipped)
		{
			foreach (FieldInfo f in FieldsOf(type))
			{
				if (IsSkipped(f))
				{
					if (resetSkipped)
					{
						f.SetValue(dst, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
					}
					continue;
				}
				f.SetValue(dst, CopyValue(f.GetValue(src), ctx, depth));
			}
		}

		private static object CopyValue(object value, Context ctx, int depth)
		{
			if (value == null)
			{
				return null;
			}
			Object obj = value as Object;
			if ((object)obj != null)
			{
				return ctx.Remap(obj);
			}
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string || value is Delegate || depth >= MaxDepth)
			{
				return value is Delegate ? null : value;
			}
			Array array = value as Array;
			if (array != null)
			{
				if (array.Rank != 1)
				{
					return array.Clone();
				}
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(CopyValue(array.GetValue(i), ctx, depth + 1), i);
				}
				return copy;
			}
			if (t.IsGenericType)
			{
				Type def = t.GetGenericTypeDefinition();
				if (def == typeof(List<>))
				{
					IList copy = (IList)Activator.CreateInstance(t);
					foreach (object item in (IList)value)
					{
						if (!(item is Delegate))
						{
							copy.Add(CopyValue(item, ctx, depth + 1));
						}
					}
					return copy;
				}
				if (def == typeof(Dictionary<,>) || def == typeof(SortedDictionary<,>))
				{
					IDictionary source = (IDictionary)value;
					IDictionary copy = (IDictionary)Activator.CreateInstance(t);
					foreach (DictionaryEntry e in source)
					{
						copy[CopyValue(e.Key, ctx, depth + 1)] = CopyValue(e.Value, ctx, depth + 1);
					}
					return copy;
				}
			}
			bool engine = IsStandIn(t);
			bool serializable = JsonUtility.IsSerializableClass(t);
			if (t.IsValueType)
			{
				if (engine || !serializable)
				{
					return value;
				}
				object box = value; // a fresh box from GetValue: its fields can be set in place
				CopyFields(value, box, t, ctx, depth + 1, false);
				return box;
			}
			if (!engine && !serializable)
			{
				return value;
			}
			object instance = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true)
				: RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(value, instance, t, ctx, depth + 1, false);
			return instance;
		}
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message)
		{
		}
	}
}
