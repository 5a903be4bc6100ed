// Stands in for the camera path animation plug-in's events: listeners by event name.
using System.Collections.Generic;

public delegate void CameraPathCallback();
public delegate void CameraPathCallback<T>(T arg);

public static class CameraPathEvent
{
	public const string ANIMATION_FINISHED = "AnimationFinished";
	public const string POINT_REACHED_WITH_NUMBER = "PointReachedWithNumber";
	static readonly Dictionary<string, CameraPathCallback> listeners = new Dictionary<string, CameraPathCallback>();

	public static void AddListener(string name, CameraPathCallback callback) { listeners.TryGetValue(name, out CameraPathCallback d); listeners[name] = d + callback; }
	public static void RemoveListener(string name, CameraPathCallback callback) { if (listeners.TryGetValue(name, out CameraPathCallback d)) listeners[name] = d - callback; }
}

public static class CameraPathEvent<T>
{
	static readonly Dictionary<string, CameraPathCallback<T>> listeners = new Dictionary<string, CameraPathCallback<T>>();

	public static void AddListener(string name, CameraPathCallback<T> callback) { listeners.TryGetValue(name, out CameraPathCallback<T> d); listeners[name] = d + callback; }
	public static void RemoveListener(string name, CameraPathCallback<T> callback) { if (listeners.TryGetValue(name, out CameraPathCallback<T> d)) listeners[name] = d - callback; }
}
