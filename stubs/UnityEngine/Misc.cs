// Stands in for the Unity engine: cameras, lights, audio, animation, colliders, textures, GUI, physics and the
// Android bridge of the sign-in SDK. They hold their values and draw or play nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public int cullingMask = -1;
		public float depth, fieldOfView = 60f;
		// The first enabled camera on an active object, tagged MainCamera if any is.
		public static Camera main
		{
			get
			{
				Camera[] cams = Engine.all.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<Camera>()).Where(c => c.enabled).ToArray();
				return cams.FirstOrDefault(c => c.tag == "MainCamera") ?? cams.FirstOrDefault();
			}
		}
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
		// A screen point is the world point under it: the ray comes straight down through it.
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(position + Vector3.up * 500f, -Vector3.up); }
	}

	public class Light : Behaviour { public float intensity = 1f; public int cullingMask = -1; }
	public class AudioListener : Behaviour { }
	public class AudioClip : Object { public float length { get; internal set; } }
	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public AudioClip clip;
		public bool loop;
		public void Play() { }
	}

	public class AnimationState { public int layer; }
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState(); } }
		public bool Play(string animation) { return true; }
	}
	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
	}

	public class Collider : Component { public bool enabled = true, isTrigger; }
	public class BoxCollider : Collider { }
	public class SphereCollider : Collider { public float radius = 0.5f; }
	public class CharacterController : Collider { }

	public enum FilterMode { Trilinear }
	public enum TextureWrapMode { Clamp }
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
	}
	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }
		public void Apply() { }
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}
	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}
	public static class Physics
	{
		// Rays go straight down (the ground check, the camera's rays): the hit is the highest enabled collider on a
		// layer of the mask whose footprint holds the ray: a sphere or character controller by its radius, a box by
		// its half size, scaled with its object; the point is on its top.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			foreach (GameObject g in Engine.all)
			{
				Collider c = g.GetComponent<Collider>();
				if (c == null || !c.enabled || !g.activeInHierarchy || (layerMask & 1 << g.layer) == 0) continue;
				Vector3 p = g.transform.position, s = g.transform.lossyScale;
				float dx = origin.x - p.x, dz = origin.z - p.z, top;
				if (c is BoxCollider) { if (Mathf.Abs(dx) > s.x / 2f || Mathf.Abs(dz) > s.z / 2f) continue; top = p.y + s.y / 2f; }
				else { float r = (c is SphereCollider sc ? sc.radius : 0.5f) * s.x; if (dx * dx + dz * dz > r * r) continue; top = p.y + r; }
				if (origin.y < top || origin.y - top > distance || (hitInfo.collider != null && top <= hitInfo.point.y)) continue;
				hitInfo.point = new Vector3(origin.x, top, origin.z);
				hitInfo.collider = c;
			}
			return hitInfo.collider != null;
		}
	}

	// The sign-in SDK on the Android side. DoCommand answers on the next frame with SendMessage("MessageFromSDK")
	// to the object that carries the SDKInterface script: Get_Channelid -> "channelid:<ChannelId>",
	// Login -> "accountId:<AccountId>". Other commands (Pay, Logout) answer nothing. Each command is printed.
	public class AndroidJavaObject
	{
		public static string ChannelId = "1", AccountId = "10001";
		public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(); }
		public void Call(string methodName, params object[] args)
		{
			if (methodName != "DoCommand") return;
			string cmd = args[0] as string, reply = cmd == "Get_Channelid" ? "channelid:" + ChannelId : cmd == "Login" ? "accountId:" + AccountId : null;
			Debug.Log("SDK <- " + cmd);
			if (reply == null) return;
			Engine.Later(() =>
			{
				GameObject g = Engine.all.FirstOrDefault(x => !x.destroyed && x.comps.Any(c => c.GetType().Name == "SDKInterface")) ?? GameObject.Find("SDKInterface");
				if (g != null) g.SendMessage("MessageFromSDK", reply, SendMessageOptions.DontRequireReceiver);
			});
		}
	}
	public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) { } }
}

// These namespaces are only named by using directives; a type keeps each one in the assembly.
namespace UnityEngine.SceneManagement { static class Namespace { } }
namespace UnityEngine.Events { static class Namespace { } }
