/*
 * Plays a scripted opening scene: it places the characters, fades in, walks the party in, runs a
 * dialogue, then brings in the boss and hands over to the Next object. Start chains the first
 * coroutines in order. From Talk1 on, each step starts the next one itself, updating Step and
 * switching which of P1 to P5 is active. Camera path events can start the walk-in and the first
 * dialogue early, so the moveStarted and talkStarted flags let each run only once. DoTalk waits
 * until a mouse click clears isTalk in Update, and Fade drives the overlay opacity through
 * CameraEffect.alpha.
 */
using UnityEngine;
using System.Collections;

public class Story1 : MonoBehaviour {

	/// <summary>
	/// Holds this transform while the scene runs; Close sets it back to null.
	/// </summary>
	public static Transform S1;

	void Awake () {
		S1 = transform;
	}

	public GameObject P1;
	public GameObject P2;
	public GameObject P3;
	public GameObject P4;
	public GameObject P5;

	public int Step = 1;

	public GameObject Boss;

	public Transform ZS;
	public Transform FS;
	public Transform QS;
	public Transform SR;
	public Transform Player;
	
	public Transform Door;

	public Transform TalkP;
	public UILabel TalkT;

	public GameObject Effect1;
	public GameObject Effect2;
	public GameObject Effect3;
	public GameObject Next;

	IEnumerator Start () {
		// These listeners are removed again in Close.
		CameraPathEvent.AddListener(CameraPathEvent.ANIMATION_FINISHED, OnAnimationFinished);
		CameraPathEvent<int>.AddListener(CameraPathEvent.POINT_REACHED_WITH_NUMBER, OnPointReachedByNumber);
		// Hides the door without moving it, because its own position and rotation are passed back
		// in.
		DoActive (Door, false, Door.position, Door.eulerAngles);
		// The boss is hidden here and shown again in Step2 at this same spot.
		DoActive (Boss.transform, false, new Vector3 (30.0f , 20.0f, 25.0f), new Vector3 (0.0f , 255.0f, 0.0f));
		// These starting poses match the start points Move1 gives Goto, so the walk begins without
		// a jump.
		DoActive (Player, true, new Vector3 (15.0f , 20.0f, 20.0f), new Vector3 (0.0f , 60.0f, 0.0f));
		DoActive (FS, true, new Vector3 (13.2f , 20.0f, 27.5f), new Vector3 (0.0f , 110.0f, 0.0f));
		DoActive (QS, true, new Vector3 (32.7f , 20.0f, 32.6f), new Vector3 (0.0f , 230.0f, 0.0f));
		DoActive (SR, true, new Vector3 (33.8f , 20.0f, 24.5f), new Vector3 (0.0f , 265.0f, 0.0f));
		DoActive (ZS, true, new Vector3 (35.0f , 20.0f, 18.6f), new Vector3 (0.0f , 300.0f, 0.0f));

		yield return StartCoroutine (Step1 ());

		yield return new WaitForSeconds (4.0f);
		// Move1 can also be started by camera path point 5; only the first call runs the walk-in.
		Move1();

		// Fades to black, moves the camera while the screen is covered, then fades back in.
		yield return StartCoroutine (Fade (0.5f , true));
		Camera.main.transform.position = new Vector3 (19.2f , 24.2f ,21.0f);
		Camera.main.transform.localEulerAngles = new Vector3 (36.0f , 60.0f , 0.0f);
		yield return StartCoroutine (Fade(0.5f , false));

		yield return new WaitForSeconds (6.0f);

		// Talk1 can also be started by OnAnimationFinished; only the first call runs the dialogue chain.
		StartCoroutine (Talk1 ());
	}

	void Update () {
		// Any left click ends the dialogue line that DoTalk is waiting on.
		if (Input.GetKeyDown (KeyCode.Mouse0)) {
			isTalk = false;
		}
	}

	private void OnPointReachedByNumber (int p) {
		// Of the numbered camera path points, only point 5 is used.
		if (p == 5) {
			Move1(); 
		}
	}

	private void OnAnimationFinished () {
		// Only a path that finishes while the scene is still at Step 1 starts the dialogue.
		if (Step == 1) {
			StartCoroutine (Talk1 ());
		}
	}

	private bool moveStarted;
	private bool talkStarted;

