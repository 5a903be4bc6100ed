// Stands in for the Unity engine: WWW (real HTTP GET/POST and file reads), WWWForm and AssetBundle placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	// A coroutine that yields a WWW resumes once isDone is set; error is null on success.
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		volatile bool done;
		byte[] data = new byte[0];
		AssetBundle bundle;
		public string url { get; private set; }
		public string error { get; private set; }
		internal bool isDone { get { return done; } }
		public float progress { get { return done ? 1f : 0f; } }
		public byte[] bytes { get { return data; } }
		public string text { get { return Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
		public AssetBundle assetBundle { get { return bundle ?? (bundle = error == null ? new AssetBundle(url, data) : null); } }

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			if (!url.StartsWith("http://") && !url.StartsWith("https://"))
			{
				string path = url.StartsWith("file://") ? url.Substring(7) : url;
				try { data = File.ReadAllBytes(path); }
				catch (Exception e) { error = e.Message; }
				done = true;
				return;
			}
			Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage r = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
					data = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				catch (Exception e) { error = e.Message; }
				done = true;
			});
		}
		public void Dispose() { }
	}

	// A placeholder bundle: any bytes. Its main asset is a blank object named after the file; the kind comes from
	// the file's first word if that names one (GameObject, Texture2D, AudioClip), else from the folder in its path
	// (icon: Texture2D, audio: AudioClip, scene: none, other: a GameObject template with an Animator). A model's
	// placeholder that holds text instead is that model as a prefab (PrefabLoader's format): the children that the
	// scripts look up on it.
	public class AssetBundle : Object
	{
		string kind, text;
		Object main;
		internal AssetBundle(string path, byte[] data)
		{
			name = Path.GetFileNameWithoutExtension(path);
			string head = Encoding.UTF8.GetString(data, 0, Math.Min(data.Length, 32)).Trim();
			string p = path.Replace('\\', '/');
			kind = head.StartsWith("Texture2D") || p.Contains("/icon/") ? "Texture2D" : head.StartsWith("AudioClip") || p.Contains("/audio/") ? "AudioClip"
				: head.StartsWith("GameObject") || !p.Contains("/scene/") ? "GameObject" : "";
			if (kind == "GameObject" && head.Length > 0 && !head.StartsWith("GameObject")) text = Encoding.UTF8.GetString(data);
		}
		public Object mainAsset
		{
			get
			{
				if (main == null && !destroyed)
					main = kind == "Texture2D" ? new Texture2D(64, 64) : kind == "AudioClip" ? new AudioClip { length = 1f } : kind == "GameObject" ? (text != null ? PrefabLoader.Read(text.Split('\n')) : Model(name)) : (Object)null;
				if (main != null) main.name = name;
				return main;
			}
		}
		// A model in a bundle carries its Animator, which the game's scripts drive, and the weapon bone (Bip001 Prop1)
		// with the model's own weapon, where the game's scripts put a worn one.
		static GameObject Model(string name)
		{
			GameObject g = new GameObject(name, true);
			g.AddComponent<Animator>();
			GameObject bone = new GameObject("Bip001 Prop1", true), weapon = new GameObject("Weapon", true);
			bone.transform.parent = g.transform;
			weapon.transform.parent = bone.transform;
			return g;
		}
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects && main != null) main.destroyed = true;
			destroyed = true;
		}
	}
}
