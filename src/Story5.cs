/*
 * Plays a short scripted scene on a camera path. Start fades in from black, places the characters
 * and Door at fixed spots and registers OnAnimationFinished for the path's ANIMATION_FINISHED
 * event. When that event fires, Step1 chains speech bubbles, animator flags, turns and walks as
 * coroutines; each yield return StartCoroutine waits for its helper to finish. A left click, read
 * in Update, ends any untimed bubble. Step1 ends by fading to black and calling Close, which
 * queues the next scene's load, removes the listener and deactivates this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
public class Story5 : MonoBehaviour {
	public GameObject Effect4;
	public Transform ZS;
	public Transform FS;
	public Transform QS;
	public Transform SR;
	public Transform Player;
	public GameObject Door;
	private bool isTalk;
	public Transform TalkP;
	public UILabel TalkT;
	public GameObject RD,LD,RU,LU;
    public static bool Jump;
	void Awake(){
		Jump=true;
	}
	void Start () {
		StartCoroutine (Fade (0.5f,false));
		CameraPathEvent.AddListener(CameraPathEvent.ANIMATION_FINISHED, OnAnimationFinished);
		DoActive(Door.transform,true,Door.transform.position,Door.transform.eulerAngles);
		DoActive(FS,true,new Vector3(29.5f,20,21.7f),new Vector3(0,197.3f,0));
		DoActive(QS,true,new Vector3(28.6f,20,25.1f),new Vector3(0,121.2f,0));
		DoActive(SR,true,new Vector3(29.5f,20,20.8f),new Vector3(0,83.6f,0));
		// A t of 0 leaves SR's Hit flag set; Step1 later clears it through a 2.5-second DoAct.
		StartCoroutine(DoAct(SR,StateData.pAct.Hit,0));
		DoActive(Player,true,new Vector3(28.7f,20,23.8f),new Vector3(0,103.2f,0));
		DoActive(ZS,true,new Vector3(28.6f,20,22.6f),new Vector3(0,81.8f,0));
        InputControl.functionScene = 0;
	}
	//------------------第一步 
	private void OnAnimationFinished(){
        StartCoroutine(Step1());
	}
	//------------------ 第二步
	private IEnumerator Step1(){
		yield return new WaitForSeconds (1);
		yield return StartCoroutine(DoTalk(Vector3.zero,LBTool.GetLanguage(120056),Color.white,2,FS,1f,0,30));
		// This DoAct sets Hit and clears it 2.5 seconds later. It is not awaited, so Effect4
		// appears in the same frame.
		StartCoroutine(DoAct(SR,StateData.pAct.Hit,2.5f));
        Effect4.SetActive(true);
		yield return new WaitForSeconds(2);
		Destroy(Effect4);
		yield return new WaitForSeconds(1);
		yield return StartCoroutine(Rotate(SR,SR.eulerAngles,Vector3.zero,0.5f));
		yield return StartCoroutine(DoTalk(Vector3.zero,LBTool.GetLanguage(120057),Color.white,1,SR,1,0,30));

		yield return StartCoroutine(Rotate(FS,FS.eulerAngles,new Vector3(0,87.8f,0),0.3f));
		yield return StartCoroutine(DoTalk(Vector3.zero,LBTool.GetLanguage(120058),Color.white,1,FS,1f,0,30));

		yield return StartCoroutine(DoTalk(Vector3.zero,LBTool.GetLanguage(120059),Color.white,2,ZS,1f,0,30));
		// Run is set with t of 0, so it stays on. The four walks below start together, unawaited,
		// and each takes two seconds toward the same point.
		StartCoroutine(DoAct(FS,StateData.pAct.Run,0));
		StartCoroutine(DoAct(ZS,StateData.pAct.Run,0));
		StartCoroutine(DoAct(Player,StateData.pAct.Run,0));
		StartCoroutine(DoAct(QS,StateData.pAct.Run,0));
		StartCoroutine(Rotate(SR,SR.eulerAngles,new Vector3(0,83.6f,0),0.5f));
		StartCoroutine(Goto(FS,FS.position,new Vector3(31.4f,20,23.2f),2));
		StartCoroutine(Goto(ZS,ZS.position,new Vector3(31.4f,20,23.2f),2));
		StartCoroutine(Goto(Player,Player.position,new Vector3(31.4f,20,23.2f),2));
		StartCoroutine(Goto(QS.transform,QS.position,new Vector3(31.4f,20,23.2f),2));
        yield return new WaitForSeconds(0.5f);
        // Close runs one second into the two-second walks. Deactivating this object there stops
        // its coroutines, so the walks end under the black fade.
        StartCoroutine(Fade(0.5f, true));
        yield return new WaitForSeconds(0.5f);
        Close();
	}
    void Close()
    {
        Jump = true;
        InputControl.functionScene = 0;
		NetData.player.sceneID=5001;
        GControl.AddMessage(GControl.GEvent.GameState, 0.0f, GControl.gameState.Load);
        GControl.AddMessage(GControl.GEvent.PlayerState, NetData.player.roleID, StateData.pState.GATE);
        // The listener added in Start is removed here, so later ANIMATION_FINISHED events no
        // longer reach this object.
        CameraPathEvent.RemoveListener(CameraPathEvent.ANIMATION_FINISHED, OnAnimationFinished);
        this.gameObject.SetActive(false);
    }
	//站位 播放影片用
	void InstanceEffect(Transform tf,Transform p){
		if (tf.childCount != 0) {
			foreach(Transform a in tf){
				Transform b = Instantiate(p) as Transform;
				b.parent = a;
				b.localPosition = Vector3.zero;
			}
		} else {
			Transform c = Instantiate(p) as Transform;
			c.parent = tf;
			c.localPosition = Vector3.zero;
		}
		tf.gameObject.SetActive(false);
	}
	//渐变
	private IEnumerator Fade(float time,bool io){
		if (io) {
			CameraEffect.alpha=0;
		} else {
			CameraEffect.alpha=1;
		}
		float rate=1.0f/time;
		float t=0.0f;
		while(t<1.0f){
			t+=Time.deltaTime*rate;
			if (io) {
				CameraEffect.alpha=t;
			}else{
				CameraEffect.alpha=1-t;
			}
			yield return null;
		}
		if (io) {
			CameraEffect.alpha=1;
		} else {
			CameraEffect.alpha=0;
		}
	}
	//动作
	private IEnumerator DoAct(Transform tf,StateData.pAct act,float t=0){
		tf.GetChild(0).GetComponent<Animator> ().SetBool (act.ToString (), true);
		if (t != 0) {
			yield return new WaitForSeconds(t);
			tf.GetChild(0).GetComponent<Animator> ().SetBool (act.ToString (), false);
		}
	}
	//开关
	private void DoActive(Transform tf,bool s){
		if (s) {
			tf.gameObject.SetActive(true);
		}else{
			tf.gameObject.SetActive(false);
		}
	}
	//开关 站位
	private void DoActive(Transform tf,bool s,Vector3 pos,Vector3 rot){
		if (s) {
			tf.gameObject.SetActive(true);
		}else{
			tf.gameObject.SetActive(false);
		}
		tf.position=pos;
		tf.eulerAngles=rot;
	}
	//移动
	private IEnumerator Goto(Transform tf,Vector3 s,Vector3 e,float time){
		tf.LookAt(e);
		float rate=1.0f/time;
		float t=0.0f;
		while(t<1.0f){
			t+=Time.deltaTime*rate;
			tf.position=Vector3.Lerp(s,e,t);
			yield return null;
		}
		tf.position=e;
	}
	//旋转
	private IEnumerator Rotate(Transform a,Vector3 start,Vector3 end,float time){
		float rate=1.0f/time;
		float t=0.0f;
		while(t<1.0f){
			t+=Time.deltaTime*rate;
			a.localEulerAngles=Vector3.Lerp(start,end,t);
			yield return null;
		}
	}
	//对话
	private IEnumerator DoTalk(Vector3 s,string content,Color color,byte dir=0,Transform tf=null,float height=0,float ac=0,int size=30){
		isTalk=true;
		Vector3 pos=Vector3.zero;
		// For any dir outside 1 to 4, pos stays zero and the four tail objects keep their earlier
		// state.
		if (dir==1) {
			RD.SetActive(false);
			LD.SetActive(true);
			RU.SetActive(false);
			LU.SetActive(false);
			pos=new Vector3(102,87,0);
		}else if (dir==2) {
			RD.SetActive(true);
			LD.SetActive(false);
			RU.SetActive(false);
			LU.SetActive(false);
			pos=new Vector3(-128,87,0);
		}
		else if (dir==3) {
			RD.SetActive(false);
			LD.SetActive(false);
			RU.SetActive(true);
			LU.SetActive(false);
			height*=0.5f;
			pos=new Vector3(-128,-93,0);
		}else if (dir==4) {
			RD.SetActive(false);
			LD.SetActive(false);
			RU.SetActive(false);
			LU.SetActive(true);
			height*=0.5f;
			pos=new Vector3(102,-93,0);
		}
		TalkP.gameObject.SetActive(true);
		if (tf != null) {
			s=Camera.main.WorldToScreenPoint(tf.position+Vector3.up*height);
			s=new Vector3((s.x-Screen.width/2)/(Screen.width/1280.0f),(s.y-Screen.height/2)/(Screen.height/720.0f),0);
		} 
		TalkP.localPosition=s+pos;
		TalkT.text=content;
		TalkT.transform.localScale=new Vector3(size,size,1);
		TalkT.color=color;
		if (ac == 0) {
			while(isTalk){
				yield return null;
			}
		} else {
			yield return new WaitForSeconds(2);
		} 
		TalkP.gameObject.SetActive(false);
	}
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Mouse0)) {
			isTalk=false;
		}
	}
}
