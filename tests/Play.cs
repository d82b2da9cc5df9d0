using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the host's scenes from a clean start and drives them as a player would.</summary>
public static class Play
{
	static Play()
	{
		Scenes.Register();
	}

	public static void Begin(string scene, Action setup = null, Action loaded = null)
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Time.time = 0;
		Input.touches = new Touch[0];
		Input.acceleration = new Vector3();
		FB.IsLoggedIn = false;
		Engine.QuitRequested = false;
		foreach (var plugin in new[] { typeof(GoogleGPGS), typeof(AdmobAd) })
			plugin.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		if (setup != null)
			setup();
		Engine.Load(scene);
		Engine.Said.Clear();
		if (loaded != null)
			loaded();
		Engine.Frame();
	}

	/// <summary>Level 1 as a player who has seen the instructions finds it, with the rivals left out.</summary>
	public static void Race(Action setup = null)
	{
		Begin("Level 1", () =>
		{
			PlayerPrefs.SetInt("InstructionDisplayed", 1);
			if (setup != null)
				setup();
		}, () =>
		{
			foreach (var rival in Engine.Objects.Where(o => o.name == "Auto AI"))
				rival.SetActive(false);
		});
	}

	public static CarControleScript Player
	{
		get { return Get<CarControleScript>("Auto"); }
	}

	public static AICarScript Rival(int number)
	{
		return Engine.Objects.Select(o => (AICarScript)o.GetComponent(typeof(AICarScript))).First(a => a && a.carNumber == number);
	}

	/// <summary>Holds Escape for one frame, then runs the frame in which what it opened starts.</summary>
	public static void Escape()
	{
		Input.keys.Add(KeyCode.Escape);
		Engine.Frame();
		Input.keys.Clear();
		Engine.Frame();
	}

	public static T Get<T>(string name) where T : Component
	{
		return (T)Engine.Find(name).GetComponent(typeof(T));
	}

	public static Drawn[] Buttons(string style)
	{
		return GUI.drawn.Where(d => d.kind == "button" && d.style == style).ToArray();
	}

	public static void Click(Drawn button)
	{
		Engine.Click = new Vector2(button.rect.x + button.rect.width / 2, button.rect.y + button.rect.height / 2);
		Engine.Frame();
	}

	public static void Click(string style)
	{
		Click(Buttons(style).Single());
	}

	public static string[] Labels(string style)
	{
		return GUI.drawn.Where(d => d.kind == "label" && d.style == style).Select(d => d.text).ToArray();
	}

	public static bool Said(string line)
	{
		return Engine.Said.Contains(line);
	}

	public static void Touch(float x)
	{
		Input.touches = new[] { new Touch { position = new Vector2(x, 300) } };
	}

	/// <summary>Puts the player on a checkpoint, on the road, for one frame.</summary>
	public static void ToCheckpoint(int number)
	{
		var cp = Engine.Find("Checkpoint " + number).transform.position;
		Engine.Find("Auto").transform.position = new Vector3(cp.x, 0.5f, cp.z);
		Engine.Frame();
	}
}
