// Stand-in for the engine's own part around the scripts, for the example and the tests: it runs frames,
// presses, drags and releases the mouse on objects, presses keys, sets the loaded level and keeps the log.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour behaviour, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		internal const float frameTime = 1f / 64;
		internal static double time;
		internal static KeyCode? key;
		static GameObject held;

		public static List<string> Log { get; } = new List<string>();

		internal static void Write(string line)
		{
			Console.WriteLine(line);
			Log.Add(line);
		}

		// One frame: the drag of the held mouse, Start for scripts not yet started, Update, due Invokes.
		public static void Frame()
		{
			time += frameTime;
			if (held != null && held.activeInHierarchy)
				held.Send("OnMouseDrag");
			var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (var behaviour in behaviours)
				if (Runs(behaviour) && !behaviour.started) {
					behaviour.started = true;
					behaviour.Call("Start");
				}
			foreach (var behaviour in behaviours)
				if (Runs(behaviour) && behaviour.started)
					behaviour.Call("Update");
			foreach (var invoke in invokes.Where(i => i.due <= time).OrderBy(i => i.due).ToList()) {
				invokes.Remove(invoke);
				if (!invoke.behaviour.destroyed)
					invoke.behaviour.Call(invoke.method);
			}
			key = null;
			objects.RemoveAll(o => o.destroyed);
		}

		static bool Runs(MonoBehaviour behaviour) { return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy; }

		public static void Run(float seconds)
		{
			for (int frames = (int)Math.Ceiling(seconds / frameTime - 0.001); frames > 0; frames--)
				Frame();
		}

		// Presses the mouse on the object; only an active object with an enabled BoxCollider takes it.
		public static bool Press(GameObject target)
		{
			var collider = target.GetComponent<BoxCollider>();
			if (!target.activeInHierarchy || collider == null || !collider.enabled)
				return false;
			Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
			held = target;
			target.Send("OnMouseDown");
			return true;
		}

		public static void Move(Vector3 worldPoint) { Input.mousePosition = Camera.main.WorldToScreenPoint(worldPoint); }

		public static void Release()
		{
			if (held != null && !held.destroyed)
				held.Send("OnMouseUp");
			held = null;
		}

		public static void PressKey(KeyCode pressed)
		{
			key = pressed;
			Frame();
		}

		public static void SetLevel(int index) { Application.loadedLevel = index; }

		public static void Clear()
		{
			objects.Clear();
			invokes.Clear();
			Log.Clear();
			time = 0;
			key = null;
			held = null;
			Application.loadedLevel = 0;
			Input.mousePosition = new Vector3();
		}
	}
}
