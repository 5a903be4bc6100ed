/*
 * Drives the role info window as a singleton, switching between the basic info, equipment and
 * skill sub-panels. Start hides the root and all four sub-panels, and SetShow later reopens the
 * root. ChangeState remembers the previous state and an optional next state, opens the chosen
 * sub-panel through its own singleton, closes the other two and checks the matching title tab.
 * MainFadeIn and MainFadeOut animate the root panel's scale and alpha together over about 0.3
 * seconds. ChangePanel swaps two sub-panels in a single step and then copies NextState into State.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoleInfoPanel : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so other scripts can reach the panel even while its GameObject is inactive
	/// after Start.
	/// </summary>
	public static RoleInfoPanel Instance = null;
    public UIPanel BasicInfoPanel;
    public UIPanel EquipmentPanel;
	public UIPanel SkillPanel;
	public UIPanel Panel4;


    /// <summary>
    /// Written by MainFadeIn when it finishes and by ChangePanel, and read only by the temp branch
    /// of ChangeState.
    /// </summary>
    private UIPanel CurrentPanel = null;

	/// <summary>
	/// ChangeState indexes entries 0, 1 and 2 for BasicInfo, Equipment and Skill, so at least three
	/// checkboxes must be assigned.
	/// </summary>
	public UICheckbox[] TitleLabel;
	public enum eState {
		None = 0,
		/// <summary>
		/// Ignore is the default for ChangeState's Next parameter and means "leave NextState as it
		/// is".
		/// </summary>
		Ignore = 1,
		MainFadeIn,
		MainFadeOut,
		Changing,
		BasicInfo,
		Equipment,
		Skill,
		temp,
		End
	};
	public eState State = eState.None;
	public eState BackupState = eState.None;
	public eState NextState = eState.None;

	public void SetShow(bool bValue) {
        // Comparing against activeSelf makes repeated calls with the same value do nothing. Open
        // runs after activation and Close runs before deactivation, so the sub-panel singletons
        // are handled while this object is still active.
        if (bValue == true && GetShow() == false) {
            gameObject.SetActive(bValue);
            Open();
        }
        else if(bValue == false && GetShow() == true){
            Close();
            gameObject.SetActive(bValue);
        }
    }
	public void Open(){
		LBTool.RefreshAttribute();
	}

	public void Close() {
		RoleInfoPanel_EquipmentPanel.Instance.Close ();
        RoleInfo_BasicInfoPanel.Instance.Close();
		RoleInfo_SkillGroup.Instance.Close();
	}

    public bool GetShow() {
        return gameObject.activeSelf;
    }

	void Awake() {
		Instance = this;
	}

	void Start () {
        // Start only runs once the object is first active, so this hides everything until
        // SetShow(true) is called.
        BasicInfoPanel.gameObject.SetActive(false);
        EquipmentPanel.gameObject.SetActive(false);
		SkillPanel.gameObject.SetActive(false);
		Panel4.gameObject.SetActive(false);
		this.gameObject.SetActive (false);
    }
	public void ChangeState(eState ste, eState Next = eState.Ignore) {
		// BackupState takes the old State before it is overwritten, even when the new state is the
		// same.
		BackupState = State;
		State = ste;
		if (Next != eState.Ignore) {
			NextState = Next;
		}

		if (State == eState.MainFadeIn) {
			// Basic info is opened at full alpha, the other panels are closed, and the fade starts
			// on the next frames. State is then overwritten with BasicInfo, so it never stays at
			// MainFadeIn. Unlike the BasicInfo branch, this path neither calls RefreshData nor
			// checks a title tab.
			RoleInfo_BasicInfoPanel.Instance.Open();
			BasicInfoPanel.alpha = 1.0f;
			RoleInfoPanel_EquipmentPanel.Instance.Close();
			RoleInfo_SkillGroup.Instance.Close();
			Panel4.gameObject.SetActive(false);
			StartCoroutine(MainFadeIn());
			State = eState.BasicInfo;
		} else if (State == eState.MainFadeOut) {
			
		}
		else if (State == eState.BasicInfo) {
			RoleInfoPanel_EquipmentPanel.Instance.Close();
			RoleInfo_SkillGroup.Instance.Close();
			RoleInfo_BasicInfoPanel.Instance.Open();
			RoleInfo_BasicInfoPanel.Instance.RefreshData(null);
			TitleLabel[0].isChecked = true;
		}
		else if (State == eState.Equipment) {
			RoleInfoPanel_EquipmentPanel.Instance.Open();
			RoleInfo_SkillGroup.Instance.Close();
			RoleInfo_BasicInfoPanel.Instance.Close();
			TitleLabel[1].isChecked = true;
		}
		else if (State == eState.Skill) {
			RoleInfoPanel_EquipmentPanel.Instance.Close();
			RoleInfo_SkillGroup.Instance.Open();
			RoleInfo_BasicInfoPanel.Instance.Close();
			TitleLabel[2].isChecked = true;
			// Walks SkillPanel/ListGroup/ScrollPanel/Grid/0/Grid/0 and simulates a click on that
			// first skill cell, so a skill is selected on entry. If any child name is missing,
			// FindChild returns null and the next call throws.
			Transform ListGroup1=SkillPanel.transform.FindChild("ListGroup");
			Transform ScrollPanel1=ListGroup1.FindChild("ScrollPanel");

			Transform SkillGroupClassList1=ScrollPanel1.FindChild("Grid");
			Transform SkillGroupClassElement=SkillGroupClassList1.FindChild("0");

			Transform SkillCellGrid1=SkillGroupClassElement.FindChild("Grid");
			Transform SkillCellGridElement=SkillCellGrid1.FindChild("0");
			RoleInfo_SkillCell RoleInfo_SkillCell1 =SkillCellGridElement.GetComponent<RoleInfo_SkillCell>();
			RoleInfo_SkillCell1.OnClick();
		}
		else if (State == eState.temp) {
			if (CurrentPanel == Panel4)
				return;
		}

	}

	private IEnumerator MainFadeIn() {
		UIPanel p = gameObject.GetComponent<UIPanel>();
		if (!p) {
			StopCoroutine("MainFadeIn");
			yield break;
		}

		// rate = 1/0.3 ≈ 3.33 per second. At 60 fps, deltaTime ≈ 0.0167, so nowTime rises by about
		// 0.056 a frame and the loop runs for about 18 frames while scale and alpha grow from 0
		// toward 1.
		float time = 0.3f;
		float nowTime = 0.0f;
		float rate = 1.0f / time;
		while (nowTime < 1.0f) {
			float nowA = nowTime;
			p.transform.localScale = new Vector3(nowA,nowA,1.0f);
			p.alpha = nowA;
			nowTime += Time.deltaTime * rate;

			yield return null;
		}
		// The last loop value is below 1, so scale and alpha are pinned to exactly 1 here.
		CurrentPanel = BasicInfoPanel;
		p.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		p.alpha = 1.0f;
	}

	private IEnumerator MainFadeOut() {
		UIPanel p = gameObject.GetComponent<UIPanel>();
		if (!p) {
			StopCoroutine("MainFadeIn");
			yield break;
		}
		
		float time = 0.3f;
		float nowTime = 0.0f;
		float rate = 1.0f / time;
		while (nowTime < 1.0f) {
			// Mirrors MainFadeIn with 1 - nowTime, so scale and alpha shrink from 1 toward 0 over
			// the same duration.
			float nowA = 1.0f - nowTime;
			p.transform.localScale = new Vector3(nowA,nowA,1.0f);
			p.alpha = nowA;
			nowTime += Time.deltaTime * rate;
			yield return null;
		}
		p.transform.localScale = new Vector3(0.0f,0.0f,1.0f);
		p.alpha = 0.0f;

        // The object is still active while the coroutine runs, so SetShow(false) takes its Close
        // path and then deactivates the window.
        SetShow(false);
	}

	private IEnumerator ChangePanel(UIPanel NowPanel, UIPanel NextPanel) {
		// Opens the incoming sub-panel before closing the outgoing one, and swaps their alphas
		// instantly. Every step runs synchronously inside StartCoroutine before the single yield.
		if (NextPanel.Equals(BasicInfoPanel)) {
			RoleInfo_BasicInfoPanel.Instance.Open();
		}
		else if (NextPanel.Equals(EquipmentPanel)) {
			RoleInfoPanel_EquipmentPanel.Instance.Open();
		}
		else if (NextPanel.Equals(SkillPanel)) {
			RoleInfo_SkillGroup.Instance.Open();
		}

		CurrentPanel = NextPanel;
		NowPanel.alpha = 0.0f;
		
		
		if (NowPanel.Equals(BasicInfoPanel)) {
			RoleInfo_BasicInfoPanel.Instance.Close();
		}
		else if (NowPanel.Equals(EquipmentPanel)) {
			RoleInfoPanel_EquipmentPanel.Instance.Close();
		}
		else if (NowPanel.Equals(SkillPanel)) {
			RoleInfo_SkillGroup.Instance.Close();
		}
		NextPanel.alpha = 1.0f;


		// Completes the transition by adopting the state that ChangeState stored in NextState.
		State = NextState;
		yield return null;
	}


	// Update is called once per frame
	void Update () {
	}
}
