/*
 * Plays sounds delivered by the GControl Audio event and holds the static music and effect
 * settings. PlayAudio adds a new AudioSource to this object, takes its clip from
 * DownloadManager.sound under the name in the message, and uses arg3 to choose between looping
 * music, which replaces Main_Audio, and a one-shot effect that removes itself. Change updates the
 * static settings, applies music changes to Main_Audio at once and saves them to PlayerPrefs as
 * strings. AddSound queues a SOUND download by name.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public enum Control : byte
	{
		Music = 1,
		MusicToggle,
		Audio,
		AudioToggle
	}

	public const string MainSound = "Login";
	public const float decreaseTime = 0.5f;

	/// <summary>
	/// The one looping music source; each NORMAL or BATTLE play replaces it.
	/// </summary>
	public static AudioSource Main_Audio;

	/// <summary>
	/// Music and Audio are the volumes given to new sources; a false toggle forces the volume to 0
	/// instead.
	/// </summary>
	public static float Music;
	public static bool MusicToggle;
	public static float Audio;
	public static bool AudioToggle;

	private void Awake()
	{
		GControl.AddEvent(GControl.GEvent.Audio, new GControl.eventHandler(PlayAudio));
	}

	 void PlayAudio(Message n)
	{
		// A null name returns before any AudioSource is added.
		if (n.obj == null) return;
		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.clip = (AudioClip)DownloadManager.sound[(string)n.obj].mainAsset;
		// Any other state leaves the source unlooped at its default volume, but it still plays.
		switch ((StateData.instanceState)n.arg3)
		{
			case StateData.instanceState.NORMAL:
			case StateData.instanceState.BATTLE:
				source.loop = true;
				source.volume = Music;
				if (!MusicToggle) source.volume = 0f;
				// The old music source goes to DestroyManager with complete false, so it fades out
				// and its component is removed while its sound bundle stays loaded.
				if (Main_Audio != null) DestroyManager.AddDestroy(StateData.gameType.SOUND, false, Main_Audio);
				Main_Audio = source;
				break;
			case StateData.instanceState.SHOW:
				source.volume = Audio;
				if (!AudioToggle) source.volume = 0f;
				// For a 3 s clip the component is removed after 3.2 s.
				Destroy(source, source.clip.length + 0.2f);
				break;
		}
		source.Play();
	}

	/// <summary>
	/// v is read only for Music and Audio; b only for the two toggles.
	/// </summary>
	public static void Change(Control c, float v, bool b = true)
	{
		switch (c)
		{
			case Control.Audio:
				Audio = v;
				PlayerPrefs.SetString("Audio", Audio.ToString());
				break;
			case Control.AudioToggle:
				AudioToggle = b;
				if (AudioToggle)
				{
					PlayerPrefs.SetString("AudioToggle", "true");
				}
				else {
					PlayerPrefs.SetString("AudioToggle", "false");
				}	
				break;
			case Control.Music:
				Music = v;
				if (MusicToggle)
				{
					if(Main_Audio != null) Main_Audio.volume = v;
					if(Main_Audio != null) Main_Audio.volume = v;
					PlayerPrefs.SetString("Music", Music.ToString());
				}
				break;
			case Control.MusicToggle:
				MusicToggle = b;
				if (!MusicToggle)
				{	
					if(Main_Audio != null) Main_Audio.volume = 0f;
					if(Main_Audio != null) Main_Audio.volume = 0f;
					PlayerPrefs.SetString("MusicToggle", "false");
				}
				else
				{
					if(Main_Audio != null) Main_Audio.volume = Music;
					if(Main_Audio != null) Main_Audio.volume = Music;
					PlayerPrefs.SetString("MusicToggle", "true");
				}
				break;
		}

	}
	public static void AddSound(string n, StateData.instanceState state)
	{
		if (n == null) return;
		DownloadManager.AddDown(n, StateData.gameType.SOUND, state, null);
	}

}
