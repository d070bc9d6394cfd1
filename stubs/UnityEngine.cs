// Stand-in for the Unity engine, which cannot run here: only the members that the game's code calls,
// plus Host, the engine's loop (a frame each 1/30 s), which only the example and the tests call.
// Resources/ holds the assets: a prefab is JSON, a model (.fbx) loads as an object with an Animator,
// a .controller as an animator controller. A world position adds up the local positions of the parents.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> roots = new List<GameObject>();
		static int frame;

		public static void Reset()
		{
			roots.Clear();
			PlayerPrefs.values.Clear();
			frame = 0;
			Time.time = 0f;
		}

		public static void Run(float seconds)
		{
			for (int end = frame + (int)Math.Round(seconds / Time.deltaTime); frame < end; )
			{
				Time.time = ++frame * Time.deltaTime;
				Each(behaviour => behaviour.Frame());
				Each(behaviour => behaviour.Call("LateUpdate"));
			}
		}

		static void Each(Action<MonoBehaviour> call)
		{
			foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
			{
				if (behaviour.enabled && Active(roots).Contains(behaviour.gameObject))
				{
					call(behaviour);
				}
			}
		}

		internal static IEnumerable<GameObject> Active(IEnumerable<GameObject> objects)
		{
			return objects.Where(o => o.activeSelf).SelectMany(o => Active(o.transform.children.Select(c => c.gameObject)).Prepend(o));
		}
	}

	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Registers and returns the very object passed in, where Unity returns a new copy;
		/// anything but a GameObject fails the cast here.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject root = (GameObject)original;
			Host.roots.Add(root);
			foreach (MonoBehaviour behaviour in Host.Active(new[] { root }).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
			{
				behaviour.Call("Awake");
			}
			return root;
		}

		/// <summary>
		/// Takes a GameObject out of the scene at once, where Unity waits until the end of the
		/// frame; a component passed in is left in place, unlike Unity, which removes it.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject gameObject)
			{
				Host.roots.Remove(gameObject);
				gameObject.transform.parent?.children.Remove(gameObject.transform);
			}
		}

		public static T[] FindObjectsOfType<T>()
		{
			return Host.Active(Host.roots).SelectMany(o => o.components).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			if (inScene)
			{
				Host.roots.Add(this);
			}
		}

		/// <summary>
		/// Only sets the flag: no OnEnable or OnDisable is called, unlike in Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (Host.roots.Contains(transform.root.gameObject))
			{
				(component as MonoBehaviour)?.Call("Awake");
			}
			return component;
		}

		/// <summary>
		/// Any tag without an active match gives null here; Unity throws for a tag that is not
		/// defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Host.Active(Host.roots).FirstOrDefault(o => o.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation;
		public Vector3 localScale = Vector3.one;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Host.roots.Remove(gameObject);
				parentTransform?.children.Remove(this);
				parentTransform = value;
				// A null parent throws here, where Unity detaches the object.
				value.children.Add(this);
			}
		}

		public Transform root
		{
			get { return parent == null ? this : parent.root; }
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform Find(string path)
		{
			// A missing child throws here, where Unity's Find returns null.
			return path.Split('/').Aggregate(this, (current, name) => current.children.First(c => c.name == name));
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		List<KeyValuePair<float, IEnumerator>> pending = new List<KeyValuePair<float, IEnumerator>>();

		internal object Call(string method)
		{
			return GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}

		internal void Frame()
		{
			if (!started)
			{
				started = true;
				Call("Start");
			}
			Call("Update");
			foreach (KeyValuePair<float, IEnumerator> due in pending.Where(p => p.Key <= Time.time).ToList())
			{
				pending.Remove(due);
				StartCoroutine(due.Value);
			}
		}

		public void Invoke(string methodName, float time)
		{
			StartCoroutine(Later(methodName, time));
		}

		IEnumerator Later(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Call(methodName);
		}

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)Call(methodName));
		}

		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				pending.Add(new KeyValuePair<float, IEnumerator>(Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f), routine));
			}
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			switch (Path.GetExtension(file))
			{
				case ".json":
					return Build(JsonDocument.Parse(File.ReadAllText(file)).RootElement);
				case ".fbx":
					GameObject model = new GameObject(Path.GetFileName(path), false);
					model.AddComponent<Animator>();
					return model;
				case ".controller":
					return new RuntimeAnimatorController { name = Path.GetFileName(path) };
			}
			return null;
		}

		static GameObject Build(JsonElement prefab)
		{
			GameObject gameObject = new GameObject(prefab.GetProperty("name").GetString(), false);
			if (prefab.TryGetProperty("children", out JsonElement children))
			{
				foreach (JsonElement child in children.EnumerateArray())
				{
					Build(child).transform.parent = gameObject.transform;
				}
			}
			if (prefab.TryGetProperty("components", out JsonElement components))
			{
				foreach (JsonProperty type in components.EnumerateObject())
				{
					Component component = gameObject.AddComponent(typeof(Object).Assembly.GetType(type.Name));
					foreach (JsonProperty link in type.Value.EnumerateObject())
					{
						FieldInfo field = component.GetType().GetField(link.Name);
						GameObject target = gameObject.transform.Find(link.Value.GetString()).gameObject;
						field.SetValue(component, field.FieldType == typeof(GameObject) ? target : target.components.First(field.FieldType.IsInstanceOfType));
					}
				}
			}
			return gameObject;
		}
	}

	public class RuntimeAnimatorController : Object
	{
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public string playing;
		Dictionary<string, float> parameters = new Dictionary<string, float>();

		public void Play(string stateName)
		{
			playing = stateName;
		}

		public void SetFloat(string name, float value)
		{
			parameters[name] = value;
		}

		/// <summary>
		/// A parameter that was never set throws here, where Unity returns 0.
		/// </summary>
		public float GetFloat(string name)
		{
			return parameters[name];
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;
		public static readonly Vector3 one = new Vector3(1f, 1f, 1f);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString()
		{
			return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { eulerAngles = new Vector3(x, y, z) };
		}
	}

	public static class Time
	{
		public static float time;
		public static readonly float deltaTime = 1f / 30f;
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live in memory for this run only, where Unity keeps them between sessions.
		/// </summary>
		internal static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue)
		{
			return values.TryGetValue(key, out object value) ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static string GetString(string key, string defaultValue)
		{
			return values.TryGetValue(key, out object value) ? (string)value : defaultValue;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Slider : Behaviour
	{
		float sliderValue;

		public float value
		{
			get { return sliderValue; }
			set { sliderValue = Math.Clamp(value, 0f, 1f); }
		}
	}
}
