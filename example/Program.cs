// The start: registers the scenes, loads "menu" and plays the commands read from standard input,
// one a line: a button or key name with an optional number of frames to hold it, or "wait N".
using System;
using System.Linq;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Scenes.Register();
		Engine.Start("menu");
		Engine.Step(1 / 60f);
		Print("start");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			int frames = words.Length > 1 && int.TryParse(words[1], out var n) ? n : 1;
			if (words[0] != "wait") Hold(words[0], true);
			for (int i = 0; i < frames && !Engine.quit; i++) Engine.Step(1 / 60f);
			if (words[0] != "wait") Hold(words[0], false);
			Print(line);
		}
	}

	static void Hold(string name, bool down)
	{
		if (Enum.TryParse<KeyCode>(name, out var key) && key != KeyCode.None)
		{
			if (down) Input.keys.Add(key); else Input.keys.Remove(key);
		}
		else if (down) Input.buttons.Add(name);
		else Input.buttons.Remove(name);
	}

	static void Print(string command)
	{
		Console.WriteLine($"> {command}");
		Console.WriteLine($"scene: {Application.loadedLevelName}");
		foreach (var text in Engine.labels.Where(t => t.Length > 0).Distinct()) Console.WriteLine("  " + text.Replace("\n", " / "));
		if (GameObject.Find("Player"))
			Console.WriteLine($"player: {GameController.player.position} health {GameController.hpis}/{GameController.HpMax} money {GameController.money}");
		if (Engine.quit) Console.WriteLine("quit");
	}
}
