/*
 * Sends the text to Debug.Log, with no platform check.
 */
using UnityEngine;

public static class LocaleUtil
{
	public static void printNativeIOS(string text)
	{
		Debug.Log(text);
	}
}
