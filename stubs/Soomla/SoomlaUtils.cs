// Stand-in for the Soomla core plugin's logging helper: writes through Debug.Log.
using UnityEngine;

namespace Soomla
{
	public static class SoomlaUtils
	{
		public static void LogDebug(string tag, string message)
		{
			Debug.Log(tag + ": " + message);
		}

		public static void LogError(string tag, string message)
		{
			Debug.Log(tag + ": " + message);
		}
	}
}
