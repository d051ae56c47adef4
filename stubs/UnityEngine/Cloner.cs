// Stand-in for the Unity engine (UnityEngine): Instantiate's copy of a GameObject tree, following Unity's serialization rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Copies every instance field that is public or [SerializeField], not [NonSerialized], readonly or a delegate,
	/// through the class hierarchy. References into the copied tree point at the copies; other engine objects stay
	/// shared; [Serializable] classes, Lists and arrays are cloned by value.
	/// </summary>
	static class Cloner
	{
		const int MaxDepth = 10;
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		internal static GameObject Instantiate(GameObject sourceRoot, Action<Transform> place)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<GameObject> order = new List<GameObject>();
			GameObject root = CopyTree(sourceRoot, null, map, order);
			root.name = sourceRoot.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				Component from = pair.Key as Component;
				if (from != null && !(from is Transform))
					CopyFields(from, pair.Value, map, 0);
			}
			if (place != null)
				place(root.transform);
			foreach (GameObject go in order)
			{
				foreach (Component c in go.components.ToArray())
				{
					if (!go.activeInHierarchy)
						break;
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null)
						Engine.Wake(mb);
				}
			}
			return root;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<GameObject> order)
		{
			GameObject copy = new GameObject(source.name);
			copy.activeSelfValue = source.activeSelfValue;
			order.Add(copy);
			map[source] = copy;
			Transform st = source.transform, ct = copy.transform;
			map[st] = ct;
			ct.localPosition = st.localPosition;
			ct.localScale = st.localScale;
			if (parent != null)
			{
				ct.parentValue = parent;
				parent.children.Add(ct);
			}
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed)
					map[c] = copy.AddComponentNoAwake(c.GetType());
			foreach (Transform child in st.children)
				if (!child.destroyed)
					CopyTree(child.gameObjectValue, ct, map, order);
			return copy;
		}

		static object CreateInstance(Type type)
		{
			if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(type, true);
			return RuntimeHelpers.GetUninitializedObject(type);
		}

		static FieldInfo[] SerializedFields(Type type)
		{
			FieldInfo[] fields;
			if (fieldCache.TryGetValue(type, out fields))
				return fields;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
						continue;
					if (!Supported(f.FieldType))
						continue;
					list.Add(f);
				}
			}
			fields = list.ToArray();
			fieldCache[type] = fields;
			return fields;
		}

		static bool IsSerializableClass(Type t)
		{
			// Framework collections other than List and arrays are not serialized, as in Unity.
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface
				&& (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		static bool Supported(Type t)
		{
			// Any struct counts as supported and is copied, unlike Unity, which copies only its
			// own value types and structs marked [Serializable].
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType)
				return true;
			if (typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return t.GetArrayRank() == 1 && Supported(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return Supported(t.GetGenericArguments()[0]);
			return IsSerializableClass(t) && !typeof(Delegate).IsAssignableFrom(t);
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType()))
				f.SetValue(to, CloneValue(f.GetValue(from), map, depth));
		}

		static object CloneValue(object value, Dictionary<Object, Object> map, int depth)
		{
			// A null field stays null in the copy, unlike Unity, which cannot hold null in a field
			// of a [Serializable] class type and gives the copy a new default instance there.
			if (value == null)
				return null;
			Object uo = value as Object;
			if ((object)uo != null)
			{
				Object mapped;
				return map.TryGetValue(uo, out mapped) ? mapped : uo;
			}
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string || t.IsValueType)
				return value;
			if (depth >= MaxDepth)
				return null;
			Array array = value as Array;
			if (array != null)
			{
				if (array.Rank != 1)
					return array.Clone();
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(CloneValue(array.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList source = (IList)value;
				IList copy = (IList)Activator.CreateInstance(t, source.Count);
				foreach (object item in source)
					copy.Add(CloneValue(item, map, depth + 1));
				return copy;
			}
			if (IsSerializableClass(t))
			{
				// The copy takes the value's runtime type, so a derived instance stays derived,
				// unlike Unity's plain serialization, which copies such a field as its declared
				// type and drops the derived part.
				object copy = CreateInstance(t);
				CopyFields(value, copy, map, depth + 1);
				return copy;
			}
			return value;
		}
	}
}
