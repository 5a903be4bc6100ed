/*
 * Shows the NPC panel's function button and sets its caption from the focused NPC's type.
 * NewNpcPanel.ChangeState calls Refresh on every state change, and the button appears only in
 * OpenDialog. Refresh also stores NpcType, which NewNpc_FunctionButtonControl dispatches on when
 * the button is clicked. For an ENEMY NPC, m_bShow records whether a kill action currently
 * applies.
 */
using UnityEngine;
using StateData;

public class NewNpc_FunctionButton : MonoBehaviour {
    public static NewNpc_FunctionButton Instance;
    public UILabel Title;
    public StateData.NpcType NpcType;
    XmlData.s_npcTemplate Data;
    public GameObject FinishAllBut;
    bool m_bShow;
    public void SetShow(bool bValue)
    {
        // For a focused ENEMY NPC the object is deactivated whatever bValue is, so Open cannot
        // show the button for such an NPC.
        if (XmlData.npcTemplate.ContainsKey(InputControl.focusID))
        {
            if (XmlData.npcTemplate[InputControl.focusID].type == StateData.NpcType.ENEMY)
            {
                gameObject.SetActive(false);
                return;
            }
        }
        gameObject.SetActive(bValue);       
    }
    public bool GetShow()
    {
        return gameObject.activeSelf; ;
    }
    public void Open()
    {
        SetShow(true);
    }
    public void Close()
    {
        SetShow(false);
    }
    public void Init()
    {

    }
    public void Clear()
    {

    }
    void ClearModel()
    {
    }
    void Awake()
    {
        Instance = this;
    }
	void Start () {
	
	}
	
	void Update () {
	
	}

    void LateUpdate()
    {
    }

    public bool mbShow
    {
        get { return m_bShow; }
        set { m_bShow = value; }
    }

    public void Refresh()
    {
        // Any state other than OpenDialog hides the button.
        if(NewNpcPanel.Instance.State!=NewNpcPanel.eState.OpenDialog)
        {
            Close();
            return;
        }
        // Activated before the switch so that the types keeping the button only need to set Title.
        SetShow(true);
        Data = XmlData.npcTemplate[InputControl.focusID];
        NpcType = Data.type;
        switch (Data.type)
        {
            // NORMAL and GATE NPCs have no function, so the button is hidden again right after
            // SetShow(true).
            case NpcType.NORMAL:
                {
                    Close();
                }
                break;
            case NpcType.SHOP:
                {
                    Title.text = LBTool.GetLanguage(-92011);
					Debug.Log("2");
                }
                break;
            case NpcType.GATE:
                {
                    Close();
                }
                break;
            case NpcType.LIVESKILL:
                {
                    Title.text = LBTool.GetLanguage(-92013);
                }
                break;
            case NpcType.STORAGE:
                {
                    Title.text = LBTool.GetLanguage(-92014);
                }
                break;
            case NpcType.UNION:
                {
                    Title.text = LBTool.GetLanguage(-92015);
                }
                break;
            case NpcType.MAIL:
                {
                    Title.text = LBTool.GetLanguage(-92009);
                }
                break;
            case NpcType.INFINITY:
                {
                    Title.text = LBTool.GetLanguage(-60034);
                }
                break;
            case NpcType.ENEMY:
                {
                    // On a Brave map the kill caption is set without any quest check. Elsewhere a
                    // bound quest must be held, DOING, of type killBoss and have at least one
                    // target, and the first such quest in bindTask order is taken.
                    int QuestID = -1;
                    if (XmlData.mapTemplate[NetData.player.sceneID].type == MapType.Brave)
                    {
                        Title.text = LBTool.GetLanguage(-92008);
                    }
                    else
                    {
                        if (XmlData.npcTemplate[InputControl.focusID].bindTask != null)
                        {
                            for (int i = 0; i < XmlData.npcTemplate[InputControl.focusID].bindTask.Count; i++)
                            {
                                int BindTaskID = XmlData.npcTemplate[InputControl.focusID].bindTask[i];
                                if (XmlData.questTemplate.ContainsKey(BindTaskID))
                                {
                                    if (NetData.player.quest.ContainsKey(BindTaskID))
                                    {
                                        if (NetData.player.quest[BindTaskID] == questState.DOING)
                                        {
                                            if (XmlData.questTemplate[BindTaskID].type == questType.killBoss)
                                            {
                                                if (XmlData.questTemplate[BindTaskID].target != null)
                                                {
                                                    if (XmlData.questTemplate[BindTaskID].target.Count > 0)
                                                    {
                                                        QuestID = BindTaskID;
                                                        m_bShow = true;
                                                        break;    
                                                    }
                                                }
                                            }
                                        }        
                                    }
                                }           
                            }
                        }
                        // With no qualifying quest, m_bShow is cleared and the button is hidden.
                        if (QuestID < 0)
                        {
                            m_bShow = false;
                            Close();
                            return;
                        }
                        
                        Title.text = LBTool.GetLanguage(-92008);
                    }
                }
                break;
            default:
                break;
        }
    }
}
