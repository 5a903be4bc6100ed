/*
 * Controls the team window and decides which of its sub-panels to show. Showing it first checks
 * that function 14 is open, then shows the team list when the player has no team, or the team view
 * with its target labels when one exists. The two tabs switch between GameUITeam_Team and
 * GameUITeam_ChooseList, and only the leader sees the choose tab.
 */
using UnityEngine;

public class GameUITeam : MonoBehaviour
{
    private static GameUITeam mInstance = null;
    public static GameUITeam Instance
    {
        get
        {
            return GameUITeam.mInstance;
        }
    }

    public UICheckbox teamBox;
    public UICheckbox chooseBox;
    public UILabel targetLabel;
    public UILabel targetMapLabel;

    void Awake()
    {
        mInstance = this;
    }

    void Start()
    {
        SetShow(false);
    }

    public void SetShow(bool bValue)
    {
        if (bValue)
        {
            // If the check fails the method returns before the final SetActive, so the window
            // keeps its current active state.
            if(!LBTool.checkFunctionOpenLevel(14))return;

            // A teamID of 0 means the player is in no team.
            if (NetData.player.teamID == 0)
            {
                GameUITeam_TeamList.Instance.SetShow(true);
                GameUITeam_Team.Instance.transform.parent.gameObject.SetActive(false);
                GameUITeam_Team.Instance.SetShow(false);
                GameUITeam_ChooseList.Instance.SetShow(false);
            }
            else
            {
                GameUITeam_TeamList.Instance.SetShow(false);
                targetLabel.text = GetTarget();
                targetMapLabel.text = GetTargetMap();
                GameUITeam_Team.Instance.transform.parent.gameObject.SetActive(true);


                // If the team tab was unchecked it is checked and OnChoose0 shows the team view
                // and hides the choose list; otherwise only the team view is shown again.
                if (!teamBox.isChecked)
                {
                    teamBox.isChecked = true;
                    OnChoose0(true);
                }
                else
                {
                    GameUITeam_Team.Instance.SetShow(true);
                }


                chooseBox.gameObject.SetActive(LBTool.IsLeader());
            }
        }

        this.gameObject.SetActive(bValue);
    }

    public bool GetShow()
    {
        return this.gameObject.activeSelf;
    }


    
    public void ButtonExit()
    {
        GameUITeam_TeamList.Instance.StopInvoke();
        SetShow(false);
    }
    void OnChoose0(bool value)
    {
        if (value)
        {
            GameUITeam_Team.Instance.SetShow(true);
            GameUITeam_ChooseList.Instance.SetShow(false);
        }
    }
    void OnChoose1(bool value)
    {
        if (value)
        {
            GameUITeam_Team.Instance.SetShow(false);
            GameUITeam_ChooseList.Instance.SetShow(true);
        }
    }

    public string GetTarget()
    {
        // Both labels index XmlData.teamKey by the player's teamKey1; the map text then indexes
        // that entry's Value by teamKey2.
        return LBTool.GetLanguage(XmlData.teamKey[NetData.player.teamKey1].Key);
    }

    public string GetTargetMap()
    {
        return LBTool.GetLanguage(XmlData.teamKey[NetData.player.teamKey1].Value[NetData.player.teamKey2]);
    }


}
