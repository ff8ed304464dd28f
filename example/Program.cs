// The start: Unity does not run here, so this does the engine's part. It opens a level, runs frames of
// 1/30 s, and turns the commands typed on standard input into the player's input.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public const float FrameLength = 1f / 30;

	// The HUD's buttons, and the message each sends to the level's controller.
	static readonly Dictionary<string, string> Buttons = new Dictionary<string, string>
	{
		{ "pause", "GamePaused" }, { "resume", "GameResume" }, { "reload", "GameReload" }, { "menu", "GoToMainMenu" }, { "next", "ContinueGamewithNewMission" },
	};

	public static int Main(string[] args)
	{
		string name = args.Length > 0 ? args[0] : "Level1";
		if (!Level.Exists(name))
		{
			Console.Error.WriteLine("No level " + name + ": Level1 to Level5 and Level10.");
			return 2;
		}
		Start(name);
		Console.WriteLine(Level.Current.Status());
		string line;
		while (Level.Current != null && (line = Console.ReadLine()) != null)
		{
			if (!Do(line))
				Console.WriteLine("Not a command: '" + line + "' (look X Y Z, fire, wait S, pause, resume, reload, menu, next)");
			else if (Level.Current != null)
				Console.WriteLine(Level.Current.Status());
		}
		return 0;
	}

	// Opens the level and runs its first frame. The level opened counts as unlocked, as the game's level select opens only those.
	public static void Start(string name)
	{
		int number = int.Parse(name.Substring("Level".Length));
		if (PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED) < number)
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED, number);
		Engine.SceneLoader = Level.Load;
		Engine.LoadLevel(name);
		Engine.Frame(FrameLength);
	}

	// Carries out one command; false when it is unknown or malformed.
	public static bool Do(string line)
	{
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		float[] numbers = new float[Math.Max(0, words.Length - 1)];
		for (int i = 0; i < numbers.Length; i++)
			if (!float.TryParse(words[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i])) return false;
		if (words.Length == 4 && words[0] == "look")
			Camera.main.transform.LookAt(new Vector3(numbers[0], numbers[1], numbers[2]));
		else if (words.Length == 2 && words[0] == "wait" && numbers[0] >= 0)
		{
			for (int frame = (int)Math.Round(numbers[0] / FrameLength); frame > 0 && Level.Current != null; frame--)
				Engine.Frame(FrameLength);
			return true;
		}
		else if (words.Length == 1 && words[0] == "fire")
			Level.Current.Rifle.Fire();
		else if (words.Length == 1 && Buttons.ContainsKey(words[0]))
			Level.Current.Controller.SendMessage(Buttons[words[0]]);
		else
			return false;
		Level before = Level.Current;
		Engine.Frame(FrameLength);
		// a level loaded at the end of that frame starts in the next, as at the start
		if (Level.Current != before && Level.Current != null) Engine.Frame(FrameLength);
		return true;
	}
}