	void Move1(){
		if (moveStarted) {
			return;
		}
		moveStarted = true;
		// Each character gets its own duration, so arrivals are staggered: Player 5.5 s, SR 5.7,
		// ZS 5.9, FS 6.1, QS 6.3. The Run animation lasts as long as the walk.
		float time = 5.5f;
		StartCoroutine(Goto(Player , new Vector3(15.0f , 20.0f , 20.0f) , new Vector3(21.4f , 20.0f, 22.8f) , time));
		StartCoroutine(DoAct(Player , StateData.pAct.Run, time));
		StartCoroutine(Goto(FS , new Vector3(13.2f , 20.0f , 27.5f) , new Vector3(21.4f , 20.0f, 24.4f) , time + 0.6f));
		StartCoroutine(DoAct(FS , StateData.pAct.Run, time + 0.6f));
		StartCoroutine(Goto(QS , new Vector3(32.7f , 20.0f , 32.6f) , new Vector3(23.5f , 20.0f, 25.3f) , time + 0.8f));
		StartCoroutine(DoAct(QS , StateData.pAct.Run, time + 0.8f));
		StartCoroutine(Goto(SR , new Vector3(33.8f , 20.0f , 24.5f) , new Vector3(24.4f , 20.0f, 23.7f) , time + 0.2f));
		StartCoroutine(DoAct(SR , StateData.pAct.Run, time + 0.2f));
		StartCoroutine(Goto(ZS , new Vector3(35.0f , 20.0f , 18.6f) , new Vector3(23.7f , 20.0f, 22.1f) , time + 0.4f));
		StartCoroutine(DoAct(ZS , StateData.pAct.Run, time + 0.4f));
	}

	IEnumerator Talk1(){
		if (talkStarted) {
			yield break;
		}
		talkStarted = true;
		// Each line is placed over its speaker, 1.2 units above it. With ac 0, DoTalk waits for a
		// click, so the lines advance one click at a time.
		yield return StartCoroutine(DoTalk(Vector3.zero , 120031 , Color.white , 2 , SR , 1.2f, 0.0f , 30));
		yield return StartCoroutine(DoTalk(Vector3.zero , 120032 , Color.white , 1 , ZS , 1.2f , 0.0f, 30));
		yield return StartCoroutine(DoTalk(Vector3.zero , 120033 , Color.white , 2 , FS , 1.2f , 0.0f, 30));
		yield return StartCoroutine(DoTalk(Vector3.zero , 120034 , Color.white , 1 , ZS , 1.2f , 0.0f, 30));
		yield return StartCoroutine(DoTalk(Vector3.zero , 120035 , Color.white , 1 , ZS , 1.2f , 0.0f, 30));
		yield return StartCoroutine(DoTalk(Vector3.zero , 120036 , Color.white , 1 , Player , 1.2f, 0.0f , 30));
		// Effect1 is removed after 3 s, but Step2 starts after 2 s, so the two overlap.
		Effect1.SetActive (true);
		Destroy (Effect1, 3.0f);
		yield return new WaitForSeconds (2.0f);
		StartCoroutine (Step2 ());
	}

	IEnumerator Step1(){
		yield return StartCoroutine(Fade(1.0f , false));
		Step = 1;
		P1.SetActive (true);
		P2.SetActive (false);
		P3.SetActive (false);
		P4.SetActive (false);
		P5.SetActive (false);
		Boss.SetActive (false);
	}
	
	IEnumerator Step2(){
		// Step leaves 1 at once, so a later path finish no longer starts Talk1.
		Step = 2;
		yield return new WaitForSeconds (1.0f);
		P1.SetActive (false);
		P2.SetActive (true);
		Effect2.SetActive (true);
		Destroy (Effect2, 2.0f);
		yield return new WaitForSeconds (1.0f);
		Boss.SetActive (true);
		Boss.transform.position = new Vector3 (30.0f , 20.0f ,25.0f);
		// The boss and the party all stand at height 20, so LookAt only turns them around the
		// vertical axis.
		ZS.LookAt (Boss.transform.position);
		FS.LookAt (Boss.transform.position);
		QS.LookAt (Boss.transform.position);
		SR.LookAt (Boss.transform.position);
		Player.LookAt (Boss.transform.position);
		yield return new WaitForSeconds (1.0f);
		StartCoroutine (Step3 ());
	}

