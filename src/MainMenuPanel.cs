/*
 * Animates a two-tier expanding menu. Awake stores each button's editor position as its
 * destination, collapses all buttons onto one origin and enables them by unlock checks.
 * ChangeState runs a small state machine: each fade state starts one coroutine per button, sliding
 * it between origin and destination while the background sprites stretch. A chosen button's
 * coroutine calls ChangeState(NextState) when it finishes, settling into Menu, Menu2 or Exit. The
 * static openState remembers the last open tier so that Start can restore it instantly.
 */
using UnityEngine;
using System.Collections;

public class MainMenuPanel : MonoBehaviour {
	public UISprite BG1;
	public UISprite BG2;
	public enum eState {
		None,
		FadeIn,
		Menu,
		FadeOut,
		FadeIn2,
		Menu2,
		FadeOut2,
		Ignore,
		Exit
	};
	public eState State;
	eState BackupState;
	eState NextState;
	/// <summary>
	/// Function ids checked for each ButGroupA button by index; 0 means the button is always
	/// enabled.
	/// </summary>
	private int[] typeAList = new int[] {
		2,
		8,
		5,
		1,
		10,
		0,
		14,
		0,
	};
	/// <summary>
	/// Same for ButGroupB; buttons past the end of this list are always enabled.
	/// </summary>
	private int[] typeBList = new int[] {
		4,
		11,
		17,
		18,
		20,
		16
	};
	public GameObject[] ButGroupA;		//menu that appear when press (桌面扩展右按钮)
	Vector3 OriPosA;				// pos that would vertical to MainViewButton (桌面扩展右按钮)
	/// <summary>
	/// Sized 8 and paired with fixed loops of 8, so ButGroupA needs at least 8 entries.
	/// </summary>
	Vector3[] DestPosA = new Vector3[8];
	public GameObject[] ButGroupB;		//menu that appear when press (桌面扩展右按钮)
	Vector3 OriPosB;				// pos that would vertical to MainViewButton (桌面扩展右按钮)
	Vector3[] DestPosB;
	public UILabel[] ButtonName;
	public static MainMenuPanel Instance = null;
	/// <summary>
	/// Static, so it outlives this instance: it becomes 1 on reaching Menu and 2 on Menu2 or
	/// EnableBut, and Start reads it to pick QuickOpen or QuickClose.
	/// </summary>
	public static int openState;
	// Use this for initialization
	void Start () {
		// Labels 0–10 take consecutive language ids from -92044 down to -92054; two more are set
		// below, so ButtonName needs at least 13 entries.
		for (int i = 0; i < 11; i++){
			ButtonName[i].text = LBTool.GetLanguage(-92044 - i);
		}
		ButtonName[11].text = LBTool.GetLanguage(-92419);
		ButtonName[12].text = LBTool.GetLanguage(-92420);
		if(openState > 0){
			QuickOpen();
		}
		else{
			QuickClose();
		}
	}
	public void SetShow(bool bValue) {
		if (bValue) {
			// Activated before the fade so its coroutines can run; on hide, the state is reset
			// before deactivating.
			gameObject.SetActive(bValue);
			ChangeState(eState.FadeIn, eState.Ignore); // do animation
		} else {
			ChangeState(eState.None, eState.Ignore);
			gameObject.SetActive(bValue);
		}
	}
	
