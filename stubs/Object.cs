// Stand-in for the Unity engine: objects, components, behaviours, game objects and transforms.
// A destroyed object compares equal to null, as in Unity.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal string objectName;
		internal bool destroyed;

		// A component's name is its game object's name.
		public string name
		{
			get => this is Component c && c.go is object ? c.go.objectName : objectName;
			set { if (this is Component c && c.go is object) c.go.objectName = value; else objectName = value; }
		}

		static bool Alive(Object o) => o is object && !o.destroyed;

		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!Alive(a) && !Alive(b));
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);
		public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
		public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

		internal Object Copy() => (Object)MemberwiseClone();

		public static T Instantiate<T>(T original) where T : Object => (T)EngineHost.Clone(original);

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) => EngineHost.QueueDestroy(obj);

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// Any object marks its whole root as kept here. Unity applies this only to root
			// objects and components on them, and warns otherwise.
			if (go is object)
				go.transform.root.gameObject.kept = true;
		}

		// The live components of type T on active scene objects; behaviours only when enabled.
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			// Only components are searched, so FindObjectsOfType<GameObject>() is always empty
			// here, unlike Unity, which returns the active game objects.
			foreach (GameObject go in EngineHost.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.comps)
						if (c is T t && !(c is Behaviour b && !b.enabled))
							found.Add(t);
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started, on;

		public GameObject gameObject => go;
		public Transform transform => go?.transform;

		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (go is object)
					EngineHost.Refresh(this);
			}
		}

		public bool isActiveAndEnabled => isEnabled && go is object && go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool inert, kept;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform(this);
			comps.Add(transform);
			EngineHost.Created(this);
		}

		public Transform transform { get; }
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get; internal set; } = true;

		// Inert prefabs are never active in the scene.
		public bool activeInHierarchy => !inert && activeSelf && (transform.parentTransform is null || transform.parentTransform.go.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			EngineHost.Refresh(this, true);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			comps.Add(c);
			EngineHost.Refresh(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in comps)
				if (c is T t)
					return t;
			return default;
		}

		public Component GetComponent(Type type) => comps.Find(type.IsInstanceOfType);

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in comps)
				if (c is T t)
					found.Add(t);
			return found.ToArray();
		}

		// Depth first, this object included, on active objects only.
		public T GetComponentInChildren<T>()
		{
			if (!activeSelf)
				return default;
			T t = GetComponent<T>();
			for (int i = 0; t == null && i < transform.children.Count; i++)
				t = transform.children[i].go.GetComponentInChildren<T>();
			return t;
		}

		// Calls the method of that name on every enabled MonoBehaviour here; no receiver is fine.
		public void SendMessage(string methodName, object value)
		{
			// For this overload Unity logs an error when nothing receives the message, and it
			// delivers to disabled behaviours too. This stub stays silent and skips disabled
			// behaviours.
			foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour b && b.enabled && !b.destroyed)
					EngineHost.Send(c, methodName, value, true);
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) => EngineHost.objects.Find(go => go.activeInHierarchy && go.tag == tag);
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform(GameObject owner) { go = owner; }

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get => parentTransform; set => SetParent(value, true); }
		public Transform root => parentTransform is null ? this : parentTransform.root;

		public Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

		public Vector3 position
		{
			get => parentTransform is null ? localPosition : parentTransform.TransformPoint(localPosition);
			set => localPosition = parentTransform is null ? value
				: Divide(Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position), parentTransform.lossyScale);
		}

		public Quaternion rotation
		{
			get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		// A point in this transform's local space, in world space.
		internal Vector3 TransformPoint(Vector3 point) => position + rotation * Vector3.Scale(lossyScale, point);

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

		// Relative to this transform's own axes.
		public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = parent;
			parent?.children.Add(this);
			if (worldPositionStays)
			{
				position = p;
				rotation = r;
				localScale = parent is null ? s : Divide(s, parent.lossyScale);
			}
			if (parent is object && parent.go.inert)
				EngineHost.MakeInert(go);
			EngineHost.Refresh(go, true);
		}

		static float Divide(float a, float b) => b == 0f ? 0f : a / b;
		static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(Divide(a.x, b.x), Divide(a.y, b.y), Divide(a.z, b.z));
	}
}
