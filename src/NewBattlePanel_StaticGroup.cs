/*
 * Drives the battle HUD's turn timer, round counter, wave counter and auto-fight countdown as
 * sprite numbers built under four root objects. Start calls Init, which clears the roots, builds
 * fresh number objects and sets bInit; only after that does Update run. Each frame Update reads
 * NewBattlePanel.battleData and passes each number's new and previous values to RefreshTexNum.
 * During the role, pet and wait phases it slides FightInfoGroup in and keeps the counters current;
 * in any other phase it slides the group out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NewBattlePanel_StaticGroup : MonoBehaviour {

	public static NewBattlePanel_StaticGroup Instance;

	public GameObject CountDownGroup;
	public GameObject RoundNumGroup;
	public GameObject WaveNumGroup;
	public GameObject AutoFightCountDownGroup;

	public GameObject CountDownRoot;
	public GameObject RoundNumRoot;
	public GameObject WaveNumRoot;
	public GameObject AutoFightCountDownNumRoot;

	/// <summary>
	/// Set only at the end of Init; until then Update returns at once, because the number objects
	/// do not exist yet.
	/// </summary>
	private bool bInit = false;

	private GameObject TimeCount;
	private int nTimeCount = 0;
	private int nOldTimeCount = 0;

	private GameObject RoundCount;
	private int nRoundCount = 0;
	private int nOldRoundCount = 0;

	private GameObject AutoCountDown;
	private int nAutoCountDown = 0;
	private int nOldAutoCountDown = 0;
	
	private GameObject WaveCount;
	private int nWaveCount = 0;
	private int nOldWaveCount = 0;

	public GameObject NumPrefab;



	public GameObject FightInfoGroup;


	
	public BattleData battleData;


	public enum eState {
		Hide,
		Show,
	}

	/// <summary>
	/// Tracks the last slide direction that was started, so Update starts the slide animation only
	/// when the phase changes.
	/// </summary>
	eState State;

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
		SetShow (false);

	}

	void Awake() {
		Instance = this;
		bInit = false;
	}


	void Start() {
		Instance = this;
		bInit = false;
		Init();

	}

	void Update() {
		if (!bInit) {
			return;
		}

		battleData = NewBattlePanel.battleData;
		if (battleData == null) {
			return;
		}

		// The auto-fight number is visible only while Battle.Auto is set and autoTime is zero or
		// more; a negative autoTime hides it.
		if (Battle.Auto) {
			if (battleData.autoTime >= 0) {
				AutoCountDown.SetActive(true);
				nOldAutoCountDown = nAutoCountDown;
				nAutoCountDown = battleData.autoTime;
				AutoCountDown.RefreshTexNum(nAutoCountDown, nOldAutoCountDown);
			} else {
				AutoCountDown.SetActive(false);
			}
		} else {
			AutoCountDown.SetActive(false);
		}

		if (battleData.state != StateData.fState.ROLEPART && 
		    battleData.state != StateData.fState.PETPART && 
		    battleData.state != StateData.fState.WAIT) {		
			if (State == eState.Show) {
				Hide();
			}
		
		} else {

			// Show may return early in guide or auto mode and leave State at Hide, so it is called
			// again on each later frame of these phases.
			if (State == eState.Hide) {
				Show();
			}

			nOldTimeCount = nTimeCount;
			nTimeCount = battleData.roundTime;
			TimeCount.RefreshTexNum(nTimeCount, nOldTimeCount);
			
			nOldRoundCount = nRoundCount;
			nRoundCount = battleData.roundNum;
			RoundCount.RefreshTexNum(nRoundCount, nOldRoundCount);
			
			// Wave numbers exist only in Infinity battles, which matches the check Init uses
			// before it creates WaveCount.
			if (Battle.battleData != null && Battle.battleData.type == Battle.battleType.Infinity) {
				nOldWaveCount = nWaveCount;
				nWaveCount = Battle.battleData.roundWave;
				WaveCount.RefreshTexNum(nWaveCount, nOldWaveCount);
			}

		}
		


	}


	void LateUpdate() {
		
	}

	void Hide() {
		StartCoroutine(Hide_Show(eState.Hide));
		State = eState.Hide;
	}


	/// <summary>
	/// In guide mode or auto fight the group is not slid in.
	/// </summary>
	void Show() {
		if (NewBattlePanel.Instance.bGuide) {
			return;
		}

		if (Battle.Auto) {
			return;
		}

		StartCoroutine(Hide_Show(eState.Show));	
		State = eState.Show;

	}



	/// <summary>
	/// Moves FightInfoGroup's local y in a straight line over 0.3 s, from 0 to 80 when hiding and
	/// from 80 to 0 when showing. The rate is 1/0.3, about 3.33 per second. At 60 fps t grows about
	/// 0.056 per frame and passes 1 after 18 frames.
	/// </summary>
	IEnumerator Hide_Show(eState ste) {
		float time = 0.3f;
		float t = 0;
		float rate = 1.0f / time;
		float L = 0;
		float R = 0;
		if (ste == eState.Hide) {
			L = 0;
			R = 80;
		} else {
			L = 80;
			R = 0;
		}

		while( t < 1){
			t += Time.deltaTime * rate;
			
			float f = Mathf.Lerp(L, R, t);

			FightInfoGroup.transform.localPosition = new Vector3(FightInfoGroup.transform.localPosition.x, f, FightInfoGroup.transform.localPosition.z);
			yield return null;
		}
		// t can overshoot 1 on the last step, so the final position is set to exactly R.
		FightInfoGroup.transform.localPosition = new Vector3(FightInfoGroup.transform.localPosition.x, R, FightInfoGroup.transform.localPosition.z);
		yield return null;
	}

	public void Init() {
		// Clears first so that a repeated Init replaces the number objects instead of stacking a
		// second set under each root.
		Clear();

		int imsgline = 0;
		List<int>  klist = new List<int>();
		// imsgline and klist are passed by reference to each CreatTexNum call, so all four numbers
		// share them. The timer starts at 30, and both its current and previous values are seeded
		// to match.
		TimeCount = UIDataShare.CreatTexNum(30, NumPrefab, "DaoJiShi", ref imsgline, ref klist);

		TimeCount.transform.parent = CountDownRoot.transform;
		TimeCount.name = "CountDown";
		TimeCount.transform.localPosition = new Vector3(22, 335, -10);
		TimeCount.transform.localScale = Vector3.one;

		nTimeCount = 30;
		nOldTimeCount = 30;

		RoundCount = UIDataShare.CreatTexNum(1, NumPrefab, "HuiHeZiTi", ref imsgline, ref klist);
		RoundCount.transform.parent = RoundNumRoot.transform;
		RoundCount.name = "RoundCount";
		RoundCount.transform.localPosition = new Vector3(169, 334, -10);
		RoundCount.transform.localScale = Vector3.one;

		nRoundCount = 1;
		nOldRoundCount = 1;		

		AutoCountDown = UIDataShare.CreatTexNum(1, NumPrefab, "DaoJiShi", ref imsgline, ref klist);
		AutoCountDown.transform.parent = AutoFightCountDownNumRoot.transform;
		AutoCountDown.transform.localPosition = new Vector3(500, -300, -10);
		AutoCountDown.transform.localScale = Vector3.one;
		AutoCountDown.name = "AutoFightCount";
		
		// When Battle.battleData is null, no wave number is built and WaveNumGroup keeps its
		// current active state.
		if (Battle.battleData != null) {
			if (Battle.battleData.type == Battle.battleType.Infinity) {

				WaveCount = UIDataShare.CreatTexNum(1, NumPrefab, "BoShuZiTi", ref imsgline, ref klist);
				WaveCount.transform.parent = WaveNumRoot.transform;
				WaveCount.name = "WaveCount";
				WaveCount.transform.localPosition = new Vector3(-153, 335, -10);
				WaveCount.transform.localScale = Vector3.one;
				
				nWaveCount = 1;
				nOldWaveCount = 1;
				
				WaveNumGroup.SetActive(true);
			} else {
				WaveNumGroup.SetActive(false);
			}
		}

		bInit = true;

		// Starting from Hide means the first frame in a listed phase calls Show.
		State = eState.Hide;
		if (NewBattlePanel.Instance.bGuide) {
			Hide();
		}
	}

	/// <summary>
	/// For each root, the children are first copied into a list and then destroyed.
	/// DestroyImmediate takes a child out of the hierarchy at once, so deleting while indexing the
	/// live children would shift the indices and skip some of them.
	/// </summary>
	public void Clear() {
		List<GameObject> ObjRoot = new List<GameObject>();
		for (int i= 0; i<CountDownRoot.transform.childCount; i++){
			ObjRoot.Add(CountDownRoot.transform.GetChild(i).gameObject);
		}
		for (int i= 0; i<ObjRoot.Count; i++){
			Object.DestroyImmediate(ObjRoot[i]);
		}
		ObjRoot.Clear();
		ObjRoot = null;
		ObjRoot = new List<GameObject>();
		for (int i= 0; i<RoundNumRoot.transform.childCount; i++){
			ObjRoot.Add(RoundNumRoot.transform.GetChild(i).gameObject);
		}
		for (int i= 0; i<ObjRoot.Count; i++){
			Object.DestroyImmediate(ObjRoot[i]);
		}
		ObjRoot.Clear();
		ObjRoot = null;
		ObjRoot = new List<GameObject>();
		for (int i= 0; i<WaveNumRoot.transform.childCount; i++){
			ObjRoot.Add(WaveNumRoot.transform.GetChild(i).gameObject);
		}
		for (int i= 0; i<ObjRoot.Count; i++){
			Object.DestroyImmediate(ObjRoot[i]);
		}
		ObjRoot.Clear();
		ObjRoot = null;

		ObjRoot = new List<GameObject>();
		for (int i= 0; i<AutoFightCountDownNumRoot.transform.childCount; i++){
			ObjRoot.Add(AutoFightCountDownNumRoot.transform.GetChild(i).gameObject);
		}
		for (int i= 0; i<ObjRoot.Count; i++){
			Object.DestroyImmediate(ObjRoot[i]);
		}
		ObjRoot.Clear();
		ObjRoot = null;
	}

}