	IEnumerator Step3(){
		yield return new WaitForSeconds (0.5f);
		Step = 3;
		P2.SetActive (false);
		P3.SetActive (true);
		// The camera shakes for 0.3 s while the boss plays Show1 for 3 s. The 3.2 s wait lets both
		// finish.
		StartCoroutine (Shake (0.3f));
		StartCoroutine (DoAct(Boss.transform, StateData.pAct.Show1 , 3.0f));
		Effect3.SetActive (true);
		Destroy (Effect3, 2.0f);
		yield return new WaitForSeconds (3.2f);
		StartCoroutine (Step4 ());
	}

	IEnumerator Step4(){
		Step = 4;
		P3.SetActive (false);
		P4.SetActive (true);
		yield return new WaitForSeconds (1.0f);
		// A time of 0 sets Speak and never clears it.
		StartCoroutine (DoAct (Boss.transform, StateData.pAct.Speak , 0.0f));
		// No speaker is given, so the bubble sits at a fixed UI point, (100, 100) plus the dir 1
		// offset.
		yield return StartCoroutine(DoTalk(new Vector3(100.0f, 100.0f , 0.0f) , 120037 , Color.red , 1 , null , 2.0f , 0.0f, 30));
		StartCoroutine (Step5 ());
	}

	IEnumerator Step5(){
		P4.SetActive (false);
		P5.SetActive (true);
		yield return new WaitForSeconds (1.0f);
		// Speak was left on in Step4. This call sets it again and clears it after 0.2 s.
		StartCoroutine (DoAct (Boss.transform, StateData.pAct.Speak , 0.2f));
		yield return StartCoroutine(DoTalk(Vector3.zero , 120038 , Color.red , 3 , Boss.transform , 2.0f, 0.0f, 30));
		yield return new WaitForSeconds (1.0f);
		// The boss walks 1 s toward the party while Close starts in the same frame.
		StartCoroutine (Goto (Boss.transform, new Vector3 (30.0f , 20.0f ,25.0f), new Vector3 (26.0f , 20.0f ,24.0f), 1.0f));
		StartCoroutine (DoAct (Boss.transform, StateData.pAct.Run , 1.0f));
		StartCoroutine (Close ());
	}

	IEnumerator Close(){
		Next.SetActive (true);
		yield return new WaitForSeconds(1.0f);
		// Deactivating the object stops the coroutines started here. The remaining lines still run
		// in this step, so the listeners are still removed.
		gameObject.SetActive (false);
		S1 = null;
		CameraPathEvent.RemoveListener(CameraPathEvent.ANIMATION_FINISHED, OnAnimationFinished);
		CameraPathEvent<int>.RemoveListener(CameraPathEvent.POINT_REACHED_WITH_NUMBER, OnPointReachedByNumber);
	}

	bool isTalk;
	public GameObject RD;
	public GameObject LD;
	public GameObject RU;
	public GameObject LU;

	/// <summary>
	/// dir picks which of the four bubble tails is shown and the matching offset. With 0, all tails
	/// are hidden and no offset is added; with any other value, the tails are left as they are. The
	/// lower bubbles (3 and 4) halve the height above the speaker.
	/// </summary>
	IEnumerator DoTalk(Vector3 s, int content , Color color , byte dir = 0 , Transform tf = null , float height = 0.0f , float ac = 0.0f , int size = 30){
		isTalk = true;
		Vector3 pos = Vector3.zero;
		if (dir == 1) {
			RD.SetActive(false);
			LD.SetActive(true);
			RU.SetActive(false);
			LU.SetActive(false);
			pos = new Vector3 (102.0f , 87.0f , 0);
		} else if (dir == 2) {
			RD.SetActive(true);
			LD.SetActive(false);
			RU.SetActive(false);
			LU.SetActive(false);
			pos = new Vector3 (-128.0f , 87.0f , 0);
		} else if (dir == 3) {
			RD.SetActive(false);
			LD.SetActive(false);
			RU.SetActive(true);
			LU.SetActive(false);
			height *= 0.5f;
			pos = new Vector3 (-128.0f , -93.0f , 0);
		} else if (dir == 4) {
			RD.SetActive(false);
			LD.SetActive(false);
			RU.SetActive(false);
			LU.SetActive(true);
			height *= 0.5f;
			pos = new Vector3 (102.0f , -93.0f , 0);
		} else if (dir == 0) {
			RD.SetActive(false);
			LD.SetActive(false);
			RU.SetActive(false);
			LU.SetActive(false);
		}
		TalkP.gameObject.SetActive (true);
		if (tf != null) {
			// Projects the point above the speaker to screen pixels.
			s = Camera.main.WorldToScreenPoint(tf.position + Vector3.up * height);
			// Converts the pixels to a centred 1280x720 UI space. For example, on a 1920x1080
			// screen the pixel (1440, 810) becomes ((1440-960)/1.5, (810-540)/1.5) = (320, 180).
			s = new Vector3 ((s.x - Screen.width/2)/(Screen.width/1280.0f) , (s.y - Screen.height/2)/(Screen.height/720.0f) , 0.0f);
		}
		TalkP.localPosition = s + pos;
		TalkT.text = UIDataShare.CheckSpecialString(LBTool.GetLanguage (content));
		TalkT.transform.localScale = new Vector3 (size , size , 1.0f);

		TalkT.color = color;

		// Any nonzero ac waits a fixed 2 s, whatever its value.
		if (ac == 0) {
			while (isTalk) {
				yield return null;
			}
		} else {
			yield return new WaitForSeconds(2.0f);
		}
		TalkP.gameObject.SetActive (false);
	}

