// Stand-in for the Unity engine (UnityEngine): a scene object holding a Transform and other components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		readonly Transform transformValue;

		public GameObject(string name)
		{
			this.name = name;
			transformValue = new Transform();
			transformValue.gameObjectValue = this;
			components.Add(transformValue);
			Engine.objects.Add(this);
		}

		public Transform transform
		{
			get { return transformValue; }
		}

		public bool activeSelf
		{
			get { return activeSelfValue; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transformValue; t != null; t = t.parentValue)
					if (!t.gameObjectValue.activeSelfValue)
						return false;
				return true;
			}
		}

		/// <summary>Activating runs Awake on components that never had it (this object and its active children).</summary>
		public void SetActive(bool value)
		{
			if (activeSelfValue == value || destroyed)
				return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			Engine.ActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			Component c = AddComponentNoAwake(componentType);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && activeInHierarchy)
				Engine.Wake(mb);
			return c;
		}

		internal Component AddComponentNoAwake(Type componentType)
		{
			if (componentType == typeof(Transform))
				return transformValue;
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.gameObjectValue = this;
			components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
				Engine.behaviours.Add(mb);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		/// <summary>This object first, then its active children, depth first.</summary>
		public T GetComponentInChildren<T>()
		{
			// The stub returns this object's own component even when the object is inactive, and
			// it descends only through children whose own active flag is set. Unity returns
			// components only from objects that are active in the hierarchy.
			T found = GetComponent<T>();
			if (found != null)
				return found;
			foreach (Transform child in transformValue.children)
			{
				if (!child.gameObjectValue.activeSelfValue)
					continue;
				found = child.gameObjectValue.GetComponentInChildren<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}

		/// <summary>Calls the method of that name (any visibility, base classes included) on every MonoBehaviour here.</summary>
		public void SendMessage(string methodName)
		{
			Send(methodName, null);
		}

		internal void Send(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed)
					Engine.CallMessage(mb, methodName, value);
			}
		}
	}
}
