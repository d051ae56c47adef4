// Stand-in for the Unity engine (UnityEngine): components, behaviours and the Transform hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject gameObjectValue;

		public GameObject gameObject
		{
			get { return gameObjectValue; }
		}

		public Transform transform
		{
			get { return gameObjectValue.transform; }
		}

		/// <summary>A component's name is its GameObject's name.</summary>
		public override string name
		{
			get { return gameObjectValue.name; }
			set { gameObjectValue.name = value; }
		}

		public T GetComponentInChildren<T>()
		{
			return gameObjectValue.GetComponentInChildren<T>();
		}

		public T GetComponent<T>()
		{
			return gameObjectValue.GetComponent<T>();
		}

		public void SendMessage(string methodName)
		{
			gameObjectValue.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			gameObjectValue.Send(methodName, value);
		}

	}

	public class Behaviour : Component
	{
		[SerializeField] bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			// This only stores the flag, unlike Unity, which also sends OnEnable or OnDisable when
			// the flag changes on an active object.
			set { enabledValue = value; }
		}
	}

	/// <summary>Position and scale in the hierarchy; world = parent world position + parent world scale * local position (no rotation).</summary>
	public class Transform : Component
	{
		internal Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		internal Transform()
		{
		}

		/// <summary>Setting it keeps the local values.</summary>
		public Transform parent
		{
			get { return parentValue; }
			// Unity keeps the world position here and changes the local one, but this stub keeps
			// the local values instead.
			set
			{
				if (ReferenceEquals(parentValue, value))
					return;
				bool was = gameObjectValue.activeInHierarchy;
				if (parentValue != null)
					parentValue.children.Remove(this);
				parentValue = value;
				if (value != null)
					value.children.Add(this);
				Engine.ActiveChanged(gameObjectValue, was);
			}
		}

		internal Vector3 lossyScale
		{
			get
			{
				Vector3 s = localScale;
				for (Transform t = parentValue; t != null; t = t.parentValue)
					s = Vector3.Scale(s, t.localScale);
				return s;
			}
		}

		public Vector3 position
		{
			get
			{
				if (parentValue == null)
					return localPosition;
				return parentValue.position + Vector3.Scale(parentValue.lossyScale, localPosition);
			}
			set
			{
				if (parentValue == null)
				{
					localPosition = value;
					return;
				}
				Vector3 s = parentValue.lossyScale;
				Vector3 d = value - parentValue.position;
				localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}
}
