// Stand-in for the Unity engine's player loop, run by the host: it loads scenes, wakes their
// objects, and plays frames of Start, Update and coroutines; also Time, Input and Application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool loading;
		internal static string sceneToLoad;
		private static readonly List<Routine> routines = new List<Routine>();
		private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		// The host builds the named scene's objects, as its scene file holds them.
		public static Action<string> SceneBuilder;
		public static IEnumerable<GameObject> Objects { get { return objects; } }

		// Ends the scene's objects, has the host build the named scene, then wakes what is active.
		public static void LoadScene(string scene)
		{
			foreach (GameObject go in objects.Where(go => go.transform.parent == null).ToArray()) Object.DestroyImmediate(go);
			loading = true;
			try { SceneBuilder(scene); }
			finally { loading = false; }
			foreach (GameObject go in objects.ToArray()) foreach (Component c in go.components.ToArray()) c.Refresh();
		}

		public static void Frame(float seconds)
		{
			Time.Advance(seconds);
			Component[] live = objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).ToArray();
			foreach (Component c in live) c.Tick("Start");
			foreach (Component c in live) c.Tick("Update");
			foreach (Routine r in routines.ToArray()) r.Step();
			if (sceneToLoad == null) return;
			string scene = sceneToLoad;
			sceneToLoad = null;
			LoadScene(scene);
		}

		// The most derived method of that name and parameter count, private ones too.
		internal static MethodInfo Method(Type type, string name, int parameters)
		{
			if (!methods.TryGetValue((type, name, parameters), out MethodInfo found))
			{
				for (Type t = type; t != null && found == null; t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
				methods[(type, name, parameters)] = found;
			}
			return found;
		}

		internal static void Call(Component c, string name)
		{
			Method(c.GetType(), name, 0)?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
		{
			var routine = new Routine { owner = owner, steps = steps };
			routines.Add(routine);
			routine.Step();
		}

		internal static void StopRoutines(MonoBehaviour owner)
		{
			foreach (Routine r in routines.Where(r => r.owner == owner).ToArray()) r.Stop();
		}

		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			private float _until;
			private int _frame = -1;
			private bool _stopped;

			// Runs to the next yield, once a frame, until the owner's object is deactivated.
			public void Step()
			{
				if (_stopped || Time.time < _until || _frame == Time.frameCount) return;
				_frame = Time.frameCount;
				if (!owner.gameObject.activeInHierarchy || !steps.MoveNext()) Stop();
				else _until = steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
			}

			public void Stop()
			{
				_stopped = true;
				routines.Remove(this);
			}
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float seconds)
		{
			unscaledDeltaTime = seconds;
			deltaTime = seconds * timeScale;
			unscaledTime += seconds;
			time += deltaTime;
			frameCount++;
		}
	}

	public enum KeyCode { None, Escape, Mouse0 }

	public static class Input
	{
		// The keys the host holds down for the coming frame.
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) { return keysDown.Contains(key); }
	}

	public static class Application
	{
		// The scene is changed at the end of the frame.
		public static void LoadLevel(string name) { Engine.sceneToLoad = name; }
		public static void OpenURL(string url) { Debug.Log("[browser] open " + url); }
	}
}
