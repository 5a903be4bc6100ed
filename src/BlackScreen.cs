/*
 * Draws a full-screen overlay with the immediate-mode GUI: either a black layer whose opacity
 * moves between two values, or a battle transition that reveals the Fight texture tile by tile.
 * Start builds a white texture and starts one coroutine, chosen by fade. That coroutine changes
 * the shared alpha, and OnGUI redraws from alpha on every GUI pass.
 */
using System.Collections;
using UnityEngine;

/// <summary>
///<para>黑屏与过度界面控制脚本</para>
///<para>DrawTexture颜色缓冲区为GUI.color , teatrue需要为白色</para>
/// </summary>
public class BlackScreen : MonoBehaviour {
	public fadeType fade;
	
	//配置信息;
	private Texture2D Black;
	public Texture2D Fight;
	private float alpha;
	public float time;
	//Battle配置数据;
	private float heightNum = 12;
	private float widthNum = 20;
	private float width_Cube;
	private float height_Cube;
	
	public enum fadeType{
		fade_in,
		fade_out,
		battle_in
	}
	
	// Use this for initialization
	void Start(){
		Create();
		if (fade == fadeType.fade_in){
			StartCoroutine(Fade(0 , 1 ,time));
		}else if(fade == fadeType.fade_out){
			StartCoroutine(Fade(1 , 0 , time));
		}else if(fade == fadeType.battle_in){
			// StartCoroutine runs Battle up to its first yield right away, so the tile sizes are
			// set before the first OnGUI call.
			StartCoroutine(Battle(time));
		}
	}
	
	//创建贴图
	private void Create(){
		Black = new Texture2D(32 , 32);//创建一个32×32的贴图
		for(int x = 0 ; x < Black.width ; x ++ ){
			for(int y = 0 ; y < Black.height ; y ++){
				Black.SetPixel(x , y , Color.white);//黑屏
			}
		}
		Black.filterMode = FilterMode.Trilinear;
		Black.wrapMode = TextureWrapMode.Clamp;
		// Apply uploads the SetPixel writes; without it the drawn texture would not carry the
		// white pixels.
		Black.Apply();
	}

	void OnGUI(){
		#region UI不完整时候的过度特效
		if(fade == fadeType.fade_in || fade == fadeType.fade_out ){
			GUI.color =  new Color(0 , 0 , 0 , alpha); //color是控制DrawTexture函数中texture的颜色，若texture为白则会出现color的效果，并且会影响整个屏幕;
			GUI.DrawTexture(new Rect(0 , 0 , Screen.width , Screen.height) , Black);
		}else if(fade == fadeType.battle_in){
			for(int y = 0 ; y <= heightNum ; y ++ ){
				for(int x = 0 ; x <= widthNum ; x ++ ){
					// A tile is drawn once its diagonal rank is within alpha. The rank is 0 at the
					// bottom-left and 1 at the top-right. With 12 rows and 20 columns, tile x=5,
					// y=12 ranks 5/32≈0.16, so the reveal sweeps from bottom-left to top-right.
					if( (x + (heightNum - y)) / (heightNum + widthNum ) <= alpha ){
						// The v coordinate is flipped because GUI rows grow downward while texture
						// coordinates grow upward.
						GUI.DrawTextureWithTexCoords(new Rect(x * width_Cube , y * height_Cube , width_Cube , height_Cube) , Fight , new Rect(x / widthNum , 1 - (y + 1) / heightNum , 1/widthNum , 1/heightNum) );
					}
				}
			}
		}
		#endregion
	}
	
	/// <summary>
	/// 黑屏渐变;
	/// </summary>
	/// <param name="b">beginning 初值;</param>
	/// <param name="e">end 终值</param>
	/// <param name="time">持续时间</param>
	IEnumerator Fade(float b , float e , float time){
		alpha = b;
		float rate = 1.0f /time;
		float t = 0;
		// t reaches 1 after about time seconds. With time=2 at 60 frames per second it grows by
		// about 0.0083 per frame, so the fade takes roughly 120 frames.
		while( t < 1){
			t += Time.deltaTime * rate;
			alpha = Mathf.Lerp(b , e , t);
			yield return null;
		}
		yield return new WaitForSeconds(0.1f);
		// Only this component is removed, so OnGUI stops and the overlay vanishes after the 0.1
		// second hold.
		Destroy(this);
	}
	
	/// <summary>
	/// 战斗转场动画
	/// </summary>
	/// <param name="time"></param>
	/// <returns></returns>
	IEnumerator Battle(float time){
		height_Cube = Screen.height / heightNum;
		width_Cube = Screen.width / widthNum;
		float rate = 1.0f / time;
		alpha = 0;
		// alpha can end slightly above 1. The component is kept afterwards, so all tiles go on
		// drawing.
		while(alpha < 1){
			alpha += Time.deltaTime * rate;
			yield return null;
		}

	}
}
