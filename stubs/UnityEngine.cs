// A plain stand-in for Unity: only the members that the scripts, example and tests call. No rendering,
// physics or sound: whoever runs FrameLoop sends the collisions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		bool destroyed;

		// One scene only: nothing is unloaded.
		public static void DontDestroyOnLoad(Object target)
		{
		}

		/// <summary>
		/// Marks the object at once, so it reads as false straight after the call; Unity waits
		/// until the end of the frame to destroy it.
		/// </summary>
		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
		}

		public static implicit operator bool(Object obj)
		{
			return obj != null && !obj.destroyed;
		}
	}

	public class GameObject : Object
	{
		public string tag;
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			FrameLoop.objects.Add(this);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			// Awake runs at once even on an inactive object, unlike Unity, which waits until the
			// object is made active.
			Call(component, "Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component component in components.ToList())
				received |= Call(component, methodName, value);
			if (!received)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		internal static bool Call(Component component, string methodName, object value = null)
		{
			MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return false;
			method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
			return true;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponent<T>() ?? transform.children.Select(child => child.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			// The delay becomes a whole count of frames at a fixed 60 per second, unlike Unity,
			// which goes by game time.
			FrameLoop.invokes.Add((this, methodName, FrameLoop.frame + (int)Math.Round(time * FrameLoop.FramesPerSecond)));
		}
	}

	// Unity's frames: Start on the active objects' new components, Update on all, then the Invokes due.
	public static class FrameLoop
	{
		public const int FramesPerSecond = 60;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(MonoBehaviour behaviour, string methodName, int due)> invokes = new List<(MonoBehaviour, string, int)>();
		internal static int frame;

		public static void Reset()
		{
			objects.Clear();
			invokes.Clear();
		}

		public static void Run(int frames = 1)
		{
			for (int i = 0; i < frames; i++)
			{
				frame++;
				List<MonoBehaviour> live = objects.Where(o => o && o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
				foreach (MonoBehaviour behaviour in live.Where(b => !b.started))
				{
					behaviour.started = true;
					GameObject.Call(behaviour, "Start");
				}
				foreach (MonoBehaviour behaviour in live)
					GameObject.Call(behaviour, "Update");
				foreach (var due in invokes.Where(invoke => invoke.due <= frame).ToList())
				{
					invokes.Remove(due);
					if (due.behaviour.gameObject)
						GameObject.Call(due.behaviour, due.methodName);
				}
			}
		}
	}

	public struct Vector3
	{
		public float x, y, z;
	}

	// Kept as Euler angles in [0, 360), as Unity reports them.
	public struct Quaternion
	{
		Vector3 angles;

		public Vector3 eulerAngles
		{
			get { return angles; }
			set { angles = new Vector3 { x = Wrap(value.x), y = Wrap(value.y), z = Wrap(value.z) }; }
		}

		static float Wrap(float angle)
		{
			angle %= 360;
			return angle < 0 ? angle + 360 : angle;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		internal List<Transform> children = new List<Transform>();

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation.eulerAngles = value; }
		}

		public void SetParent(Transform parent)
		{
			parent.children.Add(this);
		}
	}

	public class Animator : Component
	{
		Dictionary<string, int> integers = new Dictionary<string, int>();

		public void SetInteger(string name, int value)
		{
			// Any name is stored here, while Unity only keeps parameters that the animator's
			// controller defines.
			integers[name] = value;
		}

		public int GetInteger(string name)
		{
			integers.TryGetValue(name, out int value);
			return value;
		}
	}

	public class Rigidbody2D : Component
	{
		bool sleeping;

		public void Sleep()
		{
			sleeping = true;
		}

		public void WakeUp()
		{
			sleeping = false;
		}

		public bool IsSleeping()
		{
			return sleeping;
		}
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			// Nothing but Stop ends playback, unlike Unity, where a clip stops by itself when it
			// runs out.
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	// Missing art: a blank placeholder.
	public class Sprite : Object
	{
	}

	// Kept in a file in the working folder, so that settings last from one run to the next.
	public static class PlayerPrefs
	{
		const string path = "PlayerPrefs.txt";

		static Dictionary<string, int> Read()
		{
			if (!File.Exists(path))
				return new Dictionary<string, int>();
			return File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]));
		}

		public static int GetInt(string key)
		{
			Read().TryGetValue(key, out int value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> values = Read();
			values[key] = value;
			File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));
		}

		public static void DeleteAll()
		{
			File.Delete(path);
		}
	}
}

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
	}

	public class Text : MonoBehaviour
	{
		public string text;
	}
}
