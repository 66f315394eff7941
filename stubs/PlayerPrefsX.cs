// Stand-in for the PlayerPrefsX plugin (arrays and bools kept in PlayerPrefs): each array is one comma-separated invariant-culture string under its key, bools as 1/0.
using System;
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static bool GetBool(string key, bool defaultValue)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			return defaultValue;
		}
		return PlayerPrefs.GetInt(key) == 1;
	}

	public static void SetBoolArray(string key, bool[] values)
	{
		PlayerPrefs.SetString(key, string.Join(",", Array.ConvertAll(values, v => v ? "1" : "0")));
	}

	public static bool[] GetBoolArray(string key)
	{
		return Array.ConvertAll(Split(key), s => s == "1");
	}

	public static bool[] GetBoolArray(string key, bool defaultValue, int size)
	{
		return Sized(GetBoolArray(key), defaultValue, size);
	}

	public static void SetIntArray(string key, int[] values)
	{
		PlayerPrefs.SetString(key, string.Join(",", Array.ConvertAll(values, v => v.ToString(CultureInfo.InvariantCulture))));
	}

	public static int[] GetIntArray(string key)
	{
		return Array.ConvertAll(Split(key), s => int.Parse(s, CultureInfo.InvariantCulture));
	}

	public static int[] GetIntArray(string key, int defaultValue, int size)
	{
		return Sized(GetIntArray(key), defaultValue, size);
	}

	public static void SetFloatArray(string key, float[] values)
	{
		PlayerPrefs.SetString(key, string.Join(",", Array.ConvertAll(values, v => v.ToString(CultureInfo.InvariantCulture))));
	}

	public static float[] GetFloatArray(string key, float defaultValue, int size)
	{
		float[] saved = Array.ConvertAll(Split(key), s => float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture));
		return Sized(saved, defaultValue, size);
	}

	// The saved entries of key; none when it was never saved (or saved empty).
	private static string[] Split(string key)
	{
		string text = PlayerPrefs.GetString(key);
		return text == string.Empty ? new string[0] : text.Split(',');
	}

	// size entries: the saved ones first (cut to size), then defaultValue.
	private static T[] Sized<T>(T[] saved, T defaultValue, int size)
	{
		T[] result = new T[size];
		for (int i = 0; i < size; i++)
		{
			result[i] = i < saved.Length ? saved[i] : defaultValue;
		}
		return result;
	}
}
