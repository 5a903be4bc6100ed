// Stands in for the camera path animation plug-in: its events (listeners by event name) and its animator, which
// plays a path from its start over duration seconds through its points, telling each point reached by number and
// the end (nothing moves: the cut scenes wait for these events).
using System.Collections.Generic;
using UnityEngine;

public delegate void CameraPathCallback();
public delegate void CameraPathCallback<T>(T arg);

public static class CameraPathEvent
{
	public const string ANIMATION_FINISHED = "AnimationFinished";
	public const string POINT_REACHED_WITH_NUMBER = "PointReachedWithNumber";
	static readonly Dictionary<string, CameraPathCallback> listeners = new Dictionary<string, CameraPathCallback>();

	public static void AddListener(string name, CameraPathCallback callback) { listeners.TryGetValue(name, out CameraPathCallback d); listeners[name] = d + callback; }
	public static void RemoveListener(string name, CameraPathCallback callback) { if (listeners.TryGetValue(name, out CameraPathCallback d)) listeners[name] = d - callback; }
	public static void Dispatch(string name) { if (listeners.TryGetValue(name, out CameraPathCallback d)) d?.Invoke(); }
}

public static class CameraPathEvent<T>
{
	static readonly Dictionary<string, CameraPathCallback<T>> listeners = new Dictionary<string, CameraPathCallback<T>>();

	public static void AddListener(string name, CameraPathCallback<T> callback) { listeners.TryGetValue(name, out CameraPathCallback<T> d); listeners[name] = d + callback; }
	public static void RemoveListener(string name, CameraPathCallback<T> callback) { if (listeners.TryGetValue(name, out CameraPathCallback<T> d)) listeners[name] = d - callback; }
	public static void Dispatch(string name, T arg) { if (listeners.TryGetValue(name, out CameraPathCallback<T> d)) d?.Invoke(arg); }
}

public class CameraPathAnimator : MonoBehaviour
{
	public float duration = 3f;
	public int points = 6;
	float t;
	int reached = -1;

	void Update()
	{
		if (reached == points) return;
		t += Time.deltaTime;
		int p = System.Math.Min(points - 1, (int)(t / duration * (points - 1)));
		while (reached < p) CameraPathEvent<int>.Dispatch(CameraPathEvent.POINT_REACHED_WITH_NUMBER, ++reached);
		if (t < duration) return;
		reached = points;
		CameraPathEvent.Dispatch(CameraPathEvent.ANIMATION_FINISHED);
	}
}