	public bool GetShow() {
		return this.gameObject.activeSelf;
	}
	void Awake(){
		Instance = this;
		
		State = eState.None;
		BackupState = eState.None;
		NextState = eState.None;

		OriPosA = new Vector3(360.0f, -253.0f, 0.0f);
		for ( int i = 0; i < 8 ; i++) {
			// The editor layout is captured as the open position before each button is moved to
			// the collapsed origin. Awake runs before Start, so QuickOpen can rely on DestPosA.
			DestPosA[i] = new Vector3(ButGroupA[i].transform.localPosition.x, ButGroupA[i].transform.localPosition.y, ButGroupA[i].transform.localPosition.z);
			ButGroupA[i].transform.localPosition = new Vector3(OriPosA.x, OriPosA.y, OriPosA.z);
		}

		
		OriPosB = new Vector3(480.0f, -132.0f, 0.0f);
		DestPosB = new Vector3[ButGroupB.Length];
		for ( int i = 0; i < ButGroupB.Length ; i++) {
			DestPosB[i] = new Vector3(ButGroupB[i].transform.localPosition.x, ButGroupB[i].transform.localPosition.y, ButGroupB[i].transform.localPosition.z);
			ButGroupB[i].transform.localPosition = new Vector3(OriPosB.x, OriPosB.y, OriPosB.z);
			// Group B starts hidden; only FadeIn2, or QuickOpen with openState 2, shows it.
			ButGroupB[i].SetActive(false);
		}
		
		for ( int i = 0; i < ButGroupA.Length ; i++) {
			ImageButton but = ButGroupA[i].GetComponent<ImageButton>();
			if(i < typeAList.Length && typeAList[i] != 0){
				but.isEnabled = LBTool.IsFunctionOpen(typeAList[i]);
			}
			else{
			 	but.isEnabled = true; 
			}
		}
		
		for ( int i = 0; i < ButGroupB.Length ; i++) {
			ImageButton but = ButGroupB[i].GetComponent<ImageButton>();
			if(i < typeBList.Length && typeBList[i] != 0){
				but.isEnabled = LBTool.IsFunctionOpen(typeBList[i]);
			}
			else{
			 	but.isEnabled = true; 
			}
		}
	}
	public void Open(){
		SetShow(true);
		ChangeState(eState.FadeIn, eState.Menu);
	}
	public void Close(){
		if(this.GetShow()){
			ChangeState(eState.FadeOut, eState.None);
		}
	}
	
	public void ChangeState(eState ste, eState NextSte = eState.Ignore ) {
		// Ignore is a no-op sentinel, and as the second argument it means keep the current
		// NextState.
		if (ste == eState.Ignore) {
			return ;
		}
		
		BackupState = State;
		State = ste;
		if (NextSte != eState.Ignore) {
			NextState = NextSte;
		}
		if (State == eState.Menu) {
			openState = 1;
		} else if (State == eState.Menu2) {
			openState = 2;
		}else if (State == eState.FadeIn) {
			NextState = eState.Menu;
			for ( int i = 0; i < 8 ; i++) {
				StartCoroutine(ButFadeIn(i));
			}
		}else if(State == eState.FadeIn2) {
			NextState = eState.Menu2;
			for ( int i = 0; i < ButGroupB.Length ; i++) {
				ButGroupB[i].SetActive(true);
				StartCoroutine(ButFadeIn2(i));
			}
		} else if(State == eState.FadeOut2) {
			NextState = eState.Menu;
			for ( int i = 0; i < ButGroupB.Length ; i++) {
				StartCoroutine(ButFadeOut2(i));
			}
		}else if(State == eState.FadeOut) {
			NextState = eState.Exit;
			for ( int i = 0; i < 8 ; i++) {
				StartCoroutine(ButFadeOut(i));
			}
		} else if(State == eState.Exit) {
			// Exit hides group B and the whole panel; SetShow(false) re-enters ChangeState with
			// None.
			for ( int i = 0; i < ButGroupB.Length ; i++) {
				ButGroupB[i].SetActive(false);
			}
			SetShow(false);
		}
	}
	
	// for animation
	IEnumerator ButFadeIn(int i) {
		// t grows by deltaTime/0.3, so each slide lasts about 0.3 s. Vector3.Lerp clamps a t above
		// 1, and the final position is also written after the loop.
		float time = 0.3f;
		float t = 0.0f;
		float rate = 1.0f/time;
		
		while(t < 1.0f){
			t += Time.deltaTime*rate;
			Vector3 v3 = Vector3.Lerp(OriPosA, DestPosA[i], t);
			ButGroupA[i].transform.localPosition = v3;
			
			// for the Background animation
			if(i == 0){
				float Bgx = Mathf.Lerp(0.0f,752.0f, t);
                BG1.transform.localScale = new Vector3(Bgx,97.0f,1.0f);
				BG2.transform.localScale = new Vector3(0.0f, 97.0f, 1.0f);
			}
			yield return null;
		}
		ButGroupA[i].transform.localPosition = DestPosA[i];
		
		// All slides share one duration, so the coroutine for the last A button (index 7) advances
		// the state machine when it ends.
		if(i == 7){
			ChangeState(NextState, eState.Ignore);	
		}
		if(i == 0){
            BG1.transform.localScale = new Vector3(752.0f, 97.0f, 1.0f);
			BG2.transform.localScale = new Vector3(0.0f,97.0f,1.0f);
		}
	}
	
