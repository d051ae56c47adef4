// Stand-in for the Unity engine (UnityEngine): the host side of the headless engine — frames, lifecycle, destroys and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		static readonly List<KeyValuePair<GameObject, double>> delayedDestroys = new List<KeyValuePair<GameObject, double>>();
		static readonly List<GameObject> frameDestroys = new List<GameObject>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> nextDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> nextHeld = new HashSet<KeyCode>();
		static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();

		static bool inFrame;
		static int frameCount;
		static double clock;
		static string sceneRequest;
		const double Epsilon = 1e-6;

		/// <summary>Builds the scene that Application.LoadLevel asked for, after the old scene's objects are destroyed.</summary>
		public static Action<string> SceneLoader;

		/// <summary>Every line Debug wrote.</summary>
		public static List<string> Log { get; } = new List<string>();

		/// <summary>"Sound: name" for every clip played.</summary>
		public static List<string> PlayedClips { get; } = new List<string>();

		class PendingInvoke
		{
			public MonoBehaviour target;
			public string method;
			public double at;
			public int frame;
		}

		/// <summary>One frame: time advances, then Starts, the host's input, Updates, due Invokes, coroutines, delayed and end-of-frame destroys, and a requested scene load.</summary>
		public static void Frame(float deltaTime = 0.05f, Action input = null)
		{
			frameCount++;
			clock += deltaTime;
			Time.deltaTime = deltaTime;
			Time.time = (float)clock;
			keysDown.UnionWith(nextDown);
			keysHeld.UnionWith(nextHeld);
			keysHeld.UnionWith(nextDown);
			nextDown.Clear();
			nextHeld.Clear();
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);

			inFrame = true;
			try
			{
				MonoBehaviour[] snapshot = behaviours.ToArray();
				foreach (MonoBehaviour mb in snapshot)
				{
					if (!mb.destroyed && mb.awoken && !mb.started && mb.enabled && mb.gameObjectValue.activeInHierarchy)
					{
						mb.started = true;
						CallMessage(mb, "Start");
					}
				}
				if (input != null)
					input();
				foreach (MonoBehaviour mb in snapshot)
				{
					if (!mb.destroyed && mb.started && mb.enabled && mb.gameObjectValue.activeInHierarchy)
						CallMessage(mb, "Update");
				}

				foreach (PendingInvoke inv in invokes.ToArray())
				{
					if (inv.target.destroyed)
					{
						invokes.Remove(inv);
						continue;
					}
					if (frameCount <= inv.frame || clock + Epsilon < inv.at || !invokes.Contains(inv))
						continue;
					invokes.Remove(inv);
					MethodInfo m = FindMethod(inv.target.GetType(), inv.method, 0);
					if (m == null)
						Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
					else
						Call(inv.target, m, null);
				}

				foreach (Coroutine co in coroutines.ToArray())
				{
					if (co.done || co.waitsForCoroutine || frameCount <= co.frame || clock + Epsilon < co.until)
						continue;
					Step(co);
				}
				coroutines.RemoveAll(c => c.done);

				foreach (KeyValuePair<GameObject, double> d in delayedDestroys.ToArray())
				{
					if (clock + Epsilon >= d.Value)
					{
						delayedDestroys.Remove(d);
						Destroy(d.Key);
					}
				}
			}
			finally
			{
				while (frameDestroys.Count > 0)
				{
					GameObject[] list = frameDestroys.ToArray();
					frameDestroys.Clear();
					foreach (GameObject go in list)
						DestroyNow(go);
				}
				inFrame = false;
				keysDown.Clear();
				keysHeld.Clear();
			}

			if (sceneRequest != null)
			{
				string scene = sceneRequest;
				sceneRequest = null;
				LoadScene(scene);
			}
		}

		/// <summary>Destroys every object at once and clears coroutines, invokes, keys, Log, PlayedClips, GUI input, resources and time. PlayerPrefs stay.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parentValue == null)
					DestroyNow(go);
			foreach (GameObject go in objects)
				go.destroyed = true;
			objects.Clear();
			behaviours.Clear();
			foreach (Coroutine co in coroutines)
				co.done = true;
			coroutines.Clear();
			invokes.Clear();
			delayedDestroys.Clear();
			frameDestroys.Clear();
			resources.Clear();
			keysDown.Clear();
			keysHeld.Clear();
			nextDown.Clear();
			nextHeld.Clear();
			sceneRequest = null;
			frameCount = 0;
			clock = 0;
			Time.time = 0;
			Time.deltaTime = 0;
			Application.loadedLevelName = "";
			Screen.width = 1024;
			Screen.height = 768;
			ResetGui();
			Log.Clear();
			PlayedClips.Clear();
		}

		/// <summary>key reads as down (GetKeyDown and GetKey) during the next frame only; held keys read as held (GetKey) in that frame.</summary>
		public static void PressKey(KeyCode key, params KeyCode[] held)
		{
			nextDown.Add(key);
			nextHeld.UnionWith(held);
		}

		/// <summary>What Resources.Load(path) returns.</summary>
		public static void RegisterResource(string path, Object obj)
		{
			resources[path] = obj;
		}

		internal static void WriteLine(string line)
		{
			Console.Out.WriteLine(line);
			Log.Add(line);
		}

		// ---- lifecycle ----

		internal static void Wake(MonoBehaviour mb)
		{
			if (mb.awoken || mb.destroyed)
				return;
			mb.awoken = true;
			CallMessage(mb, "Awake");
		}

		/// <summary>Runs Awake, or stops coroutines, when an object's activeInHierarchy changed.</summary>
		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now)
				return;
			if (now)
				Activate(go);
			else
				Deactivate(go);
		}

		/// <summary>
		/// Activation only runs Awake here, and Deactivate below only stops coroutines, unlike
		/// Unity, which also sends OnEnable to enabled behaviours on activation and OnDisable on
		/// deactivation.
		/// </summary>
		static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy)
					return;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
					Wake(mb);
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObjectValue.activeSelfValue && !child.destroyed)
					Activate(child.gameObjectValue);
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
					StopCoroutines(mb);
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObjectValue.activeSelfValue)
					Deactivate(child.gameObjectValue);
		}

		static MethodInfo[] FindMethods(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + "|" + name;
			MethodInfo[] found;
			if (methodCache.TryGetValue(key, out found))
				return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition)
						list.Add(m);
			found = list.ToArray();
			methodCache[key] = found;
			return found;
		}

		static MethodInfo FindMethod(Type type, string name, int parameterCount)
		{
			foreach (MethodInfo m in FindMethods(type, name))
				if (m.GetParameters().Length == parameterCount)
					return m;
			return null;
		}

		/// <summary>Calls a message by name, with the value when the method takes it; a returned IEnumerator runs as a coroutine.</summary>
		internal static void CallMessage(MonoBehaviour mb, string name, object value = null)
		{
			MethodInfo method = null;
			object[] args = null;
			if (value != null)
			{
				foreach (MethodInfo m in FindMethods(mb.GetType(), name))
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value))
					{
						method = m;
						args = new object[] { value };
						break;
					}
				}
			}
			if (method == null)
				method = FindMethod(mb.GetType(), name, 0);
			if (method != null)
				Call(mb, method, args);
		}

		static void Call(MonoBehaviour mb, MethodInfo method, object[] args)
		{
			object result;
			try
			{
				result = method.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return;
			}
			IEnumerator routine = result as IEnumerator;
			// Every message that returns an IEnumerator runs as a coroutine here, Awake and Update
			// included, unlike Unity, which does not accept Awake or Update as coroutines.
			if (routine != null && !mb.destroyed)
				StartCoroutine(mb, routine);
		}

		// ---- coroutines and invokes ----

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (mb.destroyed)
				return null;
			if (!mb.gameObjectValue.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.owner = mb;
			co.routine = routine;
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			while (true)
			{
				if (co.done)
					return;
				co.waitsForCoroutine = false;
				bool more;
				try
				{
					more = co.routine.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					more = false;
				}
				if (co.done)
					return;
				if (!more)
				{
					co.done = true;
					foreach (Coroutine w in co.waiters.ToArray())
						if (!w.done && w.waitsForCoroutine)
							Step(w);
					co.waiters.Clear();
					return;
				}
				object y = co.routine.Current;
				co.frame = frameCount;
				co.until = 0;
				WaitForSeconds wait = y as WaitForSeconds;
				if (wait != null)
				{
					co.until = clock + wait.seconds;
					return;
				}
				Coroutine other = y as Coroutine;
				if (other != null)
				{
					if (other.done)
						continue;
					co.waitsForCoroutine = true;
					other.waiters.Add(co);
					return;
				}
				// null and any other value: resume next frame
				return;
			}
		}

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in coroutines)
				if (ReferenceEquals(co.owner, mb))
					co.done = true;
		}

		internal static void AddInvoke(MonoBehaviour mb, string methodName, float time)
		{
			PendingInvoke inv = new PendingInvoke();
			inv.target = mb;
			inv.method = methodName;
			inv.at = clock + time;
			inv.frame = frameCount;
			invokes.Add(inv);
		}

		internal static void CancelInvoke(MonoBehaviour mb, string methodName)
		{
			invokes.RemoveAll(i => ReferenceEquals(i.target, mb) && (methodName == null || i.method == methodName));
		}

		// ---- destroying and scenes ----

		internal static void Destroy(GameObject obj)
		{
			if ((object)obj != null && !obj.destroyed && !frameDestroys.Contains(obj))
				frameDestroys.Add(obj);
		}

		internal static void DestroyDelayed(GameObject obj, float t)
		{
			delayedDestroys.Add(new KeyValuePair<GameObject, double>(obj, clock + t));
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed)
				return;
			List<GameObject> tree = new List<GameObject>();
			Collect(go, tree);
			foreach (GameObject g in tree)
				foreach (Component c in g.components.ToArray())
					EndBehaviour(c as MonoBehaviour);
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.components)
					c.destroyed = true;
				g.destroyed = true;
			}
			Transform parent = go.transform.parentValue;
			if (parent != null)
				parent.children.Remove(go.transform);
		}

		static void Collect(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.transform.children)
				Collect(child.gameObjectValue, tree);
		}

		static void EndBehaviour(MonoBehaviour mb)
		{
			if (mb == null || mb.destroyed)
				return;
			StopCoroutines(mb);
			CancelInvoke(mb, null);
			// Destroying sends only OnDestroy, and only to awoken behaviours, unlike Unity, which
			// first sends OnDisable to each enabled behaviour on an active object.
			if (mb.awoken)
				CallMessage(mb, "OnDestroy");
		}

		internal static void RequestScene(string name)
		{
			if (inFrame)
				sceneRequest = name;
			else
				LoadScene(name);
		}

		static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && !go.keptOnLoad && go.transform.parentValue == null)
					DestroyNow(go);
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			Application.loadedLevelName = name;
			if (SceneLoader != null)
				SceneLoader(name);
		}
	}
}