	IEnumerator Goto(Transform tf , Vector3 s , Vector3 e , float time){
		// t is the progress from 0 to 1. For time 5.5, it grows by about 0.18 per second.
		float rate = 1.0f / time;
		float t = 0.0f;
		
		while (t < 1.0f) {
			t += Time.deltaTime * rate;
			tf.position = Vector3.Lerp(s , e , t);
			yield return null;
		}
		// Lerp clamps t, and this line then sets the exact end point.
		tf.position = e;
	}

	IEnumerator DoAct(Transform tf , StateData.pAct act , float t){
		// Drives the Animator on the first child, using a bool parameter named after the enum
		// value.
		tf.GetChild (0).GetComponent<Animator> ().SetBool (act.ToString () , true);
		if (t != 0.0f) {
			yield return new WaitForSeconds (t);
			tf.GetChild (0).GetComponent<Animator> ().SetBool (act.ToString () , false);
		}
	}

	/// <summary>
	/// Puts a copy of p at the origin of each direct child of tf, or of tf itself when it has no
	/// children, and then deactivates tf.
	/// </summary>
	void InstanceEffect(Transform tf , Transform p){
		if (tf.childCount != 0) {
			foreach (Transform t in tf) {
				Transform ae = Instantiate(p) as Transform;
				ae.parent = t;
				ae.localPosition = Vector3.zero;
			}
		} else {
			Transform ae = Instantiate(p) as Transform;
			ae.parent = tf;
			ae.localPosition = Vector3.zero;
		}
		tf.gameObject.SetActive (false);
	}
	
	IEnumerator Shake(float time){
		Vector3 pos = Camera.main.transform.localPosition;
		float rate = 1.0f / time;
		float t = 0.0f;
		
		// Every frame jitters up to 0.1 around the starting local position in x and y, then puts
		// the camera back.
		Vector3 ros = Camera.main.transform.localPosition;
		while (t < 1.0f) {
			t += Time.deltaTime * rate;
			Camera.main.transform.localPosition = ros + new Vector3(Random.Range(-0.1f , 0.1f) , Random.Range(-0.1f , 0.1f) , 0.0f);
			yield return null;
		}
		Camera.main.transform.localPosition = pos;
	}

	IEnumerator Fade(float time , bool io){
		// io true fades to black (alpha 0 to 1), and false fades back from black. The value is set
		// exactly at the end.
		if (io) {
			CameraEffect.alpha = 0.0f;
		} else {
			CameraEffect.alpha = 1.0f;
		}
		float rate = 1.0f / time;
		float t = 0.0f;
		
		while (t < 1.0f) {
			t += Time.deltaTime * rate;
			if (io) {
				CameraEffect.alpha = t;
			} else {
				CameraEffect.alpha = 1.0f - t;
			}
			yield return null;
		}
		if (io) {
			CameraEffect.alpha = 1.0f;
		} else {
			CameraEffect.alpha = 0.0f;
		}
	}

	/// <summary>
	/// Sets the active state and the world position and rotation in a single call.
	/// </summary>
	void DoActive(Transform tf , bool s , Vector3 pos , Vector3 rot){
		if (s) {
			tf.gameObject.SetActive (true);
		} else {
			tf.gameObject.SetActive (false);
		}
		tf.position = pos;
		tf.eulerAngles = rot;
	}
}
