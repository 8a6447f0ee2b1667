// Stands in for the Unity engine (UnityEngine): its objects and components, and the player loop that
// wakes, starts and updates them, loads scenes and sends 2D trigger contacts. No rendering, rotation or
// physics beyond the trigger overlap.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>A new object with the original's position, scale and copies of its components.</summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			var source = original as GameObject;
			var copy = new GameObject(source.name + "(Clone)");
			copy.transform.position = source.transform.position;
			copy.transform.localScale = source.transform.localScale;
			// Only the object's own components are copied, shallowly, and no children; Unity's
			// Instantiate clones the whole hierarchy, children included.
			foreach (var component in source.components.Skip(1))
				copy.attach((Component)component.MemberwiseClone());
			Engine.wake(copy);
			return copy as T;
		}

		/// <summary>
		/// Destruction happens at once here, whereas Unity's Destroy waits until after the current
		/// Update loop, so in Unity the object stays usable for the rest of the frame.
		/// </summary>
		public static void Destroy(Object obj) { DestroyImmediate(obj); }

		public static void DestroyImmediate(Object obj)
		{
			if (obj is GameObject gameObject)
				gameObject.destroy();
			else
				obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target) { ((target as Component)?.gameObject ?? (GameObject)target).kept = true; }

		public static Object FindObjectOfType(Type type)
		{
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform();
			attach(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value)
				Engine.wake(this);
		}

		public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T();
			attach(component);
			Engine.wake(this);
			return component;
		}

		internal void attach(Component component)
		{
			component.gameObject = this;
			component.awoken = component.started = false;
			components.Add(component);
		}

		internal void destroy()
		{
			destroyed = true;
			components.ForEach(c => c.destroyed = true);
			transform.parent = null;
			foreach (var child in transform.children.ToList())
				child.gameObject.destroy();
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour { }

	/// <summary>Keeps the world position; children do not move with their parent.</summary>
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public void Translate(Vector3 translation) { position += translation; }
	}

	/// <summary>
	/// The host's side of the player loop: the start registers a builder for each scene, starts a run and
	/// steps the frames, 1/60 s each.
	/// </summary>
	public static class Engine
	{
		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		public static bool quit;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static int pendingScene = -1;
		private static readonly List<(Behaviour owner, IEnumerator body, int frame)> routines = new List<(Behaviour, IEnumerator, int)>();
		private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		private static bool loading;
		private static int frameCount;

		/// <summary>A fresh run: every object goes, PlayerPrefs are read from their file and the scene loads.</summary>
		public static void start(int scene)
		{
			objects.ToList().ForEach(o => o.destroy());
			routines.Clear();
			touching.Clear();
			quit = false;
			Time.timeScale = 1;
			Time.time = 0;
			Random.generator = new System.Random(1);
			PlayerPrefs.load();
			load(scene);
		}

		private static void load(int scene)
		{
			pendingScene = -1;
			objects.Where(o => !o.kept && o.transform.parent == null).ToList().ForEach(o => o.destroy());
			loading = true;
			scenes[scene]();
			loading = false;
			objects.ToList().ForEach(wake);
		}

		/// <summary>Awake, once, for the components of an object that is active, and of its children.</summary>
		internal static void wake(GameObject gameObject)
		{
			if (loading || gameObject.destroyed || !gameObject.activeInHierarchy)
				return;
			foreach (var component in gameObject.components.ToList())
			{
				if (component is Behaviour && !component.awoken && !gameObject.destroyed)
				{
					component.awoken = true;
					send(component, "Awake");
				}
			}
			foreach (var child in gameObject.transform.children.ToList())
				wake(child.gameObject);
		}

		public static void frame()
		{
			frameCount++;
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			foreach (var behaviour in live().Where(b => !b.started))
			{
				behaviour.started = true;
				// Coroutines start only from a Start that returns an IEnumerator, since this
				// stub's MonoBehaviour has no StartCoroutine, which Unity's offers.
				if (send(behaviour, "Start") is IEnumerator body)
					resume(behaviour, body);
			}
			checkTriggers();
			foreach (var behaviour in live().Where(b => b.started))
				send(behaviour, "Update");
			foreach (var routine in routines.ToList())
			{
				var wait = routine.body.Current as WaitForSeconds;
				if (routine.frame < frameCount && (wait == null || Time.time >= wait.until))
				{
					routines.Remove(routine);
					resume(routine.owner, routine.body);
				}
			}
			foreach (var behaviour in live().Where(b => b.started))
				send(behaviour, "LateUpdate");
			Input.keysUp.Clear();
			if (pendingScene >= 0)
				load(pendingScene);
		}

		/// <summary>Enabled, awoken behaviours of active objects, checked again as each is reached.</summary>
		private static IEnumerable<Behaviour> live()
		{
			foreach (var gameObject in objects.ToList())
				foreach (var component in gameObject.components.ToList())
					if (component is Behaviour behaviour && behaviour.awoken && behaviour.enabled && !behaviour.destroyed && gameObject.activeInHierarchy)
						yield return behaviour;
		}

		private static void resume(Behaviour owner, IEnumerator body)
		{
			if (!owner.destroyed && body.MoveNext())
				routines.Add((owner, body, frameCount));
		}

		/// <summary>OnTriggerEnter2D to both objects when two colliders begin to overlap and one of them has a Rigidbody2D.</summary>
		private static void checkTriggers()
		{
			var colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Collider2D>().Where(c => c.enabled && !c.destroyed).ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if ((a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) || !a.overlaps(b))
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)))
						continue;
					// Only an enter message is sent, and any overlap counts as a trigger. Unity
					// also sends OnTriggerStay2D and OnTriggerExit2D, and it sends trigger
					// messages only when one of the colliders is marked as a trigger.
					a.gameObject.components.OfType<Behaviour>().ToList().ForEach(c => send(c, "OnTriggerEnter2D", b));
					b.gameObject.components.OfType<Behaviour>().ToList().ForEach(c => send(c, "OnTriggerEnter2D", a));
				}
			}
			touching = now;
		}

		private static object send(Component component, string message, params object[] args)
		{
			var method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return component.destroyed ? null : method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
