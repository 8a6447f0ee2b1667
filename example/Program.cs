// The start: does the Unity engine's part and no more. It loads the splash, then runs the frames and
// feeds each command line from standard input in as touches, keys, button clicks or typed text.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	static void Main()
	{
		Scenes.register();
		Engine.start(0);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			run(line);
		}
	}

	/// <summary>
	/// wait S; hold left|right|both S; key escape; click Class.method [arg]; type TEXT. "#" starts a comment.
	/// </summary>
	public static void run(string line)
	{
		var words = line.Split('#')[0].Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "":
				break;
			case "wait":
				frames(float.Parse(rest));
				break;
			case "hold":
				var side = rest.Split(' ');
				frames(float.Parse(side[1]), side[0] != "right" ? Screen.width / 4 : -1, side[0] != "left" ? Screen.width * 3 / 4 : -1);
				break;
			case "key":
				Input.keysUp.Add(Enum.Parse<KeyCode>(rest, true));
				frames(1 / 60f);
				break;
			case "click":
				var call = rest.Split(' ', 2);
				var names = call[0].Split('.');
				var type = typeof(GameManager).Assembly.GetType(names[0]);
				var method = type.GetMethod(names[1]);
				var args = method.GetParameters().Select(p => Convert.ChangeType(call[1], p.ParameterType)).ToArray();
				method.Invoke(UnityEngine.Object.FindObjectOfType(type), args);
				break;
			case "type":
				AvtaarScreenManager.instance.enterNameLabel.text = rest;
				break;
			default:
				Debug.Log("unknown command: " + line);
				break;
		}
	}

	/// <summary>Runs the frames for these seconds with a touch held at each of the x given (-1: none).</summary>
	static void frames(float seconds, params int[] touchX)
	{
		Input.touches = touchX.Where(x => x >= 0).Select(x => new Touch { position = new Vector2(x, Screen.height / 2) }).ToArray();
		for (int i = 0; i < Math.Round(seconds * 60) && !Engine.quit; i++)
			Engine.frame();
		Input.touches = new Touch[0];
	}
}
