// A stand-in for the Unity engine, not the engine: its objects, components and frame loop, with
// only the members that the scripts in src/ call. The host (example/ or a test) builds the scenes
// through Engine.scenes and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Returns a new empty GameObject named after the original with (Clone) added. Unlike
		/// Unity, nothing of the original is copied, neither components nor children.
		/// </summary>
		public static Object Instantiate(Object original) { return new GameObject(original.name + "(Clone)"); }

		/// <summary>
		/// Removes only the GameObject itself, at once: its children stay, and a component passed
		/// in is ignored. Unity destroys the children too, removes a passed component, and waits
		/// until the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go)
			{
				Engine.objects.Remove(go);
				Engine.components.RemoveAll(c => c.gameObject == go);
			}
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool active = true;
		public readonly Transform transform;
		readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = (Transform) AddComponent(typeof(Transform));
		}

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }

		public Component AddComponent(Type type)
		{
			var c = (Component) Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Engine.components.Add(c);
			if (Engine.loading) Engine.awaiting.Add(c);
			else Engine.Call(c, "Awake");
			return c;
		}

		public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }

		public void SendMessage(string methodName, object value)
		{
			foreach (var c in components.ToArray()) Engine.Call(c, methodName, value);
		}

		public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name && o.activeInHierarchy); }

		public Rigidbody rigidbody { get { return (Rigidbody) GetComponent(typeof(Rigidbody)); } }
		public Renderer renderer { get { return (Renderer) GetComponent(typeof(Renderer)); } }
		public AudioSource audio { get { return (AudioSource) GetComponent(typeof(AudioSource)); } }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	// Awake, Start, FixedUpdate and Update are found by name, as the engine does.
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			var r = new Engine.Routine { owner = this, steps = routine };
			if (r.Advance()) Engine.routines.Add(r);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 localEulerAngles;
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}

		public Transform FindChild(string name) { return children.Find(t => t.gameObject.name == name); }

		public void Rotate(float x, float y, float z) { localEulerAngles = new Vector3(localEulerAngles.x + x, localEulerAngles.y + y, localEulerAngles.z + z); }
		public void Rotate(Vector3 eulers) { Rotate(eulers.x, eulers.y, eulers.z); }
	}

	/// <summary>The host's side of the stand-in: the scene list and the frame loop.</summary>
	public static class Engine
	{
		public const float frameTime = 0.02f;
		/// <summary>Builds scene n; handed in by the host.</summary>
		public static Action<int> scenes;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Component> awaiting = new List<Component>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static bool loading;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float wait;

			public bool Advance()
			{
				if (!steps.MoveNext()) return false;
				wait = steps.Current is WaitForSeconds w ? w.seconds : 0;
				return true;
			}
		}

		internal static void Call(Component c, string name, params object[] args)
		{
			var key = (c.GetType(), name);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = key.Item1.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m != null && m.GetParameters().Length == args.Length)
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		/// <summary>Destroys every object, then builds scene n and wakes its components.</summary>
		public static void Load(int n)
		{
			Application.pendingLevel = -1;
			objects.Clear();
			components.Clear();
			routines.Clear();
			Application.loadedLevel = n;
			loading = true;
			scenes?.Invoke(n);
			loading = false;
			var woken = awaiting.ToArray();
			awaiting.Clear();
			foreach (var c in woken) Call(c, "Awake");
		}

		static bool Runs(Component c) { return c is MonoBehaviour b && b.enabled && c.gameObject.activeInHierarchy; }

		/// <summary>One frame of 1/50 s: Start, FixedUpdate, Update, the coroutines, then a pending level load.</summary>
		public static void Frame()
		{
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			var list = components.ToArray();
			foreach (var c in list)
				if (Runs(c) && !((MonoBehaviour) c).started)
				{
					((MonoBehaviour) c).started = true;
					Call(c, "Start");
				}
			// FixedUpdate runs exactly once per frame here, while Unity runs it on a fixed step,
			// zero or more times per frame.
			foreach (var c in list) if (Runs(c)) Call(c, "FixedUpdate");
			foreach (var c in list) if (Runs(c)) Call(c, "Update");
			foreach (var r in routines.ToArray())
			{
				// A coroutine whose object is inactive is paused and resumes when the object is
				// active again. Unity stops it for good when the object is deactivated.
				if (!r.owner.gameObject.activeInHierarchy || (r.wait -= Time.deltaTime) > 0) continue;
				if (!r.Advance()) routines.Remove(r);
			}
			Input.EndFrame();
			if (Application.pendingLevel >= 0) Load(Application.pendingLevel);
		}
	}
}