	IEnumerator ButFadeIn2(int i) {
		float time = 0.3f;
		float t = 0.0f;
		float rate = 1.0f/time;
		
		while(t < 1.0f){
			t += Time.deltaTime*rate;
			Vector3 v3 = Vector3.Lerp(OriPosB, DestPosB[i], t);
			ButGroupB[i].transform.localPosition = v3;
			
			if(i == 0){
				float Bgx = Mathf.Lerp(0.0f,841.0f, t);
				BG2.transform.localScale = new Vector3(Bgx,77.0f,1.0f);
			}
			yield return null;
		}
		ButGroupB[i].transform.localPosition = DestPosB[i];
		
		// Index 5 advances the state once group B has opened.
		if(i == 5){
			ChangeState(NextState, eState.Ignore);	
		}
		if(i == 0){
			BG2.transform.localScale = new Vector3(841.0f,77.0f,1.0f);
		}
	}
	
	IEnumerator ButFadeOut2(int i) {
		float time = 0.3f;
		float t = 0.0f;
		float rate = 1.0f/time;
		// Group B slides to 120 units left of its origin, then snaps back to OriPosB and is
		// hidden.
		Vector3 tmp = new Vector3(OriPosB.x - 120.0f, OriPosB.y, OriPosB.z);
		
		while(t < 1.0f){
			t += Time.deltaTime*rate;
			Vector3 v3 = Vector3.Lerp(DestPosB[i], tmp, t);
			ButGroupB[i].transform.localPosition = v3;
			
			if(i == 0){
				float Bgx = Mathf.Lerp(690.0f,0.0f, t);
				BG2.transform.localScale = new Vector3(Bgx,77.0f,1.0f);
			}
			yield return null;
		}
		ButGroupB[i].transform.localPosition = OriPosB;
		ButGroupB[i].SetActive(false);
		
		// Index 3 advances the state, returning to Menu.
		if(i == 3){
			ChangeState(NextState, eState.Ignore);	
		}
		if(i == 0){
			BG2.transform.localScale = new Vector3(0.0f,77.0f,1.0f);
		}
	}
	
