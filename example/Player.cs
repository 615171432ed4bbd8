using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// What Unity's player does for the game: registers the scenes, loads the first one, runs frames and turns taps,
/// holds, typing, swipes and keys into input. The same calls serve the tests.
/// </summary>
public static class Player
{
	/// <summary>Points the game's server at the stand-in, registers the scenes and loads "Title".</summary>
	public static void Launch()
	{
		ServerStandIn.Start();
		Scenes.Register();
		EngineLoop.Start("Title");
	}

	/// <summary>Runs the frames of that many simulated seconds.</summary>
	public static void Wait(float seconds)
	{
		int frames = Math.Max(1, (int)Math.Round(seconds / Time.FrameLength));
		for (int i = 0; i < frames; i++) EngineLoop.Frame();
	}

	/// <summary>Waits until the condition holds, at most the given seconds; true when it held.</summary>
	public static bool WaitFor(Func<bool> condition, float seconds = 10)
	{
		for (float t = 0; t < seconds; t += Time.FrameLength)
		{
			if (condition()) return true;
			EngineLoop.Frame();
		}
		return condition();
	}

	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) throw new ArgumentException("no active object " + name);
		return go;
	}

	/// <summary>A tap on the object: its Button's onClick, or its pointer handlers.</summary>
	public static void Tap(string name)
	{
		PointerInput.Click(Find(name));
		EngineLoop.Frame();
	}

	/// <summary>Presses the object, holds it for the seconds given, then lets go.</summary>
	public static void Hold(string name, float seconds)
	{
		PointerInput.Down(Find(name));
		Wait(seconds);
		PointerInput.Up();
		EngineLoop.Frame();
	}

	/// <summary>Types into an InputField, as the on-screen keyboard does when it closes.</summary>
	public static void Type(string name, string text)
	{
		InputField field = Find(name).GetComponent<InputField>();
		field.text = text;
		field.onEndEdit.Invoke(field.text);
		EngineLoop.Frame();
	}

	/// <summary>A swipe across the middle of the screen, a frame per step.</summary>
	public static void Swipe(string direction)
	{
		Vector2 centre = new Vector2(Screen.width / 2, Screen.height / 2);
		Vector2 way = direction == "up" ? Vector2.up : direction == "down" ? Vector2.down : direction == "left" ? Vector2.left : Vector2.right;
		PointerInput.Down(null, centre);
		for (int i = 1; i <= 5; i++)
		{
			EngineLoop.Frame();
			PointerInput.Move(centre + way * (40 * i));
		}
		EngineLoop.Frame();
		PointerInput.Up();
		EngineLoop.Frame();
	}

	/// <summary>Presses and releases a key.</summary>
	public static void Key(KeyCode key)
	{
		Input.SetKey(key, true);
		EngineLoop.Frame();
		Input.SetKey(key, false);
		EngineLoop.Frame();
	}

	/// <summary>The texts on screen: each active Text with something in it, as "object: text".</summary>
	public static List<string> Show()
	{
		List<string> lines = new List<string>();
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
			if (t.enabled && !string.IsNullOrEmpty(t.text)) lines.Add(t.name + ": " + t.text.Replace("\r\n", " ").Replace("\n", " "));
		return lines;
	}

	/// <summary>Carries out one line of the start's input; false on quit.</summary>
	public static bool Command(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		switch (words[0])
		{
			case "tap": Tap(words[1]); break;
			case "hold": Hold(words[1], float.Parse(words[2], CultureInfo.InvariantCulture)); break;
			case "type": Type(words[1], words.Length > 2 ? words[2] : ""); break;
			case "swipe": Swipe(words[1]); break;
			case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); break;
			case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
			case "show": foreach (string s in Show()) Console.WriteLine(s); break;
			case "quit": return false;
			default: Console.WriteLine("? tap NAME | hold NAME SECONDS | type NAME TEXT | swipe up|down|left|right | key KEYCODE | wait SECONDS | show | quit"); break;
		}
		return true;
	}
}
