// Stand-in for the Unity engine's scripting API (namespaces UnityEngine and UnityEngine.SceneManagement):
// only the members that the game's scripts use. No rendering, physics or scene files: it keeps the objects
// made in it, and Host (Host.cs) sends the scripts their messages. Outward effects are lines of Host's log.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static void Destroy(Object obj)
		{
			// The flag is set at once, so GetComponent and Host.Frame skip the object in this same
			// frame; Unity destroys at the end of the current frame.
			obj.destroyed = true;
			if (obj is GameObject gameObject) {
				foreach (var component in gameObject.components)
					component.destroyed = true;
				for (int i = 0; i < gameObject.transform.childCount; i++)
					Destroy(gameObject.transform.GetChild(i).gameObject);
			}
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		internal bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Only the flag changes; Unity would also send OnEnable or OnDisable to the object's
		/// scripts.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public static GameObject Find(string name) { return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

		// Calls the named method, private ones too, on each script of this object, as the engine's messages do.
		internal void Send(string method)
		{
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
				if (!behaviour.destroyed)
					behaviour.Call(method);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time) { Host.invokes.Add((this, methodName, Host.time + time)); }

		internal void Call(string method)
		{
			GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
				?.Invoke(this, System.Reflection.BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform>();
		internal Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation;

		public Vector3 position {
			// The parent's offset is simply added, unlike Unity, which also applies the parent's
			// rotation and scale.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) { return children[index]; }

		// For the host: hangs this object under another one, keeping its local position.
		public void SetParent(Transform newParent)
		{
			// Unity's one-argument SetParent keeps the world position instead.
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	// Holds the Euler angles it was made from.
	public struct Quaternion
	{
		/// <summary>
		/// Unlike Unity, the angles are not normalised into the range 0 to 360.
		/// </summary>
		public Vector3 eulerAngles;
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Bounds
	{
		internal Vector3 center, size;

		public bool Intersects(Bounds other)
		{
			return Math.Abs(center.x - other.center.x) <= (size.x + other.size.x) / 2
				&& Math.Abs(center.y - other.center.y) <= (size.y + other.size.y) / 2
				&& Math.Abs(center.z - other.center.z) <= (size.z + other.size.z) / 2;
		}
	}

	// A unit box at its object's position, sized by the object's scale.
	public class BoxCollider : Component
	{
		public bool enabled { get; set; } = true;
		public Bounds bounds {
			get {
				var scale = transform.localScale;
				return new Bounds { center = transform.position, size = new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z)) };
			}
		}
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	// Screen points are world points.
	public class Camera
	{
		public static Camera main { get; } = new Camera();
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyDown(KeyCode key) { return Host.key == key; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool mute { get; set; }
		public void Play() { Host.Write(gameObject.name + ": Play"); }
		public void PlayOneShot(AudioClip clip) { Host.Write(gameObject.name + ": PlayOneShot " + clip.name); }
	}

	public class MeshRenderer : Behaviour { }

	public class Animator : Behaviour { }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(int index)
		{
			loadedLevel = index;
			Host.Write("LoadLevel " + index);
		}

		/// <summary>
		/// This overload leaves loadedLevel unchanged, unlike a real load by name.
		/// </summary>
		public static void LoadLevel(string name) { Host.Write("LoadLevel " + name); }
		public static void OpenURL(string url) { Host.Write("OpenURL " + url); }
		public static void Quit() { Host.Write("Quit"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Write("Debug.Log " + message); }
	}

	public static class Mathf
	{
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		// Equal within a millionth of the larger size, so float steps of the same value count as equal.
		public static bool Approximately(float a, float b) { return Math.Abs(a - b) <= 1e-6f * Math.Max(1, Math.Max(Math.Abs(a), Math.Abs(b))); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Time
	{
		/// <summary>
		/// This is a fixed 1/64 s, where Unity gives the real length of the last frame.
		/// </summary>
		public static float deltaTime => Host.frameTime;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) { Application.LoadLevel(sceneBuildIndex); }
	}
}
