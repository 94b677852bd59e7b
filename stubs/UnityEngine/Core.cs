// Stand-in for the Unity engine (UnityEngine): a scene of game objects with their components, the
// frame loop that calls the scripts' messages by name, coroutines, and the engine's input, time,
// screen and saved values. Only what the game's scripts use, and what the start needs to drive it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal virtual bool destroyed => false;

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o && this == o;
		public override int GetHashCode() => base.GetHashCode();

		// Copies the hierarchy of a game object into the scene, its root named "(Clone)" and placed at
		// position (the scripts only pass the identity rotation).
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = ((GameObject)original).Copy(null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			return copy;
		}

		// Removes a game object and its children from the scene at once, not at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (obj is GameObject gameObject)
				gameObject.Remove();
		}

		public static Object FindObjectOfType(System.Type type) =>
			Engine.active.SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
	}

	public sealed class GameObject : Object
	{
		public readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		bool active = true, dead;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public Transform transform { get; }
		internal override bool destroyed => dead;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => active = value;

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() where T : Component => Hierarchy().SelectMany(g => g.components.OfType<T>()).ToArray();

		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.active.Where(g => g.tag == tag).ToArray();

		// Calls the named method, as a message, on each script of this object that has it.
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
				script.Call(methodName, value);
		}

		internal IEnumerable<GameObject> Hierarchy() =>
			new[] { this }.Concat(transform.children.ToArray().SelectMany(t => t.gameObject.Hierarchy()));

		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(name) { tag = tag, active = active };
			copy.transform.position = transform.position;
			copy.transform.eulerAngles = transform.eulerAngles;
			copy.transform.localScale = transform.localScale;
			copy.transform.parent = parent;
			foreach (Component component in components.Where(c => !(c is Transform)))
				copy.components.Add(component.Clone(copy));
			foreach (Transform child in transform.children)
				child.gameObject.Copy(copy.transform);
			return copy;
		}

		internal void Remove()
		{
			foreach (GameObject g in Hierarchy())
			{
				g.dead = true;
				Engine.scene.Remove(g);
			}
			transform.parent?.children.Remove(transform);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag => gameObject.tag;
		internal override bool destroyed => gameObject.destroyed;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		public AudioSource audio => GetComponent<AudioSource>();
		public Collider2D collider2D => GetComponent<Collider2D>();
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public Renderer renderer => GetComponent<Renderer>();

		internal virtual Component Clone(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

		internal void Call(string message, params object[] args)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
		}

		internal override Component Clone(GameObject owner)
		{
			MonoBehaviour copy = (MonoBehaviour)base.Clone(owner);
			copy.started = false;
			return copy;
		}
	}

	// Positions are kept in world space; moving or turning an object takes its children along.
	public class Transform : Component
	{
		Vector3 worldPosition;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;

		public Vector3 position
		{
			get => worldPosition;
			set
			{
				Vector3 delta = value - worldPosition;
				foreach (GameObject g in gameObject.Hierarchy())
					g.transform.worldPosition += delta;
			}
		}

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		// Moves in local space, where the step follows the object's z rotation, or in world space.
		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			if (relativeTo == Space.Self)
				Turn(ref translation.x, ref translation.y, eulerAngles.z);
			position += translation;
		}

		// Turns this object and its children about point, around the x, y or z axis.
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			foreach (GameObject g in gameObject.Hierarchy())
			{
				Transform t = g.transform;
				Vector3 p = t.worldPosition - point, e = t.eulerAngles;
				if (axis.x != 0) { Turn(ref p.y, ref p.z, angle * axis.x); e.x = Wrap(e.x + angle * axis.x); }
				else if (axis.y != 0) { Turn(ref p.z, ref p.x, angle * axis.y); e.y = Wrap(e.y + angle * axis.y); }
				else { Turn(ref p.x, ref p.y, angle * axis.z); e.z = Wrap(e.z + angle * axis.z); }
				t.worldPosition = point + p;
				t.eulerAngles = e;
			}
		}

		static void Turn(ref float a, ref float b, float degrees)
		{
			double r = degrees * System.Math.PI / 180;
			float cos = (float)System.Math.Cos(r), sin = (float)System.Math.Sin(r), a0 = a;
			a = a0 * cos - b * sin;
			b = a0 * sin + b * cos;
		}

		static float Wrap(float degrees) => (degrees % 360 + 360) % 360;
	}

	public class RectTransform : Component
	{
		public Vector2 sizeDelta, anchoredPosition;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// The engine's side, for the start to drive: the scene, prefabs kept out of it, and the frames.
	public static class Engine
	{
		public static readonly List<GameObject> scene = new List<GameObject>();
		public static IEnumerable<GameObject> active => scene.Where(g => g.activeInHierarchy);
		static readonly List<(MonoBehaviour owner, IEnumerator routine, double due)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
		static double time;

		public static void Reset()
		{
			scene.Clear();
			routines.Clear();
			time = 0;
			PlayerPrefs.values.Clear();
			Input.keys.Clear();
			Input.buttons.Clear();
			Application.quitRequested = false;
		}

		// Takes an object and its children out of the scene, to be copied by Instantiate.
		public static void Prefab(GameObject root)
		{
			foreach (GameObject g in root.Hierarchy())
				scene.Remove(g);
		}

		// One frame: Start on the scripts that have not started, then FixedUpdate and Update, then the
		// coroutines whose wait has passed. The input set for this frame is then cleared.
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			time += deltaTime;
			Send("Start");
			Send("FixedUpdate");
			Send("Update");
			routines.RemoveAll(r => r.owner.destroyed);
			foreach (var r in routines.Where(r => r.due <= time).ToArray())
			{
				routines.Remove(r);
				Resume(r.owner, r.routine);
			}
			Input.keys.Clear();
			Input.buttons.Clear();
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour script in scene.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray()))
			{
				if (!script.enabled || script.destroyed || !script.gameObject.activeInHierarchy || (message == "Start") == script.started)
					continue;
				script.started = true;
				script.Call(message);
			}
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Screen
	{
		public static int width = 1280, height = 768;
	}

	public enum KeyCode { Escape = 27 }

	public enum Space { World, Self }

	// The start sets the input of the next frame: keys and mouse buttons pressed, and where.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static readonly HashSet<int> buttons = new HashSet<int>();
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		public static bool GetMouseButtonDown(int button) => buttons.Contains(button);
	}

	public static class Application
	{
		public static bool quitRequested;
		public static void Quit() => quitRequested = true;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	// The device's store of saved strings, kept for the run.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		public static string GetString(string key) => values.TryGetValue(key, out string value) ? value : "";
		public static void SetString(string key, string value) => values[key] = value;
	}
}
