// Stand-in for the Unity engine's objects and components: only the members that the game's scripts
// use, plus AddComponent for the start that builds the scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component part in source.components)
			{
				if (part is Transform)
					continue;
				Component clone = (Component)((Object)part).MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			Engine.Wake();
			return copy;
		}

		/// <summary>A GameObject or a component goes at the end of the frame; other objects hold nothing to free.</summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject || obj is Component)
				Engine.doomed.Add(obj);
		}

		public static void DestroyObject(Object obj) { Destroy(obj); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		internal readonly List<Component> components = new List<Component>();

		/// <summary>A new object joins the loaded scene.</summary>
		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

		public T AddComponent<T>() where T : Component, new()
		{
			T part = new T();
			part.gameObject = this;
			components.Add(part);
			return part;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component part in components)
				if (part is T)
					return (T)part;
			return null;
		}

		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

		public void SetActive(bool value) { activeSelf = value; }

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.activeSelf && o.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.Find(o => o.activeSelf && o.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		public Collider2D collider2D { get { return gameObject.collider2D; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		/// <summary>Runs the routine to its first yield now; the engine resumes it after.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(new Engine.Routine { owner = this, body = routine });
		}
	}

	/// <summary>Orthographic, as a 2D game's camera is; the main one is the active camera tagged MainCamera.</summary>
	public class Camera : Component
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				GameObject found = GameObject.FindGameObjectWithTag("MainCamera");
				return found == null ? null : found.GetComponent<Camera>();
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 point)
		{
			float halfWidth = orthographicSize * Screen.width / Screen.height;
			Vector3 at = transform.position;
			return new Vector3(at.x + (point.x / Screen.width * 2 - 1) * halfWidth,
				at.y + (point.y / Screen.height * 2 - 1) * orthographicSize, at.z + point.z);
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
	}

	public class Collider2D : Component
	{
		public bool isTrigger;

		public virtual Bounds bounds { get { return new Bounds(transform.position, new Vector3()); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 center;

		public override Bounds bounds
		{
			get
			{
				Vector3 at = transform.position;
				return new Bounds(new Vector3(at.x + center.x, at.y + center.y, at.z), new Vector3(size.x, size.y, 0));
			}
		}
	}

	/// <summary>The speaker's stand-in: each call prints a line naming the clip.</summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool isPlaying;

		void Say(string what, AudioClip sound)
		{
			Console.WriteLine("[speaker] {0}: {1} {2}", gameObject.name, what, sound == null ? "(no clip)" : sound.name);
		}

		public void Play() { isPlaying = clip != null; Say("play", clip); }
		public void Stop() { isPlaying = false; Say("stop", clip); }
		public void Pause() { isPlaying = false; Say("pause", clip); }
		public void PlayOneShot(AudioClip sound) { Say("one shot", sound); }
	}

	/// <summary>Animator keeps the last trigger it was given.</summary>
	public class Animator : Component
	{
		public string trigger;

		public void SetTrigger(string name) { trigger = name; }
	}

	/// <summary>Blank placeholder for a sound, with a name and a length in seconds.</summary>
	public class AudioClip : Object
	{
		public float length;
	}

	/// <summary>Blank placeholders for art: a name and nothing to show.</summary>
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public int width, height;

		public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGB24, bool mipmap = false)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>There is no renderer to read from: the texture stays blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY) { }

		public void Apply() { }
	}

	public class Sprite : Object { }

	public class GUISkin : Object { }

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = string.Empty;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}
}
