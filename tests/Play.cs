using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the program as a player does: the host's scenes and commands on a fresh engine.
/// </summary>
static class Play
{
	/// <summary>A launch: the engine afresh on the given prefs file (a new empty one when null), the menu scene loaded, no frame run.</summary>
	public static string Launch(string prefs = null)
	{
		prefs = prefs ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
		EngineHost.Reset();
		Scenes.Register();
		Do("scene 0");
		return prefs;
	}

	/// <summary>A launch on a new save, run past the splash to the main menu.</summary>
	public static string ToMenu(string prefs = null)
	{
		prefs = Launch(prefs);
		Frames(1010);
		return prefs;
	}

	public static void Do(params string[] lines)
	{
		foreach (string line in lines) Commands.Execute(line);
	}

	public static void Frames(int n)
	{
		Do("frames " + n);
	}

	/// <summary>The first control of that kind drawn last frame with that text (or style name), else null.</summary>
	public static GUIItem Item(string text, string kind = "Button")
	{
		return EngineHost.LastGUI.FirstOrDefault(i => i.Kind == kind && i.Text == text);
	}

	public static bool Shows(string text)
	{
		return EngineHost.LastGUI.Any(i => i.Text == text);
	}

	/// <summary>Clicks the middle of the button with that text, then runs a frame more for what it opened to draw.</summary>
	public static void Click(string text)
	{
		GUIItem b = Item(text);
		Assert.True(b != null, "no button " + text);
		Click(b.Rect.x + b.Rect.width / 2, b.Rect.y + b.Rect.height / 2);
	}

	public static void Click(float x, float y)
	{
		Do(FormattableString.Invariant($"click {x} {y}"));
		Frames(1);
	}

	public static T Get<T>(string objectName) where T : Component
	{
		return Commands.FindObject(objectName).GetComponent<T>();
	}

	/// <summary>What the action prints to the console.</summary>
	public static string Printed(Action action)
	{
		TextWriter old = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(old); }
		return output.ToString();
	}
}
