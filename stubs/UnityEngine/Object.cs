// Stand-in for the Unity engine (not the engine itself): objects, components and their lifecycle,
// run by the host through Engine as Unity would run the scripts. Transforms only translate: a
// parent's rotation and scale don't carry to its children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;
		public virtual string name { get { return _name; } set { _name = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public override string ToString() { return name; }

		public static void Destroy(Object o)
		{
			GameObject go = o as GameObject;
			if (go != null)
			{
				go.SetActive(false);
				// Objects are marked destroyed at once, so they test false immediately and their
				// scripts get no OnDestroy, whereas Unity destroys at the end of the frame and
				// calls OnDestroy.
				foreach (GameObject g in go.Tree()) { g.destroyed = true; Engine.objects.Remove(g); g.components.ForEach(c => c.destroyed = true); }
				if (go.transform.parent) go.transform.parent = null;
			}
			else if (o is Component)
			{
				Component c = (Component)o;
				if (c is MonoBehaviour && c.gameObject.activeInHierarchy) ((MonoBehaviour)c).enabled = false;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		public static Object Instantiate(Object original)
		{
			Component comp = original as Component;
			GameObject source = comp ? comp.gameObject : (GameObject)original;
			GameObject copy = Clone(source, null);
			if (!Engine.loading && copy.activeInHierarchy) foreach (GameObject g in copy.Tree()) g.components.ForEach(Engine.Wake);
			return comp ? copy.components[source.components.IndexOf(comp)] : copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		static GameObject Clone(GameObject source, Transform parent)
		{
			GameObject go = new GameObject(source.name + (parent ? "" : "(Clone)"));
			go.tag = source.tag;
			go.activeSelf = source.activeSelf;
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			foreach (Component c in source.components.Skip(1))
			{
				// Components are copied field by field, so an array or list field of the copy is
				// the same object as the original's, whereas Unity's Instantiate gives the copy
				// its own serialized arrays and lists.
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = go;
				go.Add(k);
			}
			foreach (Transform child in source.transform.children.ToArray()) Clone(child.gameObject, go.transform);
			return go;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf = true;
		internal bool prefab;
		internal List<Component> components = new List<Component>();

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && !prefab && !destroyed && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

		internal IEnumerable<GameObject> Tree() { return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree())); }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			GameObject[] wereActive = Tree().Where(g => g.activeInHierarchy).ToArray();
			activeSelf = value;
			if (was == activeInHierarchy) return;
			foreach (GameObject g in value ? Tree().Where(g => g.activeInHierarchy).ToArray() : wereActive)
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
				{
					if (value) Engine.Wake(mb);
					else if (mb.awoken && mb.enabled) Engine.Call(mb, "OnDisable");
				}
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new() { return (T)Add(new T()); }

		internal Component Add(Component c)
		{
			c.gameObject = this;
			foreach (RequireComponent r in c.GetType().GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(r.type.IsInstanceOfType)) Add((Component)Activator.CreateInstance(r.type));
			components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				mb.awoken = mb.started = false;
				Engine.behaviours.Add(mb);
				if (!Engine.loading && activeInHierarchy) Engine.Wake(mb);
			}
			return c;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray()) received |= Engine.Call(mb, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public GUIText guiText { get { return gameObject.guiText; } }
	}

	public class Transform : Component
	{
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 keep = position;
				if (_parent) _parent.children.Remove(this);
				_parent = value;
				if (value) value.children.Add(this);
				position = keep;
			}
		}

		public Transform root { get { return _parent ? _parent.root : this; } }
		public Vector3 position { get { return _parent ? _parent.position + localPosition : localPosition; } set { localPosition = _parent ? value - _parent.position : value; } }
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && gameObject.activeInHierarchy) Engine.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) { Engine.StartRoutine(this, routine); }

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Engine.Any).Invoke(this, null));
		}

		public void Invoke(string methodName, float time) { Engine.invokes.Add(Tuple.Create(this, methodName, Time.time + time)); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
