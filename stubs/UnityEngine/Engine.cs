// Stand-in for the Unity engine's player loop and services: it builds the scenes that the start
// registers, runs the frames, moves the bodies and keeps what the GUI drew. No renderer, no device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The engine's own part, which a game's scripts never call: scenes, frames, touches.</summary>
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public object wait;
			public double until;
			public int frame;
		}

		public static readonly List<string> sceneNames = new List<string>();
		public static readonly List<Action> sceneBuilders = new List<Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		/// <summary>Touches that the next frame sees.</summary>
		public static readonly List<Touch> touches = new List<Touch>();
		public static readonly List<string> labels = new List<string>();
		public static readonly Dictionary<string, float> textures = new Dictionary<string, float>();
		public static readonly SortedDictionary<string, int> prefs = new SortedDictionary<string, int>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<Touch> current = new List<Touch>();
		internal static double time;
		internal static string levelToLoad;
		static int frameCount;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly HashSet<Tuple<Collider2D, Collider2D>> overlaps = new HashSet<Tuple<Collider2D, Collider2D>>();

		public static void AddScene(string name, Action build)
		{
			sceneNames.Add(name);
			sceneBuilders.Add(build);
		}

		/// <summary>Empties the scene and the engine's state, as a fresh start of the player does.</summary>
		public static void Reset()
		{
			EndScene();
			doomed.Clear();
			touches.Clear();
			current.Clear();
			labels.Clear();
			textures.Clear();
			prefs.Clear();
			levelToLoad = null;
			Application.loadedLevel = -1;
			Time.timeScale = 1;
			time = 0;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject o in objects.ToArray())
				if (o.activeSelf)
					found.AddRange(o.GetComponents<MonoBehaviour>());
			return found;
		}

		/// <summary>Calls the message on the behaviour, if its script has it, with the arguments or with none.</summary>
		public static void Call(MonoBehaviour target, string message, params object[] args)
		{
			MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return;
			int count = method.GetParameters().Length;
			if (count != args.Length && count != 0)
				return;
			try
			{
				method.Invoke(target, count == 0 ? new object[0] : args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}

		/// <summary>Sends the message to every behaviour of the active objects.</summary>
		public static void Send(string message, params object[] args)
		{
			foreach (MonoBehaviour b in Behaviours())
				Call(b, message, args);
		}

		internal static void Wake()
		{
			foreach (MonoBehaviour b in Behaviours())
				if (!b.awoken)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
		}

		internal static void Resume(Routine routine)
		{
			routines.Remove(routine);
			if (!routine.body.MoveNext())
				return;
			routine.wait = routine.body.Current;
			routine.frame = frameCount;
			WaitForSeconds delay = routine.wait as WaitForSeconds;
			if (delay != null)
				routine.until = time + delay.seconds - 1e-6;
			routines.Add(routine);
		}

		static void ResumeAll(bool endOfFrame)
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!objects.Contains(r.owner.gameObject))
					routines.Remove(r);
				else if (endOfFrame ? r.wait is WaitForEndOfFrame
					: r.wait is WaitForSeconds ? time >= r.until : r.wait == null && r.frame < frameCount)
					Resume(r);
			}
		}

		/// <summary>One frame of 1/60 s: Start, Update, coroutines, physics, OnGUI, then the end of the frame.</summary>
		public static void Frame()
		{
			frameCount++;
			Time.deltaTime = Time.timeScale / 60f;
			time += Time.deltaTime;
			current.Clear();
			current.AddRange(touches);
			touches.Clear();
			Wake();
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			foreach (MonoBehaviour b in Behaviours())
				Call(b, "Update");
			ResumeAll(false);
			StepBodies(Time.deltaTime, Physics2D.gravity);
			labels.Clear();
			textures.Clear();
			foreach (MonoBehaviour b in Behaviours())
			{
				GUI.color = new Color(1, 1, 1, 1);
				Call(b, "OnGUI");
			}
			ResumeAll(true);
			foreach (Object o in doomed)
			{
				if (o is GameObject)
					objects.Remove((GameObject)o);
				else
					((Component)o).gameObject.components.Remove((Component)o);
			}
			doomed.Clear();
			if (levelToLoad != null)
				Load(levelToLoad);
		}

		/// <summary>Ends the scene's objects, with their coroutines and trigger contacts.</summary>
		static void EndScene()
		{
			objects.Clear();
			routines.Clear();
			overlaps.Clear();
		}

		static void Load(string name)
		{
			levelToLoad = null;
			EndScene();
			Application.loadedLevel = sceneNames.IndexOf(name);
			sceneBuilders[Application.loadedLevel]();
			Wake();
		}

		/// <summary>
		/// Moves each body by gravity and velocity, stopped by the solid boxes that have no body (bodies pass
		/// through each other), then reports new trigger overlaps.
		/// </summary>
		static void StepBodies(float dt, Vector2 gravity)
		{
			List<BoxCollider2D> solids = new List<BoxCollider2D>();
			List<Collider2D> all = new List<Collider2D>();
			foreach (GameObject o in objects.ToArray())
				if (o.activeSelf)
					foreach (Collider2D c in o.GetComponents<Collider2D>())
					{
						all.Add(c);
						if (!c.isTrigger && c is BoxCollider2D && o.rigidbody2D == null)
							solids.Add((BoxCollider2D)c);
					}
			foreach (Collider2D c in all)
			{
				Rigidbody2D body = c.rigidbody2D;
				if (body == null || c != c.collider2D)
					continue;
				body.velocity.x += gravity.x * body.gravityScale * dt;
				body.velocity.y += gravity.y * body.gravityScale * dt;
				Transform t = c.transform;
				t.position.x += body.velocity.x * dt;
				if (!c.isTrigger && Block(c, solids, true))
					body.velocity.x = 0;
				t.position.y += body.velocity.y * dt;
				if (!c.isTrigger && Block(c, solids, false))
					body.velocity.y = 0;
			}
			foreach (Collider2D a in all)
				foreach (Collider2D b in all)
				{
					if (a == b || a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger)
						|| (a.rigidbody2D == null && b.rigidbody2D == null))
						continue;
					Tuple<Collider2D, Collider2D> pair = Tuple.Create(a, b);
					if (!Overlap(a.bounds, b.bounds))
						overlaps.Remove(pair);
					else if (overlaps.Add(pair))
						Call(a.gameObject, "OnTriggerEnter2D", b);
				}
		}

		static void Call(GameObject target, string message, object arg)
		{
			foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>())
				Call(b, message, arg);
		}

		static bool Overlap(Bounds a, Bounds b)
		{
			const float slack = 1e-4f;
			return a.min.x < b.max.x - slack && a.max.x > b.min.x + slack && a.min.y < b.max.y - slack && a.max.y > b.min.y + slack;
		}

		/// <summary>Pushes the collider back out of any solid it entered along one axis.</summary>
		static bool Block(Collider2D c, List<BoxCollider2D> solids, bool alongX)
		{
			bool blocked = false;
			foreach (BoxCollider2D s in solids)
			{
				Bounds mine = c.bounds, wall = s.bounds;
				if (!Overlap(mine, wall))
					continue;
				blocked = true;
				if (alongX)
					c.transform.position.x += mine.center.x < wall.center.x ? wall.min.x - mine.max.x : wall.max.x - mine.min.x;
				else
					c.transform.position.y += mine.center.y < wall.center.y ? wall.min.y - mine.max.y : wall.max.y - mine.min.y;
			}
			return blocked;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get { return loadedLevel < 0 ? string.Empty : Engine.sceneNames[loadedLevel]; } }

		/// <summary>The scene changes at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			if (Engine.sceneNames.Contains(name))
				Engine.levelToLoad = name;
			else
				Debug.LogError("Level '" + name + "' is not in the scene list");
		}

		public static void LoadLevel(int index) { Engine.levelToLoad = Engine.sceneNames[index]; }

		public static void OpenURL(string url) { Console.WriteLine("[browser] opens " + url); }
	}

	public static class Input
	{
		public static int touchCount { get { return Engine.current.Count; } }

		public static Touch GetTouch(int index) { return Engine.current[index]; }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	/// <summary>Kept in memory, in Engine.prefs.</summary>
	public static class PlayerPrefs
	{
		public static bool HasKey(string key) { return Engine.prefs.ContainsKey(key); }

		public static int GetInt(string key)
		{
			int value;
			return Engine.prefs.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value) { Engine.prefs[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }

		public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
	}

	/// <summary>Nothing is drawn: the labels and the textures (with GUI.color's alpha) of the frame are kept in Engine.</summary>
	public static class GUI
	{
		public static Matrix4x4 matrix;
		public static GUISkin skin;
		public static Color color = new Color(1, 1, 1, 1);
		public static int depth;

		public static void Label(Rect position, string text) { Engine.labels.Add(text); }

		public static void DrawTexture(Rect position, Texture image) { Engine.textures[image.name] = Mathf.Clamp01(color.a); }
	}

	public enum EventType { Layout, Repaint }

	/// <summary>The stand-in runs OnGUI once a frame, as a repaint pass.</summary>
	public class Event
	{
		public static readonly Event current = new Event();
		public EventType type = EventType.Repaint;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);

		/// <summary>Finds the nearest collider on the mask's layers that the segment from origin meets.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D nearest = new RaycastHit2D();
			float best = float.MaxValue;
			foreach (GameObject o in Engine.objects)
				if (o.activeSelf && (layerMask & (1 << o.layer)) != 0)
					foreach (Collider2D c in o.GetComponents<Collider2D>())
					{
						Bounds b = c.bounds;
						float near = 0, far = distance;
						if (Slab(origin.x, direction.x, b.min.x, b.max.x, ref near, ref far)
							&& Slab(origin.y, direction.y, b.min.y, b.max.y, ref near, ref far) && near < best)
						{
							best = near;
							nearest.collider = c;
						}
					}
			return nearest;
		}

		static bool Slab(float from, float step, float min, float max, ref float near, ref float far)
		{
			if (Math.Abs(step) < 1e-9f)
				return from >= min && from <= max;
			float t1 = (min - from) / step, t2 = (max - from) / step;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}
}
