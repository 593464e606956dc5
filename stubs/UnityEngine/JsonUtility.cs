// Stand-in for Unity's JsonUtility (UnityEngine): JSON of an object's serialized fields, as Unity's serializer sees them:
// public and [SerializeField] instance fields (not readonly, not [NonSerialized]) whose types Unity serializes
// (primitives, strings, enums as numbers, the engine's structs, [Serializable] classes and structs, arrays and List<T>
// of those). Properties, dictionaries and delegates are left out. Like Unity, a null string is written "" and a null
// [Serializable] object, array or list is written empty. Newtonsoft.Json does the text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public static class JsonUtility
	{
		private static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings
		{
			ContractResolver = new UnityFieldsResolver(),
			Formatting = Formatting.None,
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			FloatFormatHandling = FloatFormatHandling.DefaultValue
		};

		public static string ToJson(object obj)
		{
			if (obj == null)
			{
				return "";
			}
			return JsonConvert.SerializeObject(obj, s_Settings);
		}

		/// <summary>Whether Unity's serializer writes a field of this type.</summary>
		internal static bool IsSerializableType(Type t, int depth = 0)
		{
			if (depth > 8)
			{
				return false;
			}
			if (t.IsPrimitive || t.IsEnum || t == typeof(string))
			{
				return true;
			}
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.IsPointer)
			{
				return false;
			}
			if (typeof(Object).IsAssignableFrom(t))
			{
				return true;
			}
			if (t.IsArray)
			{
				return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), depth + 1);
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				return IsSerializableType(t.GetGenericArguments()[0], depth + 1);
			}
			if (t.IsValueType && t.Assembly == typeof(JsonUtility).Assembly)
			{
				return true;
			}
			return IsSerializableClass(t);
		}

		/// <summary>A [Serializable] class or struct of the game or the stand-ins (not the .NET library's own types, such as
		/// Dictionary or HashSet, which Unity does not serialize).</summary>
		internal static bool IsSerializableClass(Type t)
		{
			return (t.Attributes & TypeAttributes.Serializable) != 0 && !(t.Namespace != null && (t.Namespace == "System" || t.Namespace.StartsWith("System.", StringComparison.Ordinal)));
		}

		/// <summary>The instance fields that Unity serializes for this type, base classes first.</summary>
		internal static List<FieldInfo> SerializedFields(Type type)
		{
			List<Type> chain = new List<Type>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(ValueType); t = t.BaseType)
			{
				chain.Insert(0, t);
			}
			List<FieldInfo> fields = new List<FieldInfo>();
			foreach (Type t in chain)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (IsSerializedField(f))
					{
						fields.Add(f);
					}
				}
			}
			return fields;
		}

		internal static bool IsSerializedField(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized)
			{
				return false;
			}
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
			{
				return false;
			}
			return IsSerializableType(f.FieldType);
		}

		private sealed class UnityFieldsResolver : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				List<MemberInfo> members = new List<MemberInfo>();
				foreach (FieldInfo f in SerializedFields(objectType))
				{
					if (!typeof(Object).IsAssignableFrom(f.FieldType))
					{
						members.Add(f);
					}
				}
				return members;
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty property = base.CreateProperty(member, memberSerialization);
				FieldInfo field = (FieldInfo)member;
				property.Readable = true;
				property.Writable = true;
				property.ValueProvider = new EmptyForNullProvider(field);
				return property;
			}

			protected override JsonObjectContract CreateObjectContract(Type objectType)
			{
				JsonObjectContract contract = base.CreateObjectContract(objectType);
				if (contract.DefaultCreator == null && !objectType.IsAbstract && !objectType.IsInterface)
				{
					contract.DefaultCreator = () => Activator.CreateInstance(objectType, true);
				}
				return contract;
			}
		}

		// Writes "" for a null string and an empty object / array for a null serializable object, as Unity does.
		private sealed class EmptyForNullProvider : IValueProvider
		{
			private readonly FieldInfo m_Field;

			public EmptyForNullProvider(FieldInfo field)
			{
				this.m_Field = field;
			}

			public object GetValue(object target)
			{
				object value = this.m_Field.GetValue(target);
				if (value != null)
				{
					return value;
				}
				Type t = this.m_Field.FieldType;
				if (t == typeof(string))
				{
					return "";
				}
				if (t.IsArray)
				{
					return Array.CreateInstance(t.GetElementType(), 0);
				}
				if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				{
					return Activator.CreateInstance(t, true);
				}
				return null;
			}

			public void SetValue(object target, object value)
			{
				this.m_Field.SetValue(target, value);
			}
		}
	}
}
