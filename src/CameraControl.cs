/*
 * Makes the main camera a child of this rig at a fixed offset and 45° tilt, adds bloom when
 * enabled, and moves the rig onto player in each LateUpdate so the view follows.
 */
using UnityEngine;

public class CameraControl: MonoBehaviour{
	public Transform player;//追踪的对象
	public float smooth = 6f;
	
	private void Awake(){
		Camera.main.transform.parent = transform;
        Camera.main.depth = 10f;
		Camera.main.transform.localPosition = new Vector3(0 , 6, -5.5f);
		Camera.main.transform.localEulerAngles = new Vector3(45 ,0 ,0);
		Camera.main.fieldOfView = 45;
		if(GameData.Bloom){
			Camera.main.gameObject.AddComponent<MobileBloom>();
		}
		transform.position = NetData.player.lastPosition;
	}

	void LateUpdate () {
		//在人物移动之后执行相机移动;
		transform.position = player.position;//position会引起代码的微量移动从而导致动画的播放,视野的偏差会引起可见范围的大小不同使人感觉动画播放;
	}
}
