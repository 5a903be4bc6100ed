/*
 * Shows timed speech bubbles above battle fighters. AddDialog checks that the battle panel is
 * visible, that the string, battle data and fighter exist, and that the duration is not negative,
 * then starts the Add coroutine. Add sizes the bubble from the text length, places a bubble and
 * tail under Root at the fighter's projected screen position, pops it in, and destroys it when its
 * time runs out. Clear removes any bubbles that are still showing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NewBattle_DialogGroup : MonoBehaviour {


	/// <summary>
	/// There are two bubble sizes. Text up to 24 units uses 8 per line in a 221-wide frame with a
	/// 186-wide label; longer text uses 12 per line with 308 and 275. nMaxLineNum also serves as
	/// padding in the frame height.
	/// </summary>
	public const int FontWidth = 30;
	public const int nMinLineNum = 8;
	public const int nMinFrameWidth = 221;
	public const int nMinLabelWidth = 186;
	public const int nMaxLineNum = 12;
	public const int nMaxFrameWidth = 308;
	public const int nMaxLabelWidth = 275;


	public static NewBattle_DialogGroup Instance;

	public UIPanel Self;
	public UISprite Frame;
	public UISprite Point;
	public UILabel Label;

	public GameObject Root;

	public enum eStyle{
		LeftTop,
		RightBottom,
	}

	eStyle Style;




	public void SetShow (bool bValue) {
		if (bValue && !GetShow ()) {
			gameObject.SetActive (bValue);
			Init();
		} else if (!bValue && GetShow ()) {
			Clear();
			gameObject.SetActive (bValue);
		}
	}
	
	public bool GetShow () {
		return gameObject.activeSelf;
	}

	public void Open() {
		SetShow (true);
	}
	
	public void Close() {
		Clear();
		SetShow (false);
	}

	void Awake() {
		Instance = this;
	}


	void Start() {
		Init();
	}

	void Update() {

	}

	void LateUpdate() {
		
	}

	public void Init() {
		Clear();
	}

	/// <summary>
	/// Object.Destroy is deferred until the end of the frame, so the children are collected first
	/// and then destroyed.
	/// </summary>
	public void Clear() {
		if (Root.transform.childCount > 0) {
			List<Transform> LabelRoot = new List<Transform>();
			for (int i=0; i<Root.transform.childCount; i++){
				LabelRoot.Add(Root.transform.GetChild(i));
			}
			for (int i= 0; i<LabelRoot.Count; i++){
				Object.Destroy(LabelRoot[i].gameObject);
			}
			
			LabelRoot.Clear();
			LabelRoot = null;
		}

	}

	public void AddDialog(byte fid, string str, float TimebySec) {

		if (!NewBattlePanel.Instance.GetShow()) {
			return;
		}

		if (str == null || Battle.battleData == null || TimebySec < 0) {
			return;
		}

		if (!Battle.battleData.fighters.ContainsKey(fid)) {
			return;
		}

		StartCoroutine(Add(fid, str, TimebySec));

	}

	IEnumerator Add(byte fid, string str, float tbysec){

		int nTextLength = str.GetRealTextLength()/2;

		int Pointx = 0;
		int Pointy = 0;
		int PointWidth = 0;
		int PointHeight = 0;

		FighterData Data = Battle.battleData.fighters[fid];
		
		Transform trans = null;
		if (Data.mod == null){
			trans = Data.frame.transform;
		} else {
			trans = Data.mod.transform;
		}

		// Fighter ids below 10 get the LeftTop bubble and all others get RightBottom.
		if (fid < 10) {
			Style = eStyle.LeftTop;
		} else {
			Style = eStyle.RightBottom;
		}
		int nLineNum = 8;
		int nFrameWidth = nMinFrameWidth;
		int nLabelWidth = nMinLabelWidth;
		
		if (nTextLength <= 24) {
			nLineNum = nMinLineNum;
			nFrameWidth = nMinFrameWidth;
			nLabelWidth = nMinLabelWidth;
		} else {
			nLineNum = nMaxLineNum;
			nFrameWidth = nMaxFrameWidth;
			nLabelWidth = nMaxLabelWidth;
		}
		
		// This rounds the line count up. For a length of 30 the long tier applies: 30/12 = 2, and
		// the remainder 6 adds 1, giving 3 lines. The frame height is then 3*30+8+12 = 110.
		int nLineCount = nTextLength / nLineNum + ((nTextLength % nLineNum) >0 ? 1:0);
		int nFrameHeight = nLineCount * FontWidth + 8 + nMaxLineNum;

		if (Style == eStyle.LeftTop) {
			if (nLineNum == nMaxLineNum) {
				Pointx = 180;
			} else {
				Pointx = 136;
			}
			// The tail sits at the frame's bottom edge; with a height of 110 this gives 4-110 =
			// -106.
			Pointy = 4 - nFrameHeight;
		} else if (Style == eStyle.RightBottom) {
			if (nLineNum == nMaxLineNum) {
				Pointx = 92;
			} else {
				Pointx = 73;
			}
			Pointy = -4;
		}
		
		GameObject gobj = new GameObject();
		gobj.name = "Dialog";
		gobj.transform.parent = Root.transform;
		gobj.transform.localPosition = Vector3.zero;
		// The bubble starts at zero scale and is grown in by the loop below.
		gobj.transform.localScale = new Vector3(0,0,1);
		
		GameObject obj = Instantiate(Label.gameObject) as GameObject;
		if(obj != null){ 
			
			UILabel lb = obj.GetComponent<UILabel>();
			if (lb != null) {
				lb.lineWidth = nLabelWidth;
				lb.text = str;
				
				lb.transform.parent = gobj.transform;
				lb.transform.localPosition = new Vector3(19, -8, -30);
				lb.transform.localScale = new Vector3(FontWidth, FontWidth,1);
			}

		}
		
		obj = Instantiate(Frame.gameObject) as GameObject;
		if(obj != null){ 
			
			UISprite sp = obj.GetComponent<UISprite>();
			if (sp != null) {
				sp.transform.parent = gobj.transform;
				sp.transform.localPosition = Vector3.zero;
				
				sp.transform.localScale = new Vector3(nFrameWidth, nFrameHeight,1);
				
			}
			
		}
		
		obj = Instantiate(Point.gameObject) as GameObject;
		if(obj != null){ 
			
			UISprite sp = obj.GetComponent<UISprite>();
			if (sp != null) {
				sp.transform.parent = gobj.transform;
				sp.MakePixelPerfect();
				sp.transform.localPosition = new Vector3(Pointx, Pointy ,1);
				if (Style == eStyle.LeftTop) {
					sp.transform.localScale = new Vector3(sp.transform.localScale.x, sp.transform.localScale.y,sp.transform.localScale.z);
				} else if (Style == eStyle.RightBottom) {
					// RightBottom flips the tail on both axes. PointWidth and PointHeight then
					// come out negative, which reverses their offsets below.
					sp.transform.localScale = new Vector3(-sp.transform.localScale.x, -sp.transform.localScale.y, sp.transform.localScale.z);
				}
				
				PointWidth = (int)sp.transform.localScale.x;
				PointHeight = (int)sp.transform.localScale.y;
				
			}
			
		}
		
		
		
		Vector2 po = Camera.main.WorldToScreenPoint(trans.position);
		// Converts the screen point to coordinates centred on the screen and scaled to a 1280x720
		// layout. For example, on a 1920-wide screen x = 1440 gives (1440-960)/1.5 = 320.
		Vector2 pos= new Vector2((po.x - Screen.width / 2)/(Screen.width/1280f), (po.y - Screen.height / 2)/(Screen.height/720f));
		Vector2 v2 = new Vector3(pos.x, pos.y);

		if (Style == eStyle.LeftTop) {
			// Shifts the bubble left by the tail's offset and width so that the tail tip lands
			// near the fighter, and raises it by the frame height plus one line.
			gobj.transform.localPosition = new Vector3(v2.x - Pointx - PointWidth,v2.y + nFrameHeight + PointHeight - 4 + FontWidth, 0f);
		} else if (Style == eStyle.RightBottom) {
			gobj.transform.localPosition = new Vector3(v2.x - Pointx - PointWidth,v2.y + PointHeight + 4 + FontWidth, 0f);
		}
		 
		
		float time = tbysec;
		float t = 0;
		float rate = 1.0f/time;
		
		float time2 = 0.1f;
		float t2 = 0;
		float rate2 = 1.0f/time2;
		Vector3 oldpos = new Vector3(trans.position.x, trans.position.y, trans.position.z);
		
		// Two clocks run together: t covers the full lifetime tbysec, and t2 completes the 0.1 s
		// pop-in scale. Once t2 passes 1 the scale is held at one until the bubble is destroyed.
		while( t < 1){
			t += Time.deltaTime * rate;
			t2 += Time.deltaTime * rate2;
			

			if (t2 > 1) {
				gobj.transform.localScale = Vector3.one;
			} else {
				gobj.transform.localScale = new Vector3(t2, t2, 1);
			}

			yield return null;
		}
		Object.DestroyImmediate(gobj);
		
	}


}
