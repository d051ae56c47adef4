// Stand-in for the Unity engine (UnityEngine): the base of every engine object, with Unity's "fake null" once destroyed.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;
		internal bool keptOnLoad;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value ?? ""; }
		}

		static bool IsNull(Object o)
		{
			return (object)o == null || o.destroyed;
		}

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x), yNull = IsNull(y);
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Instantiate((GameObject)original, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Instantiate((GameObject)original, t => t.position = position);
		}

		/// <summary>The root object (or a component's) then outlives scene loads, not Engine.Reset, as assets do.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			Component c = target as Component;
			(c != null ? c.gameObject : (GameObject)target).keptOnLoad = true;
		}

		/// <summary>The GameObject goes at the end of the current frame (or of the next one, when called between frames), as in Unity.</summary>
		public static void Destroy(Object obj)
		{
			Engine.Destroy((GameObject)obj);
		}

		/// <summary>Destroys the GameObject once that much game time has passed.</summary>
		public static void Destroy(Object obj, float t)
		{
			Engine.DestroyDelayed((GameObject)obj, t);
		}

		/// <summary>Live components of that type (base types included) on active objects, in creation order.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy)
					continue;
				foreach (Component c in go.components)
					if (!c.destroyed && type.IsInstanceOfType(c))
						found.Add(c);
			}
			return found.ToArray();
		}
	}

	/// <summary>Marks a private field that Instantiate copies, as Unity's serializer does.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
