/*
 * Draws a full-screen black overlay whose opacity is the shared static alpha, and adds top and
 * bottom bars when BackSide is set.
 */
using UnityEngine;

public class CameraEffect : MonoBehaviour {

	public static UnityEngine.Texture2D Black;
	public bool BackSide;

	void Awake(){
		// Black is static, so only the first instance builds the texture.
		if (Black == null) {
			Black = new Texture2D(32 , 32);
			for (int i = 0; i < Black.width; i++) {
				for (int j = 0; j < Black.height; j++) {
					Black.SetPixel(i , j , Color.black);
				}
			}
			Black.Apply();
		}
	}

	public static float alpha;

	void OnGUI(){
		if (BackSide) {
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height * 0.1f), Black);
			GUI.DrawTexture (new Rect (0 , Screen.height * 0.9f, Screen.width, Screen.height * 0.1f), Black);
		}
		// Alpha runs from 0 (clear) to 1 (fully black).
		GUI.color = new Color (0, 0, 0, alpha);
		GUI.DrawTexture (new Rect(0 , 0 , Screen.width , Screen.height) , Black);
	}

}
