using UnityEngine;

public static class Global
{
	public static string deviceId
	{
		get { return SystemInfo.deviceUniqueIdentifier; }
	}

	/// <summary>
	/// The game server's address, ending in "/".
	/// </summary>
	public static string serverUrl = "http://localhost/";
}
