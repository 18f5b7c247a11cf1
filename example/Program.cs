// The game's start: plays the engine's part. It registers the scenes, loads the menu (scene 1) and plays
// frames while it reads the player's input from standard input, one command a line:
//   wait SECONDS | press BUTTON | hold BUTTON | release BUTTON | axis NAME VALUE | keydown KEY (as Input
//   reads it) | sendkey KEY (as the GUI gets it) | click CAPTION | type TEXT | slide INDEX VALUE
// After each command it prints what is on the screen and what was heard. End of input or Quit ends it.
// MESSAGE_SERVER is the message server's address, PREFS_FILE the file PlayerPrefs are kept in.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Host.Reset(Environment.GetEnvironmentVariable("PREFS_FILE") ?? "game.prefs");
		Scenes.messageServer = Environment.GetEnvironmentVariable("MESSAGE_SERVER") ?? Scenes.messageServer;
		Scenes.Register();
		Host.LoadScene(1);
		Host.Frame();
		string line;
		while (!Host.Quit && (line = System.Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2);
			string rest = words.Length > 1 ? words[1] : "";
			switch (words[0])
			{
				case "wait": Host.Seconds(float.Parse(rest, CultureInfo.InvariantCulture)); break;
				case "press": Host.Press(rest); break;
				case "hold": Host.Hold(rest); break;
				case "release": Host.Release(rest); break;
				case "axis": Host.SetAxis(rest.Substring(0, rest.LastIndexOf(' ')), float.Parse(rest.Substring(rest.LastIndexOf(' ') + 1), CultureInfo.InvariantCulture)); break;
				case "keydown": Host.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
				case "sendkey": Host.SendKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
				case "click": Host.Click(rest); break;
				case "type": Host.Type(rest); break;
				case "slide": Host.Slide(int.Parse(rest.Split(' ')[0]), float.Parse(rest.Split(' ')[1], CultureInfo.InvariantCulture)); break;
				default: System.Console.WriteLine("unknown command: " + line); continue;
			}
			if (words[0] != "wait") Host.Frame();
			System.Console.WriteLine("> " + line);
			System.Console.Write(Host.ScreenText());
			foreach (Heard sound in Host.Heard) System.Console.WriteLine("heard " + sound);
			Host.Heard.Clear();
		}
		if (!Host.Quit) Application.Quit();
	}
}