	IEnumerator ButFadeOut(int i) {
		
		float time = 0.3f;
		float t = 0.0f;
		float rate = 1.0f/time;
		
		while(t < 1.0f){
			t += Time.deltaTime*rate;
			Vector3 v3 = Vector3.Lerp(DestPosA[i], OriPosA, t);
			ButGroupA[i].transform.localPosition = v3;
			
			// Group B buttons that are still visible collapse together with the A button of the
			// same index.
			if(i < ButGroupB.Length && (ButGroupB[i].activeSelf)){
			Vector3 v32 = Vector3.Lerp(DestPosB[i], OriPosB, t);
			ButGroupB[i].transform.localPosition = v32;
			
			if(i == 0){
					float Bgx = Mathf.Lerp(690.0f,0.0f, t);
					BG2.transform.localScale = new Vector3(Bgx,77.0f,1.0f);
				}
			}
			
			if(i == 0){
				float Bgx = Mathf.Lerp(752.0f,0.0f, t);
				BG1.transform.localScale = new Vector3(Bgx,97.0f,1.0f);
			}
			yield return null;
		}
		ButGroupA[i].transform.localPosition = new Vector3(OriPosA.x, OriPosA.y, OriPosA.z);
		if(i < ButGroupB.Length && (ButGroupB[i].activeSelf)){
			ButGroupB[i].transform.localPosition = new Vector3(OriPosA.x, OriPosA.y, OriPosA.z);
			BG2.transform.localScale = new Vector3(0.0f,77.0f,1.0f);
		}
		if(i == 7){
			ChangeState(NextState, eState.Ignore);	
		}
		if(i == 0){
			BG1.transform.localScale = new Vector3(752.0f,97.0f,1.0f);
		}
	}
	/// <summary>
	/// Enters the stored tier without animation and gives the toggle button its other sprite set.
	/// openState 1 shows group A only; 2 shows both groups.
	/// </summary>
	public void QuickOpen(){
		MainViewPanel.Instance.MainviewBut.spriteName = "zhujiemiankuozhananniushousuoputongzhuangtai";
		MainViewPanel.Instance.MainviewButIB.normalSprite = "zhujiemiankuozhananniushousuoputongzhuangtai";
		MainViewPanel.Instance.MainviewButIB.hoverSprite = "zhujiemiankuozhananniushousuoputongzhuangtai";
		MainViewPanel.Instance.MainviewButIB.pressedSprite = "zhujiemiankuozhananniushousuodianjizhuangtai";
		MainViewPanel.Instance.MainviewButIB.disabledSprite = "zhujiemiankuozhananniushousuoputongzhuangtai";
		for ( int i = 0; i < 8 ; i++) {
			ButGroupA[i].transform.localPosition = new Vector3(DestPosA[i].x, DestPosA[i].y, DestPosA[i].z);
			ButGroupA[i].SetActive(true);
		}
		if(openState == 1){
			
			for ( int i = 0; i < ButGroupB.Length ; i++) {
			ButGroupB[i].transform.localPosition = new Vector3(OriPosB.x, OriPosB.y, OriPosB.z);
			ButGroupB[i].SetActive(false);
			}
			BG2.transform.localScale = new Vector3(0.0f, BG2.transform.localScale.y , 1.0f);
			State = eState.Menu;
		}
		else if(openState == 2){
			for ( int i = 0; i < ButGroupB.Length ; i++) {
				ButGroupB[i].transform.localPosition = new Vector3(DestPosB[i].x, DestPosB[i].y, DestPosB[i].z);
				ButGroupB[i].SetActive(true);
			}
			
			State = eState.Menu2;
		}
		gameObject.SetActive(true);
	}
	/// <summary>
	/// Collapses everything at once, restores the toggle's other sprite set and ends in Exit, which
	/// hides the panel.
	/// </summary>
	public void QuickClose(){
		MainViewPanel.Instance.MainviewBut.spriteName = "zhujiemiankuozhananniuzhankaiputongzhuangtai";
		MainViewPanel.Instance.MainviewButIB.normalSprite = "zhujiemiankuozhananniuzhankaiputongzhuangtai";
		MainViewPanel.Instance.MainviewButIB.hoverSprite = "zhujiemiankuozhananniuzhankaiputongzhuangtai";
		MainViewPanel.Instance.MainviewButIB.pressedSprite = "zhujiemiankuozhananniuzhankaidianjizhuangtai";
		MainViewPanel.Instance.MainviewButIB.disabledSprite = "zhujiemiankuozhananniuzhankaiputongzhuangtai";
		BG1.transform.localScale = new Vector3(752.0f,97.0f,1.0f);
		BG2.transform.localScale = new Vector3(0.0f,77.0f,1.0f);
		for ( int i = 0; i < 8 ; i++) {
			ButGroupA[i].transform.localPosition = new Vector3(OriPosA.x, OriPosA.y, OriPosA.z);
		}
		for ( int i = 0; i < ButGroupB.Length ; i++) {
			ButGroupB[i].transform.localPosition = new Vector3(OriPosB.x, OriPosB.y, OriPosB.z);
			ButGroupB[i].SetActive(false);
		}
		
		ChangeState(eState.Exit, eState.Ignore);
	}
	
	/// <summary>
	/// Re-checks unlocks: a disabled button whose function has just opened is enabled and gets its
	/// highlight child shown. A null message does nothing.
	/// </summary>
	private void EnableBut( Message msg = null){
		if(msg == null){
			return;	
		}
		for ( int i = 0; i < ButGroupA.Length ; i++) {
			ImageButton but = ButGroupA[i].GetComponent<ImageButton>();
			if(i < typeAList.Length && typeAList[i] != 0 && LBTool.IsFunctionOpen(typeAList[i]) && !but.isEnabled){
				but.isEnabled = true;
				SetAni(but.gameObject);
			}

		}
		for ( int i = 0; i < ButGroupB.Length ; i++) {
			ImageButton but = ButGroupB[i].GetComponent<ImageButton>();
			if(i < typeBList.Length && typeBList[i] != 0 && LBTool.IsFunctionOpen(typeBList[i]) && !but.isEnabled){
				but.isEnabled = true;
				SetAni(but.gameObject);
			}
		}
		// openState becomes 2 even when no button changed, so the next Start restores both tiers.
		openState = 2;
	}
	private void SetAni(GameObject o){
		if(o != null){
			for(int i = 0; i < o.transform.childCount; i++){
				GameObject child = o.transform.GetChild(i).gameObject;
				// Only the child with this exact name is activated; other children are left as
				// they are.
				if(child.name.Equals("efC1_034")){
					child.SetActive(true);
				}
			}
		}
	}
}
