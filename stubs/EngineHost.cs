// Stand-in for the Unity engine: the host's side of the player. The frame loop, scenes, the
// resources registry and the life cycle of objects (messages by name, deferred destruction,
// copying prefabs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.Advertisements;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static Action<string> Output = Console.WriteLine;
		public static readonly List<string> Lines = new List<string>();
		public static string DataPath;
		public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static bool QuitRequested { get; internal set; }
		public static string CurrentScene { get; private set; }

		// Scene objects in creation order (inert prefabs are not here).
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static string pendingScene;
		static readonly List<Object> doomed = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<Object>> factories = new Dictionary<string, Func<Object>>();
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		// suspended: messages wait (scene build, copying); prefabDepth: new objects are inert.
		static int suspended, prefabDepth;

		public static void Print(string line)
		{
			Lines.Add(line);
			Output?.Invoke(line);
		}

		public static void Reset()
		{
			foreach (GameObject go in objects)
				MarkDestroyed(go);
			objects.Clear();
			doomed.Clear();
			resources.Clear();
			pendingScene = null;
			CurrentScene = null;
			QuitRequested = false;
			Time.frameCount = 0;
			Random.InitState(0);
			Input.Clear();
			GUI.Clear();
			Screen.Reset();
			Advertisement.Reset();
			Physics2D.Reset();
			Lines.Clear();
		}

		public static void RegisterScene(string name, Action build) => scenes[name] = build;

		public static void RegisterResource(string path, Func<Object> build)
		{
			factories[path] = build;
			resources.Remove(path);
		}

		public static GameObject NewPrefab(string name)
		{
			prefabDepth++;
			try { return new GameObject(name); }
			finally { prefabDepth--; }
		}

		internal static Object LoadResource(string path)
		{
			if (!resources.TryGetValue(path, out Object o) && factories.TryGetValue(path, out Func<Object> build))
			{
				prefabDepth++;
				try { o = build(); }
				finally { prefabDepth--; }
				resources[path] = o;
			}
			return o;
		}

		// Disables and destroys every object not kept by DontDestroyOnLoad, then builds the scene;
		// its objects get Awake and OnEnable in creation order once the build returns.
		public static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
			{
				Print("ERROR: Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			List<GameObject> old = objects.FindAll(go => !go.transform.root.gameObject.kept);
			foreach (GameObject go in old)
				Disable(go, false);
			foreach (GameObject go in old)
				MarkDestroyed(go);
			objects.RemoveAll(go => go.destroyed);
			Print("scene " + name);
			CurrentScene = name;
			int first = objects.Count;
			suspended++;
			try { build(); }
			finally { suspended--; }
			foreach (GameObject go in objects.GetRange(first, objects.Count - first))
				Refresh(go, false);
			Flush();
		}

		public static void Step()
		{
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				foreach (Component c in go.comps)
					if (c is MonoBehaviour b)
						live.Add(b);
			foreach (MonoBehaviour b in live)
				StartIfDue(b);
			// Unlike Unity, no FixedUpdate message is sent, and physics moves by exactly one fixed
			// step per frame. Unity runs as many fixed steps as the elapsed time calls for, which
			// can be none.
			Physics2D.Simulate(Time.fixedDeltaTime);
			// OnGUI is sent once per frame here. Unity calls it at least twice per frame, for
			// layout and repaint, and again for each input event.
			foreach (string message in new[] { "Update", "LateUpdate", "OnGUI" })
				foreach (MonoBehaviour b in live)
					if (b.on)
					{
						StartIfDue(b);
						Send(b, message);
					}
			GUI.EndFrame();
			Flush();
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
			Input.EndFrame();
			Time.frameCount++;
		}

		public static void Step(int frames)
		{
			for (int i = 0; i < frames; i++)
				Step();
		}

		static void StartIfDue(MonoBehaviour b)
		{
			if (b.on && !b.started)
			{
				b.started = true;
				Send(b, "Start");
			}
		}

		internal static void Created(GameObject go)
		{
			if (prefabDepth > 0)
				go.inert = true;
			else
				objects.Add(go);
		}

		internal static void MakeInert(GameObject go)
		{
			go.inert = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children)
				MakeInert(child.go);
		}

		// Brings each behaviour's messages in line with its object's state: Awake the first time
		// the object is active, then OnEnable or OnDisable when it starts or stops running.
		internal static void Refresh(GameObject go, bool deep)
		{
			if (suspended > 0)
				return;
			foreach (Component c in go.comps.ToArray())
				Refresh(c);
			if (deep)
				foreach (Transform child in go.transform.children.ToArray())
					Refresh(child.go, true);
		}

		internal static void Refresh(Component c)
		{
			if (suspended > 0 || c.destroyed || !(c is Behaviour b))
				return;
			if (!c.awoken && c.go.activeInHierarchy)
			{
				c.awoken = true;
				if (c is MonoBehaviour)
					Send(c, "Awake");
			}
			bool run = c.go.activeInHierarchy && b.enabled && !c.destroyed;
			if (run != c.on)
			{
				c.on = run;
				if (c is MonoBehaviour)
					Send(c, run ? "OnEnable" : "OnDisable");
			}
		}

		static void Disable(GameObject go, bool deep)
		{
			foreach (Component c in go.comps.ToArray())
				Disable(c);
			if (deep)
				foreach (Transform child in go.transform.children.ToArray())
					Disable(child.go, true);
		}

		static void Disable(Component c)
		{
			if (!c.on)
				return;
			c.on = false;
			if (c is MonoBehaviour)
				Send(c, "OnDisable");
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.comps)
				c.destroyed = true;
			foreach (Transform child in go.transform.children)
				MarkDestroyed(child.go);
		}

		internal static void QueueDestroy(Object obj)
		{
			if (obj)
				doomed.Add(obj);
		}

		// End of frame: OnDisable, then removal. A game object takes its children with it.
		static void Flush()
		{
			while (doomed.Count > 0)
			{
				Object[] batch = doomed.ToArray();
				doomed.Clear();
				foreach (Object o in batch)
				{
					// Destroying a Transform is skipped without a word here, whereas Unity logs an
					// error that a Transform can't be destroyed.
					if (!o || o is Transform)
						continue;
					if (o is GameObject go)
					{
						// Unity also sends OnDestroy to each behaviour that got Awake. This stub
						// sends only OnDisable, here and when a scene unloads.
						Disable(go, true);
						go.transform.parentTransform?.children.Remove(go.transform);
						MarkDestroyed(go);
					}
					else if (o is Component c)
					{
						Disable(c);
						c.destroyed = true;
						c.go.comps.Remove(c);
					}
					else
						o.destroyed = true;
				}
				objects.RemoveAll(g => g.destroyed);
			}
		}

		// Calls a message found by name on the class chain, any visibility. An exception is
		// printed and the frame goes on, as in Unity.
		internal static void Send(Component target, string name, object arg = null, bool hasArg = false)
		{
			Type type = target.GetType();
			if (!methods.TryGetValue((type, name, hasArg), out MethodInfo method))
				methods[(type, name, hasArg)] = method = (hasArg ? FindMethod(type, name, 1) : null) ?? FindMethod(type, name, 0);
			if (method == null)
				return;
			try
			{
				method.Invoke(target, method.GetParameters().Length == 1 ? new[] { arg } : null);
			}
			catch (Exception e)
			{
				Exception inner = (e as TargetInvocationException)?.InnerException ?? e;
				string where = (inner.StackTrace ?? "").Split('\n')[0].Trim();
				Print("EXCEPTION in " + type.Name + "." + name + ": " + inner.Message + " " + where);
			}
		}

		static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters)
						return m;
			return null;
		}

		// Instantiate: copies a game object tree (or a component's tree, or a plain object), then
		// Awake and OnEnable on the copy at once if it is active.
		internal static Object Clone(Object original)
		{
			if (!original)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source is null)
			{
				Object copy = original.Copy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> copied = new List<Component>();
			GameObject root;
			suspended++;
			try
			{
				root = CopyTree(source, null, map, copied);
				root.name = source.name + "(Clone)";
				root.transform.localPosition = source.transform.position;
				root.transform.localRotation = source.transform.rotation;
				foreach (Component c in copied)
					CopyFields(c, (Component)map[c], map);
			}
			finally { suspended--; }
			Refresh(root, true);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> copied)
		{
			GameObject go = new GameObject(source.name) { layer = source.layer, tag = source.tag, activeSelf = source.activeSelf };
			Transform t = go.transform, from = source.transform;
			t.localPosition = from.localPosition;
			t.localRotation = from.localRotation;
			t.localScale = from.localScale;
			if (parent is object)
			{
				t.parentTransform = parent;
				parent.children.Add(t);
			}
			map[source] = go;
			map[from] = t;
			foreach (Component c in source.comps)
				if (!(c is Transform))
				{
					Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.go = go;
					go.comps.Add(copy);
					map[c] = copy;
					copied.Add(c);
				}
			foreach (Transform child in from.children)
				CopyTree(child.go, t, map, copied);
			return go;
		}

		// Every instance field of the class chain below Component, public and private.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			// Every instance field is copied, private and non-serialized ones included. Unity
			// copies only serialized fields and leaves the rest as the new instance's constructor
			// set them.
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, Remap(f.GetValue(from), map));
		}

		// References into the copied tree point to the copies; arrays are cloned shallowly.
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out Object copy) ? copy : o;
			// A List or any other reference that is neither an array nor an engine Object ends up
			// shared by original and copy. Unity's serialization gives the copy its own list.
			if (!(value is Array a))
				return value;
			Array clone = (Array)a.Clone();
			if (a.Rank == 1 && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
				for (int i = 0; i < clone.Length; i++)
					clone.SetValue(Remap(clone.GetValue(i), map), i);
			return clone;
		}
	}
}
