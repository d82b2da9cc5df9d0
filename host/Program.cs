// The start: does Unity's part for the game's scripts. It builds the three scenes in code, runs
// the frame loop, takes the player's typed commands and prints what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Engine.Load("Splash");
		Run(Console.In);
	}

	/// <summary>Runs the commands, one a line, until the end of input, quit, or the game quits.</summary>
	public static void Run(TextReader input)
	{
		string line;
		while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0)
				continue;
			Func<int, float> number = i => float.Parse(w[i], CultureInfo.InvariantCulture);
			switch (w[0])
			{
				case "wait": Engine.Run(number(1)); break;
				case "click": Engine.Click = new Vector2(number(1), number(2)); Engine.Frame(); break;
				case "touch": Input.touches = new[] { new Touch { position = new Vector2(number(1), number(2)) } }; break;
				case "release": Input.touches = new Touch[0]; break;
				case "tilt": Input.acceleration = new Vector3(number(1), 0, 0); break;
				case "key":
					KeyCode key;
					if (!Enum.TryParse(w[1], out key))
					{
						Console.WriteLine("no such key: " + w[1]);
						break;
					}
					Input.keys.Add(key);
					Engine.Frame();
					Input.keys.Clear();
					break;
				case "button": Input.buttons.Add(w[1]); Engine.Frame(); Input.buttons.Clear(); break;
				case "facebook": FB.IsLoggedIn = true; Console.WriteLine("Facebook: logged in"); break;
				case "screen": Console.WriteLine(Screenshot()); break;
				case "prefs": Console.WriteLine(string.Join("\n", PlayerPrefs.saved.Select(p => p.Key + " = " + p.Value))); break;
				case "gizmos": Console.WriteLine(DrawGizmos()); break;
				case "quit": return;
				default: Console.WriteLine("commands: wait S, click X Y, touch X Y, release, tilt X, key NAME, button NAME, facebook, screen, prefs, gizmos, quit"); break;
			}
		}
	}

	/// <summary>What the last frame drew, then the GUITexts and GUITextures on screen.</summary>
	public static string Screenshot()
	{
		var lines = GUI.drawn.Select(d => d.kind == "button"
			? string.Format(CultureInfo.InvariantCulture, "button {0} \"{1}\" at {2:0} {3:0}", d.style, d.text, d.rect.x + d.rect.width / 2, d.rect.y + d.rect.height / 2)
			: string.Join(" ", new[] { d.kind, d.texture ?? d.style, d.text == null ? null : "\"" + d.text.Replace("\n", " / ") + "\"" }.Where(x => x != null))).ToList();
		foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			var text = (GUIText)o.GetComponent(typeof(GUIText));
			var texture = (GUITexture)o.GetComponent(typeof(GUITexture));
			if (text && text.text != null)
				lines.Add("guitext \"" + text.text.Replace("\n", " / ") + "\"");
			if (texture && texture.texture)
				lines.Add("guitexture " + texture.texture.name);
		}
		return string.Join("\n", lines);
	}

	public static string DrawGizmos()
	{
		Gizmos.drawn.Clear();
		foreach (var b in Engine.Live())
			Engine.Call(b, "OnDrawGizmos");
		return string.Join("\n", Gizmos.drawn);
	}
}
