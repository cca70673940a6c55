using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's side of the engine: frames, touches, button presses and the app's life, one typed
/// command at a time.
/// </summary>
public static class Commands
{
	/// <summary>Starts the game on the menu, as the app does at launch.</summary>
	public static void Launch()
	{
		if (Engine.sceneNames.Count == 0)
			Scenes.Register();
		Engine.Reset();
		Application.LoadLevel(0);
		Engine.Frame();
	}

	/// <summary>Carries out one command; false once the app has quit.</summary>
	public static bool Run(string line)
	{
		string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		int number, y;
		if (words.Length == 0)
			return true;
		if (words[0] == "frames" && words.Length == 2 && int.TryParse(words[1], out number))
			Frames(number);
		else if (words[0] == "touch" && words.Length == 3 && int.TryParse(words[1], out number) && int.TryParse(words[2], out y))
			Touch(number, y);
		else if (words[0] == "click" && (words.Length == 3 || words.Length == 4))
			Click(words[1], words[2], words.Length == 4 ? words[3] : null);
		else if (words[0] == "load" && words.Length == 2 && Engine.sceneNames.Contains(words[1]))
			Application.LoadLevel(words[1]);
		else if (words[0] == "load")
			Console.WriteLine("no scene " + string.Join(" ", words, 1, words.Length - 1));
		else if (words[0] == "pause" && words.Length == 1)
		{
			Engine.Send("OnApplicationPause", true);
			Engine.Send("OnApplicationPause", false);
		}
		else if (words[0] == "seed" && words.Length == 2 && int.TryParse(words[1], out number))
			UnityEngine.Random.seed = number;
		else if (words[0] == "look" && words.Length == 1)
			Look();
		else if (words[0] == "quit" && words.Length == 1)
		{
			Engine.Send("OnApplicationQuit");
			return false;
		}
		else
			Console.WriteLine("unknown command: " + line.Trim());
		return true;
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}

	/// <summary>The next frame sees a touch begin at the screen pixel, counted from the bottom left.</summary>
	public static void Touch(float x, float y)
	{
		Engine.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) });
	}

	/// <summary>
	/// A button press: a touch at the top right of the screen, where the pause and mute buttons
	/// sit, for one frame; then the button's OnClick calls the method.
	/// </summary>
	public static void Click(string objectName, string method, string argument)
	{
		GameObject target = GameObject.Find(objectName);
		if (target == null)
		{
			Console.WriteLine("no object " + objectName);
			return;
		}
		foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
		{
			MethodInfo found = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
			if (found == null || found.GetParameters().Length > 1)
				continue;
			Touch(Screen.width - 40, Screen.height - 40);
			Engine.Frame();
			Engine.Call(script, method, found.GetParameters().Length == 0 ? new object[0] : new object[] { argument ?? string.Empty });
			return;
		}
		Console.WriteLine(objectName + " has no button " + method);
	}

	/// <summary>Prints what the last frame showed, the active objects and the saved preferences.</summary>
	public static void Look()
	{
		Console.WriteLine("scene {0}, time scale {1}", Application.loadedLevelName, Time.timeScale);
		foreach (string label in Engine.labels)
			Console.WriteLine("  label \"{0}\"", label);
		foreach (var texture in Engine.textures)
			Console.WriteLine("  texture {0}, alpha {1:0.000}", texture.Key, texture.Value);
		foreach (GameObject o in Engine.objects)
		{
			if (!o.activeSelf)
				continue;
			string line = "  " + o.name + " " + (Vector2)o.transform.position;
			Text text = o.GetComponent<Text>();
			if (text != null)
				line += " text \"" + text.text.Replace("\n", " / ") + "\"";
			Image image = o.GetComponent<Image>();
			if (image != null && image.sprite != null)
				line += " image " + image.sprite.name;
			Animator animator = o.GetComponent<Animator>();
			if (animator != null)
				line += " animator " + (animator.trigger ?? "idle");
			AudioSource audio = o.GetComponent<AudioSource>();
			if (audio != null && audio.clip != null)
				line += " audio " + audio.clip.name + (audio.isPlaying ? " playing" : " silent");
			Rigidbody2D body = o.GetComponent<Rigidbody2D>();
			if (body != null)
				line += " velocity " + body.velocity + " gravity " + body.gravityScale;
			Console.WriteLine(line);
		}
		string prefs = string.Empty;
		foreach (var pref in Engine.prefs)
			prefs += " " + pref.Key + "=" + pref.Value;
		Console.WriteLine("prefs:" + prefs);
	}
}
