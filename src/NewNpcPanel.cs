/*
 * Drives the NPC interaction panel as a small state machine over eState. Opening triggers a guide
 * step, then Init calls Refresh, which reloads the focused NPC's template and network data and
 * enters OpenDialog. ChangeState then switches the three bottom buttons and opens or closes the
 * dialog, task list, task detail and function button children to match. Closing clears those
 * children and restores MainPanel and the small chat bar that OpenDialog hid. The two bulk actions
 * build quest lists from player and NPC quest data, send them in one request and close the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using StateData;

public class NewNpcPanel : MonoBehaviour
{
    public enum eState
    {
        None,
        OpenDialog,
        Dialog,
        TaskDetail,
        Ignore,
    };
    public static NewNpcPanel Instance;
    public eState State;
    public eState BackupState;
    public eState NextState;
    public XmlData.s_npcTemplate NpcXmlData;
    public NpcData NpcData;
    public GameObject ReciveAllBut;
    public GameObject FinishAllBut;
    public GameObject GetOrFinishBut;
    public UILabel ReciveAllText;
    public UILabel FinishAllText;
    public UILabel GetOrFinishText;
    public void SetShow(bool bValue)
    {
        // The guide step fires before activation, and only on a hidden-to-shown change.
        if (bValue == true && GetShow() == false)
        {
            GuidePanel.Instance.TriggerStep();
            gameObject.SetActive(bValue);
            Init();
        }
        else if (bValue == false && GetShow() == true)
        {
            // Clear undoes what ChangeState(OpenDialog) hid, so MainPanel and the chat bar come
            // back whenever the panel closes.
            Clear();
            gameObject.SetActive(bValue);
        }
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
        Refresh();
    }
    public void Clear()
    {
        NewNpc_Dialog.Instance.Clear();
        NewNpc_TaskList.Instance.Clear();
        NewNpc_TaskDetail.Instance.Clear();
        MainPanel.Instance.SetShow(true);
        if (GameUISmallChatBar.Instance != null)
        {
            GameUISmallChatBar.Instance.SetShow(true);
        }
    }
    void ClearModel()
    {
    }
    void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// Closing here keeps the panel hidden until Open is called; the button captions are set once.
    /// </summary>
    void Start()
    {
        Close();
        ReciveAllText.text = LBTool.GetLanguage(-92290);
        FinishAllText.text = LBTool.GetLanguage(-92291);
        GetOrFinishText.text = LBTool.GetLanguage(-92294);
    }
    void Update()
    {

    }
    void LateUpdate()
    {
    }

    public void ChangeState(eState ste,eState Next=eState.Ignore)
    {
        // The previous State is saved first. NextState changes only when Next is given, because
        // the default Ignore leaves it as it is.
        BackupState = State;
        State = ste;
        if(Next!=eState.Ignore)
        {
            NextState = Next;
        }
        // The function button is refreshed after State is set, so it reads the new state and hides
        // itself for any state but OpenDialog.
        NewNpc_FunctionButton.Instance.Refresh();
        if (ste == eState.OpenDialog)
        {
            ReciveAllBut.SetActive(true);
            FinishAllBut.SetActive(true);
            GetOrFinishBut.SetActive(false);
            NewNpc_Dialog.Instance.Refresh();
            NewNpc_TaskList.Instance.Refresh();
            MainPanel.Instance.SetShow(false);
            NewNpc_TaskDetail.Instance.Close();
            if (GameUISmallChatBar.Instance != null)
            {
                GameUISmallChatBar.Instance.SetShow(false);
            }
        }
        else if (ste == eState.Dialog)
        {
            ReciveAllBut.SetActive(false);
            FinishAllBut.SetActive(false);
            GetOrFinishBut.SetActive(false);
            NewNpc_TaskList.Instance.Close();
            NewNpc_FunctionButton.Instance.Close();
            NewNpc_TaskDetail.Instance.Close();
        }
        else if (ste == eState.TaskDetail)
        {
            ReciveAllBut.SetActive(false);
            FinishAllBut.SetActive(false);
            GetOrFinishBut.SetActive(true);
            NewNpc_TaskList.Instance.Close();
            NewNpc_FunctionButton.Instance.Close();
            NewNpc_TaskDetail.Instance.Open();
        }
    }
    public void Refresh()
    {
        // Every opening restarts from None, so states from an earlier NPC do not carry over; both
        // lookups are keyed by InputControl.focusID.
        State = eState.None;
        BackupState = eState.None;
        NextState = eState.None;
        NpcXmlData = XmlData.npcTemplate[InputControl.focusID];
        NpcData = NetData.ND[InputControl.focusID];
        ChangeState(eState.OpenDialog);
    }

    public void ReciveAllCapableTask()
    {
        List<int> QuestList = new List<int>();
        List<int> NpcIDList = new List<int>();
        // Collects quests the player can take (CANDO) whose startNpc is the focused NPC. NpcIDList
        // gets the same focus id for each entry, so the two lists stay index-aligned, and the
        // request is sent even when both are empty.
        foreach (int i in NetData.player.quest.Keys)
        {
            if (XmlData.questTemplate.ContainsKey(i) &&
                NetData.player.quest[i] == questState.CANDO)
            {
                if (XmlData.questTemplate[i].startNpc == InputControl.focusID)
                {
                    QuestList.Add(i);
                    NpcIDList.Add(InputControl.focusID);
                }
            }
        }
        NetWorkManager.Send_Quest_Receive(QuestList, NpcIDList);
        Close();
    }

    public void FinishAllCompletedTask()
    {
        // First pass: for the NPC's CANDO npcTalk quests started in the current scene, each target
        // that is this NPC and still has now == 0 is marked by its index j.
        foreach (int i in this.NpcData.questList.Keys)
        {
            if (XmlData.questTemplate.ContainsKey(i))
            {
                XmlData.s_questTemplate temp = XmlData.questTemplate[i];
                if (this.NpcData.questList[i] == questState.CANDO
                    && temp.startNpcScene == NetData.player.sceneID && temp.type == questType.npcTalk)
                {
                    for (byte j = 0; j < temp.target.Count; j++)
                    {
                        if (temp.target[j].id == InputControl.focusID)
                        {
                            if (temp.target[j].now == 0)
                            {
                                NetWorkManager.Send_Quest_Set(i, j);
                            }
                        }
                    }
                }
            }

        }
        List<int> QuestList = new List<int>();
        List<int> ItemIndexList = new List<int>();
        // Second pass: gathers COMPLETE quests whose endNpcScene is the current scene; only the
        // scene is compared, not the end NPC.
        foreach (int i in NetData.player.quest.Keys)
        {
            if (NetData.player.quest[i] == questState.COMPLETE &&
                XmlData.questTemplate.ContainsKey(i))
            {
                if (XmlData.questTemplate[i].endNpcScene == NetData.player.sceneID)
                {
                    if (XmlData.questTemplate[i].label != questLabel.transfer)
                    {
                        List<int> rewardBagItemIndex = new List<int>();
                        List<int> rewardItemCount = new List<int>();
                        List<int> rewardChooseItemCount = new List<int>();
                        rewardType Result = UIDataShare.GetQuestRewardInfo(i, ref rewardBagItemIndex, ref rewardItemCount, ref rewardChooseItemCount);
                        // All adds the single reward's bag index, or 0 when there are zero or
                        // several. NoChoose adds 0, and any other result leaves the quest out, so
                        // QuestList and ItemIndexList stay index-aligned.
                        if (Result == rewardType.All)
                        {
                            QuestList.Add(i);
                            if (rewardBagItemIndex.Count != 1)
                            {
                                ItemIndexList.Add(0);
                            }
                            else
                            {
                                // Reads the only reward index of this quest.
                                ItemIndexList.Add(rewardBagItemIndex[0]);
                            }
                        }
                        else if (Result == rewardType.NoChoose)
                        {
                            QuestList.Add(i);
                            ItemIndexList.Add(0);
                        }
                    }
                    else
                    {
                        // A transfer-labelled quest is left out of the request and raises a head
                        // message, once for each such quest.
                        LBTool.ShowHeadInfo("转职任务无法一键完成",false);
                    }
                }
            }
        }
        NetWorkManager.Send_Quest_Finish(QuestList, ItemIndexList);
        Close();
    }
    public void GoToGroceryShop(GameObject obj)
    {
        SetShow(false);
        StorePanel.Instance.SetShow(true);
    }
    public void TestBtnProcess(GameObject obj)
    {
        Debug.Log("--------------------------------------------");
    }
    public void OnCloseProcess(GameObject obj)
    {
        SetShow(false);
    }
}
