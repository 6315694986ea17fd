// Stand-in for the Unity engine (UnityEngine): Engine (the start's handle: frames, pause, quit, reset) and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Not a Unity API: the start's handle on the stand-in.</summary>
	public static class Engine
	{
		public static float step = 1f / 30f;
		public static bool quitRequested;
		internal static int building;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<(Object obj, float time)> doomed = new List<(Object, float)>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal class Invocation { public MonoBehaviour target; public string method; public float time; }

		/// <summary>Live root objects in creation order.</summary>
		public static IEnumerable<GameObject> roots => objects.Where(g => !g._destroyed && g.transform._parent == null).ToArray();

		static void Each(string message)
		{
			foreach (var b in behaviours.ToArray())
				if (b._onEnabled && b._started && !b._destroyed) Messages.Call(b, message);
		}

		static void Coroutines(bool endOfFrame)
		{
			foreach (var b in behaviours.ToArray())
				if (!b._destroyed && b._coroutines.Count > 0 && b.gameObject.activeInHierarchy)
					foreach (var c in b._coroutines.ToArray())
						if (!c._done && c.Ready(endOfFrame)) c.Step();
		}

		/// <summary>One frame: Start, Update, Invoke, coroutines, LateUpdate, OnGUI, end-of-frame coroutines, Destroy()s, then time advances.</summary>
		public static void Frame()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				var pending = behaviours.Where(b => b._onEnabled && !b._started).ToArray();
				if (pending.Length == 0) break;
				foreach (var b in pending)
				{
					if (!b._onEnabled || b._started || b._destroyed) continue;
					b._started = true;
					if (Messages.Call(b, "Start") is IEnumerator e) b.StartCoroutine(e);
				}
			}
			// No FixedUpdate is ever sent by this stub, unlike Unity, which calls it on a fixed
			// timestep.
			Each("Update");
			foreach (var i in invokes.ToArray())
			{
				if (!invokes.Contains(i) || Time.time < i.time) continue;
				invokes.Remove(i);
				var m = Messages.Find(i.target.GetType(), i.method, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
				else Messages.Invoke(i.target, m, null);
			}
			Coroutines(false);
			Each("LateUpdate");
			GUI.drawn.Clear();
			// OnGUI runs once a frame here, while Unity calls it for each GUI event, Layout and
			// Repaint among them.
			Each("OnGUI");
			Coroutines(true);
			for (var due = Due(); due.Length > 0; due = Due())
				foreach (var d in due) { doomed.Remove(d); DestroyNow(d.obj); }
			Time._time += step * Time.timeScale;
			Time._unscaled += step;
			Time._frame++;
			Input.EndFrame();
		}
		static (Object obj, float time)[] Due() => doomed.Where(d => d.time <= Time.time).ToArray();

		/// <summary>Frame() until that much unscaled time has passed.</summary>
		public static void Run(float seconds)
		{
			double end = Time._unscaled + seconds - 1e-6;
			while (Time._unscaled < end) Frame();
		}

		public static void Pause(bool paused)
		{
			foreach (var b in behaviours.ToArray())
				if (b._awoken && !b._destroyed) Messages.Call(b, "OnApplicationPause", paused);
		}

		public static void Quit()
		{
			foreach (var b in behaviours.ToArray())
				if (b._awoken && !b._destroyed) Messages.Call(b, "OnApplicationQuit");
			// Only the flag is set: objects stay alive here, while Unity goes on to disable and
			// destroy them when the application quits.
			quitRequested = true;
		}

		/// <summary>For tests: destroys every live object at once, clears Resources' cache (not the builders), time, input and timeScale.</summary>
		public static void Reset()
		{
			foreach (var g in objects.ToArray()) if (g.transform._parent == null) DestroyNow(g);
			foreach (var g in objects.ToArray()) DestroyNow(g);
			objects.Clear(); behaviours.Clear(); doomed.Clear(); invokes.Clear();
			Resources.ClearCache();
			Time._time = Time._unscaled = 0; Time._frame = 0; Time.timeScale = 1;
			Input.Clear();
			GUI.drawn.Clear(); GUI._pressed.Clear();
			AudioListener.volume = 1;
			PlayerPrefs.Unload();
			quitRequested = false;
		}

		/// <summary>Destroy's work: OnDisable and OnDestroy, then the object (and its tree) becomes Unity's null.</summary>
		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o._destroyed) return;
			switch (o)
			{
				case GameObject g:
					if (g._asset && building == 0) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
					var tree = new List<GameObject>();
					void Collect(GameObject x) { tree.Add(x); foreach (var c in x.transform._children) Collect(c.gameObject); }
					Collect(g);
					foreach (var x in tree) x._dying = true;
					g.Sync();
					foreach (var x in tree)
						foreach (var m in x._components.OfType<MonoBehaviour>().ToArray())
							if (m._awoken && !m._destroyed) Messages.Call(m, "OnDestroy");
					foreach (var x in tree)
					{
						foreach (var c in x._components) Kill(c);
						x._destroyed = true;
						objects.RemoveAll(y => ReferenceEquals(y, x));
					}
					g.transform._parent?._children.RemoveAll(t => ReferenceEquals(t, g.transform));
					break;
				case Transform t:
					Debug.LogError("Can't destroy Transform component of '" + t.name + "'.");
					break;
				case Component c:
					c._dying = true;
					c.Sync();
					if (c is MonoBehaviour mb && mb._awoken) Messages.Call(mb, "OnDestroy");
					Kill(c);
					c._gameObject._components.RemoveAll(x => ReferenceEquals(x, c));
					break;
				default:
					o._destroyed = true;
					break;
			}
		}

		static void Kill(Component c)
		{
			c._destroyed = true;
			if (c is MonoBehaviour m)
			{
				m.StopAllCoroutines();
				behaviours.RemoveAll(b => ReferenceEquals(b, m));
				invokes.RemoveAll(i => ReferenceEquals(i.target, m));
			}
		}
	}

	public static class Time
	{
		internal static double _time, _unscaled;
		internal static int _frame;
		public static float time => (float)_time;
		/// <summary>
		/// Never resets on a scene load in this stub, unlike Unity, so it always equals time.
		/// </summary>
		public static float timeSinceLevelLoad => (float)_time;
		/// <summary>
		/// A fixed step here, while Unity measures each frame's real duration.
		/// </summary>
		public static float deltaTime => Engine.step * timeScale;
		public static float unscaledDeltaTime => Engine.step;
		public static float unscaledTime => (float)_unscaled;
		/// <summary>Simulated: unscaled time advanced by the frame loop.</summary>
		public static float realtimeSinceStartup => (float)_unscaled;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount => _frame;
	}
}
