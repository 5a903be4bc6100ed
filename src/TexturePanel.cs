/*
 * Shows a loading texture over a backdrop and fades it. At login it queues a texture download and
 * fades in when the Refresh_Texture event fires; in game it shows the loaded texture at full
 * opacity, waits for the download queue to empty, fades out and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class TexturePanel : MonoBehaviour {

	public static TexturePanel Instance;

	public UITexture texture;
	public UISprite back;
	private float waitTime;
	void Start()
	{
		Instance = this;
		// Starts transparent so Refresh can fade it in from 0.
		texture.color = new Color (1, 1, 1, 0);
		UIManager.AddEvent (UIManager.UIEvent.Refresh_Texture, Refresh);

		switch (GControl.nowState) {
		case GControl.gameState.Login:
			DownloadManager.AddDown("loading4", StateData.gameType.Texture ,StateData.instanceState.Each ,null);
			break;
		case GControl.gameState.Game:
			StartCoroutine(WaitPic());
			break;
		}
	}

	void Refresh(Message m = null)
	{
		Texture2D texture2d = (Texture2D)DownloadManager.texture.mainAsset;
		texture.mainTexture = texture2d;

		StartCoroutine (Fade (0, 1, 0.5f));
	}


	public IEnumerator WaitPic()
	{
		waitTime = Time.timeSinceLevelLoad;
		texture.color = new Color (1, 1, 1, 1);
		Texture2D texture2d = (Texture2D)DownloadManager.texture.mainAsset;
		texture.mainTexture = texture2d;
		while (DownloadManager.downList.Count != 0) {
			// After more than 5 seconds, the queue is cleared so the loop ends.
			if(waitTime < Time.timeSinceLevelLoad-5f)
			{
				DownloadManager.downList.Clear();
			}
			yield return null;
		}

		yield return StartCoroutine (Fade (1, 0, 0.5f));
		Close ();
	}

	private IEnumerator Fade(float s, float e, float time)
	{
		// With time 0.5, rate is 2, so t reaches 1 after about half a second.
		float rate = 1f / time;
		float t = 0f;
		
		while (t < 1f)
		{
			t += Time.deltaTime * rate;
			// Lerp clamps t, so an overshoot past 1 still ends at e.
			texture.color = new Color(1, 1, 1, Mathf.Lerp(s, e, t));
			back.color = new Color (1, 1, 1, Mathf.Lerp(s, e, t));

			yield return null;
		}
	}

	public void SetActive(bool b)
	{
		this.gameObject.SetActive (b);
	}

	public void Close()
	{
		// Unregisters Refresh before the object is destroyed.
		UIManager.RemoveEvent (UIManager.UIEvent.Refresh_Texture, Refresh);
		Destroy (this.gameObject);
	}
}
