using System;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The start: the engine's part for the game's scripts. It registers the scenes, loads scene 0
	/// (the menu) and reads commands from standard input, one a line, until quit, the end of the input
	/// or Application.Quit; leaving ends the application as Unity does (OnApplicationQuit, prefs saved).
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			Scenes.Register();
			Commands.Execute("scene 0");
			string line;
			while ((line = Console.In.ReadLine()) != null)
				if (!Commands.Execute(line)) return;
			Application.Quit();
		}
	}
}
