using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the engine's part: loads the scene named on the command line, then runs the commands
/// read from standard input, one a line, as game time and the player's touches.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		string scene = args.Length > 0 ? args[0] : "0";
		Open(scene == "learn" ? Scenes.LearnToPlay : int.Parse(scene));
		string line;
		while ((line = Console.ReadLine()) != null)
			Run(line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
	}

	// A level is chosen from the main menu, which sets the level played first.
	public static void Open(int level)
	{
		if (level >= 1 && level <= 16)
		{
			Engine.Load(0);
			GameControl.control.data.lastLevelPlayed = level;
		}
		Engine.Load(level);
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static void Run(string[] words)
	{
		if (words.Length == 0) return;
		GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
		switch (words[0])
		{
		case "wait":
			Engine.Run(Number(words[1]));
			Status();
			break;
		case "press":
		case "release":
		case "click":
			if (target == null || target.GetComponent<UIButton>() == null)
				Console.WriteLine("No button " + words[1] + " is shown.");
			else
				target.SendMessage(words[0] == "click" ? "OnClick" : "OnPress", words[0] == "press", SendMessageOptions.DontRequireReceiver);
			break;
		case "move":
			if (target == null)
				Console.WriteLine("No object " + words[1] + " is in the scene.");
			else
				target.transform.position = new Vector3(Number(words[2]), Number(words[3]), target.transform.position.z);
			break;
		default:
			Console.WriteLine("Unknown command: " + words[0]);
			break;
		}
	}

	static string At(Component c)
	{
		return string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.00}, {2:0.00})", c.name, c.transform.position.x, c.transform.position.y);
	}

	// Game time, where the bodies and the camera are, health and score, and what is shown.
	static void Status()
	{
		string places = string.Join(", ", UnityEngine.Object.FindObjectsOfType<Rigidbody2D>().Select(At).Concat(UnityEngine.Object.FindObjectsOfType<PlayerFollow>().Select(At)));
		string shown = string.Join(" ", Scenes.Widgets.Where(o => o.activeInHierarchy).Select(o => o.name));
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0:0.00}s] {1} | health {2} score {3} | shown: {4}",
			Engine.GameTime, places, GameControl.control.currentHealth, GameControl.control.currentscore, shown));
		if (Application.loadedLevel != 0) return;
		// What the main menu shows of the saved progress and statistics.
		GameControl.GameData data = GameControl.control.data;
		GameControl.GameStats stats = GameControl.control.stats;
		Console.WriteLine("Unlocked up to level " + data.highestLevelUnlocked + "; best scores" + Levels(data.levelhighestscores) + "; stars" + Levels(data.levelstars)
			+ "; wins " + stats.TotalWins + ", losses " + stats.TotalLoses + ", games played " + stats.GamesPlayed + ", large golems killed " + stats.LargeGolemsKilled);
	}

	static string Levels(List<GameControl.KVPair> pairs)
	{
		return string.Concat(pairs.Select(p => " " + p.Key + ":" + p.Value));
	}
}
