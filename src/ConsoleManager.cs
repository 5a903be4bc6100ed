using UnityEngine;

/// <summary>
/// The network's diagnostic lines (receive failures, server error codes). No screen shows them, so
/// they go to the log.
/// </summary>
public static class ConsoleManager
{
	public static void AddMessage(string message)
	{
		Debug.Log(message);
	}
}
