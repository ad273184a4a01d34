// Stand-in for the Unity player loop: holds the scene's objects and runs frames (life cycle, coroutines, Invoke, Destroy, scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The engine's frame loop, driven by the host (player/ or a test).
	/// <para>Host API: <see cref="Reset"/> clears every object and all engine state (the host hooks <see cref="SceneLoader"/>,
	/// <see cref="PressHandler"/> and the <see cref="Resetting"/> handlers stay); <see cref="LoadScene"/> loads a scene now;
	/// <see cref="RunFrame"/>/<see cref="RunFrames"/> run frames; input is fed through <see cref="Input"/>'s Feed* members,
	/// <see cref="PressButton"/> (a GUI button by label) and <see cref="Press"/> (an NGUI button by path).</para>
	/// <para>One frame, in Unity's order: Time advances one fixed step; Start for scripts not started yet; FixedUpdate; Update;
	/// due Invokes; coroutines waiting for a frame, seconds or an operation; engine work of built-in components (animation);
	/// LateUpdate; OnGUI; coroutines waiting for the end of the frame; due Destroys; requested scene loads; the frame's
	/// input edges (down/up) are cleared. An exception in any callback is logged and the frame goes on.</para>
	/// <para>Instantiate copies a script's public and [SerializeField] fields (objects inside the copied hierarchy are remapped,
	/// arrays, lists and [Serializable] classes copied); built-in components copy their state in CopyEngineState.</para>
	/// </summary>
	public static partial class EngineRuntime
	{
		private const int WaitFrame = 0;
		private const int WaitSeconds = 1;
		private const int WaitEndOfFrame = 2;
		private const int WaitObject = 3;

		private static readonly List<GameObject> s_Objects = new List<GameObject>();
		private static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
		private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		private static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
		private static readonly List<SceneRequest> s_SceneRequests = new List<SceneRequest>();
		private static readonly Dictionary<string, MethodInfo[]> s_MethodCache = new Dictionary<string, MethodInfo[]>();
		private static string s_LoadedLevelName = "";

		/// <summary>
		/// Set by the host: returns the action that creates the named scene's root objects, or null when no scene has that name.
		/// </summary>
		public static Func<string, Action> SceneLoader;

		/// <summary>Set by the NGUI stand-in: presses the NGUI button at a hierarchy path; false when there is none.</summary>
		public static Func<string, bool> PressHandler;

		/// <summary>Raised after a scene was loaded (name, additive).</summary>
		public static event Action<string, bool> SceneLoaded;

		/// <summary>Raised by Reset, so that other stand-ins clear their own static state.</summary>
		public static event Action Resetting;

		/// <summary>Where Debug.Log writes; standard output unless the host changes it.</summary>
		public static TextWriter Output = Console.Out;

		/// <summary>Game time added each frame, before timeScale (deterministic: no wall clock).</summary>
		public static float FrameStep = 0.02f;

		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;

		private sealed class InvokeEntry
		{
			public MonoBehaviour Owner;
			public string Method;
			public float Due;
			public float Rate;
		}

		private sealed class SceneRequest
		{
			public string Name;
			public bool Additive;
			public AsyncOperation Operation;
		}

		/// <summary>Name of the last scene loaded without additive.</summary>
		public static string LoadedLevelName
		{
			get { return s_LoadedLevelName; }
		}

		/// <summary>Whether a scene is being built right now.</summary>
		public static bool IsLoadingLevel { get; private set; }

		/// <summary>Forgets every object and all engine state: time, input, screen, GUI, logs handlers, random seed.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Objects)
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components)
				{
					c.m_Destroyed = true;
				}
			}
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_DestroyQueue.Clear();
			s_SceneRequests.Clear();
			s_LoadedLevelName = "";
			IsLoadingLevel = false;
			QuitRequested = false;
			FrameStep = 0.02f;
			Time.ResetState();
			Input.ResetState();
			Screen.ResetState();
			GUI.ResetState();
			Application.ResetState();
			Random.ResetState();
			if (Resetting != null)
			{
				Resetting();
			}
		}

		/// <summary>Runs <paramref name="count"/> frames.</summary>
		public static void RunFrames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				RunFrame();
			}
		}

		/// <summary>Runs one frame of the player loop.</summary>
		public static void RunFrame()
		{
			Time.Advance(FrameStep);
			CallStarts();
			CallEach("FixedUpdate");
			CallEach("Update");
			RunInvokes();
			RunCoroutines(false);
			foreach (Behaviour b in s_Behaviours.ToArray())
			{
				if (IsLive(b))
				{
					Guard(() => b.EngineTick(Time.deltaTime));
				}
			}
			CallEach("LateUpdate");
			GUI.BeginFrame();
			CallEach("OnGUI", GUI.BeginScript);
			GUI.EndFrame();
			RunCoroutines(true);
			RunDestroys();
			RunSceneRequests();
			Input.EndFrame();
		}

		/// <summary>Loads a scene now (the host's start-up): destroys the scene's objects except DontDestroyOnLoad ones, builds the new one.</summary>
		public static bool LoadScene(string name)
		{
			return LoadSceneNow(name, false);
		}

		/// <summary>Presses, in the next frame's OnGUI, the first GUI/GUILayout button with this label.</summary>
		public static void PressButton(string label)
		{
			GUI.s_PendingLabel = label;
		}

		/// <summary>Presses an NGUI button by its hierarchy path through <see cref="PressHandler"/>; false when none is there.</summary>
		public static bool Press(string path)
		{
			return PressHandler != null && PressHandler(path);
		}

		/// <summary>The host is stopping: OnApplicationQuit to every awoken script.</summary>
		public static void ApplicationQuit()
		{
			foreach (Behaviour b in s_Behaviours.ToArray())
			{
				MonoBehaviour mb = b as MonoBehaviour;
				if (mb != null && mb.m_Awoken && !mb.m_Destroyed)
				{
					CallMessage(mb, "OnApplicationQuit");
				}
			}
		}

		/// <summary>
		/// Makes <paramref name="root"/> a prefab asset (e.g. what Resources.Load returns): out of the scene, never active in the
		/// hierarchy (no Awake, Update, Find), kept across scene loads; Instantiate copies it into the scene. Mark it before adding
		/// scripts, or their Awake has already run.
		/// </summary>
		public static void MarkAsset(GameObject root)
		{
			root.m_IsAsset = true;
			foreach (Component t in root.GetComponentsInChildren(typeof(Transform), true))
			{
				RemoveRef(s_Objects, t.gameObject);
			}
		}

		internal static void RequestScene(string name, bool additive, AsyncOperation op)
		{
			SceneRequest r = new SceneRequest();
			r.Name = name;
			r.Additive = additive;
			r.Operation = op;
			s_SceneRequests.Add(r);
		}

		private static void RunSceneRequests()
		{
			foreach (SceneRequest r in s_SceneRequests.ToArray())
			{
				if (r.Operation != null && !r.Operation.allowSceneActivation)
				{
					r.Operation.m_Progress = 0.9f;
					continue;
				}
				s_SceneRequests.Remove(r);
				LoadSceneNow(r.Name, r.Additive);
				if (r.Operation != null)
				{
					r.Operation.m_Progress = 1f;
					r.Operation.m_IsDone = true;
				}
			}
		}

		private static bool LoadSceneNow(string name, bool additive)
		{
			Action build = SceneLoader != null ? SceneLoader(name) : null;
			if (build == null)
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return false;
			}
			if (!additive)
			{
				foreach (GameObject go in s_Objects.ToArray())
				{
					if (go.transform.parent == null && !go.m_DontDestroyOnLoad && !go.m_Destroyed)
					{
						DestroyNow(go);
					}
				}
				s_LoadedLevelName = name;
				Time.LevelLoaded();
			}
			IsLoadingLevel = true;
			try
			{
				Guard(build);
			}
			finally
			{
				IsLoadingLevel = false;
			}
			if (SceneLoaded != null)
			{
				SceneLoaded(name, additive);
			}
			return true;
		}

		internal static void Register(GameObject go)
		{
			s_Objects.Add(go);
		}

		internal static IEnumerable<GameObject> AllGameObjects()
		{
			return s_Objects.ToArray();
		}

		internal static bool IsLive(Behaviour b)
		{
			return !b.m_Destroyed && b.m_Enabled && b.m_GameObject != null && b.m_GameObject.activeInHierarchy;
		}

		// ---- components and life cycle ----

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("AddComponent asking for invalid type " + (type != null ? type.Name : "null"));
				return null;
			}
			if (type == typeof(Transform))
			{
				return go.transform;
			}
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type t in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 })
				{
					if (t != null && go.GetComponent(t) == null)
					{
						AddComponent(go, t);
					}
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(go, c);
			if (go.activeInHierarchy)
			{
				Awaken(c);
			}
			return c;
		}

		private static void Attach(GameObject go, Component c)
		{
			c.m_GameObject = go;
			go.m_Components.Add(c);
			Behaviour b = c as Behaviour;
			if (b != null)
			{
				s_Behaviours.Add(b);
			}
		}

		/// <summary>Awake (once) and, when enabled, OnEnable of a component whose GameObject has become active.</summary>
		private static void Awaken(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !mb.m_Awoken)
			{
				mb.m_Awoken = true;
				CallMessage(mb, "Awake");
			}
			Behaviour b = c as Behaviour;
			if (b != null && IsLive(b))
			{
				Enable(b);
			}
		}

		private static void Enable(Behaviour b)
		{
			Guard(b.EngineEnable);
			if (b is MonoBehaviour)
			{
				CallMessage((MonoBehaviour)b, "OnEnable");
			}
		}

		private static void Disable(Behaviour b)
		{
			if (b is MonoBehaviour)
			{
				CallMessage((MonoBehaviour)b, "OnDisable");
			}
			Guard(b.EngineDisable);
		}

		/// <summary>The enabled behaviours on active objects in the subtree of <paramref name="go"/>.</summary>
		internal static HashSet<Behaviour> LiveBehaviours(GameObject go)
		{
			HashSet<Behaviour> list = new HashSet<Behaviour>(ReferenceEqualityComparer.Instance);
			foreach (Component c in go.GetComponentsInChildren(typeof(Behaviour), true))
			{
				if (IsLive((Behaviour)c))
				{
					list.Add((Behaviour)c);
				}
			}
			return list;
		}

		internal static void ActivationChanged(GameObject go, HashSet<Behaviour> before)
		{
			foreach (Component c in go.GetComponentsInChildren(typeof(Component), true))
			{
				Behaviour b = c as Behaviour;
				bool nowActive = c.m_GameObject.activeInHierarchy;
				if (b != null && before.Contains(b) && !IsLive(b))
				{
					Disable(b);
				}
				if (!nowActive && c is MonoBehaviour)
				{
					StopCoroutines((MonoBehaviour)c, x => true);
				}
				if (nowActive && !c.m_Destroyed)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.m_Awoken)
					{
						Awaken(mb);
					}
					else if (b != null && !before.Contains(b) && IsLive(b))
					{
						Enable(b);
					}
				}
			}
		}

		internal static void EnabledChanged(Behaviour b, bool wasLive)
		{
			bool live = IsLive(b);
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb != null && !mb.m_Awoken)
			{
				return;
			}
			if (wasLive && !live)
			{
				Disable(b);
			}
			else if (!wasLive && live)
			{
				Enable(b);
			}
		}

		private static void CallStarts()
		{
			foreach (Behaviour b in s_Behaviours.ToArray())
			{
				MonoBehaviour mb = b as MonoBehaviour;
				if (mb != null && mb.m_Awoken && !mb.m_Started && IsLive(mb))
				{
					mb.m_Started = true;
					object result = CallMessage(mb, "Start");
					IEnumerator routine = result as IEnumerator;
					if (routine != null)
					{
						StartCoroutine(mb, routine, "Start");
					}
				}
			}
		}

		private static void CallEach(string message, Action before = null)
		{
			foreach (Behaviour b in s_Behaviours.ToArray())
			{
				MonoBehaviour mb = b as MonoBehaviour;
				if (mb != null && mb.m_Started && IsLive(mb) && FindMethods(mb.GetType(), message).Length > 0)
				{
					if (before != null)
					{
						before();
					}
					CallMessage(mb, message);
				}
			}
		}

		/// <summary>Removes this very object (engine objects compare equal to each other once destroyed).</summary>
		internal static void RemoveRef<T>(List<T> list, T item) where T : class
		{
			int i = list.FindIndex(x => ReferenceEquals(x, item));
			if (i >= 0)
			{
				list.RemoveAt(i);
			}
		}

		// ---- messages by reflection ----

		/// <summary>The methods of this name that <paramref name="type"/> declares or inherits (any access), nearest class first.</summary>
		internal static MethodInfo[] FindMethods(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + ":" + name;
			MethodInfo[] found;
			if (!s_MethodCache.TryGetValue(key, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters)
						{
							list.Add(m);
						}
					}
				}
				found = list.ToArray();
				s_MethodCache[key] = found;
			}
			return found;
		}

		/// <summary>Calls a message without argument (Awake, Update ...); returns what it returned, null when absent or thrown.</summary>
		internal static object CallMessage(MonoBehaviour mb, string name)
		{
			foreach (MethodInfo m in FindMethods(mb.GetType(), name))
			{
				if (m.GetParameters().Length == 0)
				{
					return Call(mb, m, null);
				}
			}
			return null;
		}

		/// <summary>Calls the method with the argument if it takes one; false when the object has no method of that name.</summary>
		internal static bool CallWithValue(object target, string name, object value, out object result)
		{
			result = null;
			MethodInfo[] methods = FindMethods(target.GetType(), name);
			if (methods.Length == 0)
			{
				return false;
			}
			MethodInfo chosen = methods[0];
			foreach (MethodInfo m in methods)
			{
				int n = m.GetParameters().Length;
				if (value != null ? (n == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value)) : n == 0)
				{
					chosen = m;
					break;
				}
			}
			ParameterInfo[] ps = chosen.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				args = new object[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			}
			result = Call(target, chosen, args);
			return true;
		}

		private static object Call(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		private static void Guard(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		internal static void SendMessage(GameObject go, string methodName, object value, SendMessageOptions options, bool broadcast, bool upwards)
		{
			List<GameObject> targets = new List<GameObject>();
			if (broadcast)
			{
				foreach (Component t in go.GetComponentsInChildren(typeof(Transform), false))
				{
					targets.Add(t.gameObject);
				}
			}
			else if (upwards)
			{
				for (Transform t = go.transform; t != null; t = t.parent)
				{
					targets.Add(t.gameObject);
				}
			}
			else
			{
				targets.Add(go);
			}
			bool received = false;
			foreach (GameObject target in targets)
			{
				if (!target.activeInHierarchy)
				{
					continue;
				}
				foreach (Component c in target.m_Components.ToArray())
				{
					object result;
					if (c is MonoBehaviour && !c.m_Destroyed && CallWithValue(c, methodName, value, out result))
					{
						received = true;
					}
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		// ---- finding ----

		internal static GameObject Find(string name)
		{
			if (name.IndexOf('/') < 0)
			{
				foreach (GameObject go in s_Objects)
				{
					if (go.name == name && go.activeInHierarchy)
					{
						return go;
					}
				}
				return null;
			}
			bool rootOnly = name.StartsWith("/");
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			string rest = slash < 0 ? "" : path.Substring(slash + 1);
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.name != first || !go.activeInHierarchy || (rootOnly && go.transform.parent != null))
				{
					continue;
				}
				Transform t = rest.Length == 0 ? go.transform : go.transform.Find(rest);
				if (t != null && t.gameObject.activeInHierarchy)
				{
					return t.gameObject;
				}
			}
			return null;
		}

		internal static List<Object> FindObjectsOfType(Type type, bool firstOnly)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in s_Objects)
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					found.Add(go);
				}
				else
				{
					foreach (Component c in go.m_Components)
					{
						if (type.IsInstanceOfType(c) && !c.m_Destroyed)
						{
							found.Add(c);
						}
					}
				}
				if (firstOnly && found.Count > 0)
				{
					break;
				}
			}
			return found;
		}

		// ---- destroy ----

		internal static void Destroy(Object obj, float delay)
		{
			if (obj == null || obj.m_DestroyPending)
			{
				return;
			}
			obj.m_DestroyPending = true;
			s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		private static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> e in s_DestroyQueue.ToArray())
			{
				if (e.Value <= Time.time)
				{
					s_DestroyQueue.Remove(e);
					DestroyNow(e.Key);
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null)
			{
				return;
			}
			obj.DestroyCore();
		}

		internal static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component)
			{
				go = ((Component)target).gameObject;
			}
			if (go != null)
			{
				go.transform.root.gameObject.m_DontDestroyOnLoad = true;
			}
		}

		/// <summary>Destroys a GameObject and its children: OnDisable of the live scripts, then OnDestroy of the awoken ones.</summary>
		internal static void TearDown(GameObject go)
		{
			Component[] all = go.GetComponentsInChildren(typeof(Component), true);
			foreach (Component c in all)
			{
				Behaviour b = c as Behaviour;
				if (b != null && IsLive(b))
				{
					Disable(b);
				}
			}
			foreach (Component c in all)
			{
				Forget(c);
			}
			foreach (Component c in all)
			{
				if (c is Transform)
				{
					RemoveRef(s_Objects, c.m_GameObject);
					c.m_GameObject.m_Destroyed = true;
				}
			}
			if (go.transform.m_Parent != null)
			{
				RemoveRef(go.transform.m_Parent.m_Children, go.transform);
			}
		}

		/// <summary>Destroys one component: OnDisable if live, OnDestroy if awoken. A Transform cannot be destroyed alone.</summary>
		internal static void TearDown(Component c)
		{
			if (c is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			Behaviour b = c as Behaviour;
			if (b != null && IsLive(b))
			{
				Disable(b);
			}
			RemoveRef(c.m_GameObject.m_Components, c);
			Forget(c);
		}

		private static void Forget(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (mb.m_Awoken)
				{
					CallMessage(mb, "OnDestroy");
				}
				StopCoroutines(mb, x => true);
				CancelInvoke(mb, null);
			}
			if (c is Behaviour)
			{
				RemoveRef(s_Behaviours, (Behaviour)c);
			}
			c.m_Destroyed = true;
		}

		// ---- instantiate ----

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			Object copy = original.CloneObject();
			GameObject go = copy as GameObject ?? (copy is Component ? ((Component)copy).gameObject : null);
			if (go != null)
			{
				if (position.HasValue)
				{
					go.transform.position = position.Value;
				}
				if (rotation.HasValue)
				{
					go.transform.rotation = rotation.Value;
				}
			}
			if (!(copy is GameObject) && !(copy is Component))
			{
				copy.name = original.name + "(Clone)";
			}
			return copy;
		}

		/// <summary>Copies a GameObject with its children and components, then wakes the copy if it is active.</summary>
		internal static GameObject CloneHierarchy(GameObject source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CloneNode(source, null, map, pairs);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Component, Component> p in pairs)
			{
				p.Value.CopyEngineState(p.Key);
				if (p.Key is MonoBehaviour)
				{
					CopySerializedFields(p.Key, p.Value, map);
				}
			}
			if (copy.activeInHierarchy)
			{
				foreach (Component c in copy.GetComponentsInChildren(typeof(Component), false))
				{
					Awaken(c);
				}
			}
			return copy;
		}

		private static GameObject CloneNode(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(source.name);
			go.m_ActiveSelf = source.m_ActiveSelf;
			go.tag = source.tag;
			go.layer = source.layer;
			Transform t = go.transform;
			t.m_Parent = parent;
			if (parent != null)
			{
				parent.m_Children.Add(t);
			}
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			map[source] = go;
			map[source.transform] = t;
			foreach (Component c in source.m_Components)
			{
				if (c is Transform || c.m_Destroyed)
				{
					continue;
				}
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				Attach(go, cc);
				map[c] = cc;
				pairs.Add(new KeyValuePair<Component, Component>(c, cc));
			}
			foreach (Transform child in source.transform.m_Children.ToArray())
			{
				CloneNode(child.gameObject, t, map, pairs);
			}
			return go;
		}

		internal static Component MatchingComponent(GameObject source, GameObject copy, Component c)
		{
			int index = source.m_Components.IndexOf(c);
			return copy.m_Components[index];
		}

		private static bool IsSerialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0
				&& (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
		}

		/// <summary>Copies the fields Unity would serialize, from the script class down to (not including) MonoBehaviour.</summary>
		private static void CopySerializedFields(object source, object target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (IsSerialized(f))
					{
						f.SetValue(target, CopyValue(f.GetValue(source), map, 0));
					}
				}
			}
		}

		private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null || value is string || value.GetType().IsValueType)
			{
				return value;
			}
			Object o = value as Object;
			if ((object)o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			if (depth > 7)
			{
				return value;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array a = (Array)array.Clone();
				for (int i = 0; i < a.Length; i++)
				{
					a.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				}
				return a;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					list.Add(CopyValue(item, map, depth + 1));
				}
				return list;
			}
			if ((type.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(type))
			{
				object copy = Activator.CreateInstance(type, true);
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (IsSerialized(f))
						{
							f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
						}
					}
				}
				return copy;
			}
			return value;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
			{
				throw new NullReferenceException("routine is null");
			}
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.m_Owner = owner;
			c.m_Routine = routine;
			c.m_MethodName = methodName;
			c.m_Stack.Push(routine);
			s_Coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, string methodName, object value)
		{
			object result;
			if (!CallWithValue(owner, methodName, value, out result) || !(result is IEnumerator))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return StartCoroutine(owner, (IEnumerator)result, methodName);
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Owner == (object)owner && match(c))
				{
					Finish(c);
				}
			}
		}

		private static void Finish(Coroutine c)
		{
			c.m_Done = true;
			c.m_Stack.Clear();
			s_Coroutines.Remove(c);
		}

		/// <summary>Runs the coroutine until its next yield, entering yielded IEnumerators as nested routines.</summary>
		private static void Step(Coroutine c)
		{
			while (!c.m_Done)
			{
				if (c.m_Stack.Count == 0)
				{
					Finish(c);
					return;
				}
				IEnumerator top = c.m_Stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(c);
					return;
				}
				if (c.m_Done)
				{
					return;
				}
				if (!moved)
				{
					c.m_Stack.Pop();
					continue;
				}
				object current = top.Current;
				c.m_YieldFrame = Time.frameCount;
				c.m_Waiting = null;
				if (current is WaitForSeconds)
				{
					c.m_WaitKind = WaitSeconds;
					c.m_WaitUntil = Time.time + ((WaitForSeconds)current).m_Seconds;
				}
				else if (current is WaitForEndOfFrame)
				{
					c.m_WaitKind = WaitEndOfFrame;
				}
				else if (current is Coroutine)
				{
					c.m_WaitKind = WaitObject;
					c.m_Waiting = current;
				}
				else if (current is IEnumerator)
				{
					c.m_Stack.Push((IEnumerator)current);
					continue;
				}
				else if (current != null && current.GetType().GetProperty("isDone", typeof(bool)) != null)
				{
					c.m_WaitKind = WaitObject;
					c.m_Waiting = current;
				}
				else
				{
					c.m_WaitKind = WaitFrame;
				}
				return;
			}
		}

		private static bool IsReady(Coroutine c, bool endOfFrame)
		{
			switch (c.m_WaitKind)
			{
				case WaitEndOfFrame:
					return endOfFrame;
				case WaitSeconds:
					return !endOfFrame && Time.frameCount > c.m_YieldFrame && Time.time >= c.m_WaitUntil;
				case WaitObject:
					if (endOfFrame)
					{
						return false;
					}
					Coroutine other = c.m_Waiting as Coroutine;
					if (other != null)
					{
						return other.m_Done;
					}
					return (bool)c.m_Waiting.GetType().GetProperty("isDone", typeof(bool)).GetValue(c.m_Waiting);
				default:
					return !endOfFrame && Time.frameCount > c.m_YieldFrame;
			}
		}

		private static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done)
				{
					continue;
				}
				if (c.m_Owner.m_Destroyed)
				{
					Finish(c);
					continue;
				}
				bool ready;
				try
				{
					ready = IsReady(c, endOfFrame);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(c);
					continue;
				}
				if (ready)
				{
					Step(c);
				}
			}
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
		{
			InvokeEntry e = new InvokeEntry();
			e.Owner = owner;
			e.Method = method;
			e.Due = Time.time + time;
			e.Rate = rate;
			s_Invokes.Add(e);
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			s_Invokes.RemoveAll(e => e.Owner == (object)owner && (method == null || e.Method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return s_Invokes.Exists(e => e.Owner == (object)owner && (method == null || e.Method == method));
		}

		private static void RunInvokes()
		{
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (e.Due > Time.time || !s_Invokes.Contains(e))
				{
					continue;
				}
				if (e.Rate >= 0f)
				{
					e.Due += Math.Max(e.Rate, FrameStep);
				}
				else
				{
					s_Invokes.Remove(e);
				}
				if (e.Owner.m_Destroyed)
				{
					s_Invokes.Remove(e);
					continue;
				}
				bool found = false;
				foreach (MethodInfo m in FindMethods(e.Owner.GetType(), e.Method))
				{
					if (m.GetParameters().Length == 0)
					{
						found = true;
						Call(e.Owner, m, null);
						break;
					}
				}
				if (!found)
				{
					Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
				}
			}
		}
	}
}
