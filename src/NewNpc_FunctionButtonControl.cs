/*
 * Carries out the function button's action for the focused NPC. OnClick dispatches on the NpcType
 * that NewNpc_FunctionButton.Refresh stored, mostly closing the NPC panel and opening the shop,
 * skill, storage or mail UI, or entering the infinity battle. KillNpc is also reached from the
 * NewNpc_Control kill button. It sends a kill request for an ENEMY NPC after checking the map
 * type, the bound killBoss quest and the NPC's level and item limits.
 */
using UnityEngine;
using System.Collections.Generic;

using StateData;

public class NewNpc_FunctionButtonControl : MonoBehaviour
{
    public static NewNpc_FunctionButtonControl Instance;
    void Awake()
    {
        Instance = this;
    }
	void OnClick () {

        // NORMAL, GATE and UNION fall through without any action.
        switch (NewNpc_FunctionButton.Instance.NpcType)
        {
            case NpcType.NORMAL:
                break;
            case NpcType.SHOP:
                // Closes the NPC panel before posting the shop-open message.
                NewNpcPanel.Instance.Close();
                UIManager.AddMessage(UIManager.UIEvent.NpcShop_Open,0,0,true);
                break;
            case NpcType.GATE:
                break;
            case NpcType.LIVESKILL:
                GameUILiveSkillLearn.Instance.SetShow(true);
                NewNpcPanel.Instance.Close();
                break;
            case NpcType.STORAGE:
                NewNpcPanel.Instance.Close();
                StoragePanel.Instance.Open();
                break;
            case NpcType.UNION:
                break;
            case NpcType.MAIL:
                NewNpcPanel.Instance.Close();
                GameUIMail.Instance.SetShow(true);
                break;
            case NpcType.INFINITY:
                NewNpcPanel.Instance.Close();
                // The NPC panel closes in both cases. The battle is entered only when
                // InfinityCount is above zero; otherwise a head message is shown.
                if (NetData.player.InfinityCount > 0)
                {
                    NetWorkManager.Battle_InfinityEnter();    
                }
                else
                {
                    LBTool.ShowHeadInfo(LBTool.GetLanguage(-60035),false);
                }
                break;
            case NpcType.ENEMY:
                KillNpc();
                break;
            default:
                break;
        }	
	}
    public void KillNpc()
    {
        // Acts only when the focus is an NPC whose template type is ENEMY; anything else returns
        // without a message.
        if (InputControl.focus != null)
        {
            if (InputControl.focusType == gameType.NPC)
            {
                if (XmlData.npcTemplate[InputControl.focusID].type == NpcType.ENEMY)
                {
                    int QuestID = -1;
                    // On a Brave map the kill is sent straight away, skipping the quest and limit
                    // checks.
                    if (XmlData.mapTemplate[NetData.player.sceneID].type == MapType.Brave)
                    {
                        NetWorkManager.Npc_Kill(0, InputControl.focusID);
                        InputControl.FocusClear();
                        NewNpcPanel.Instance.Close();
                        return;
                    }
                    // Takes the first bound quest that the player holds in DOING state, is of type
                    // killBoss and has at least one target.
                    if (XmlData.npcTemplate[InputControl.focusID].bindTask != null)
                    {
                        for (int i = 0; i < XmlData.npcTemplate[InputControl.focusID].bindTask.Count; i++)
                        {
                            int BindTaskID = XmlData.npcTemplate[InputControl.focusID].bindTask[i];
                            if (XmlData.questTemplate.ContainsKey(BindTaskID))
                            {
                                //如果玩家有这个任务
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
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Without such a quest QuestID stays -1 and nothing is sent.
                    if (QuestID > 0)
                    {
                        if (!NetData.player.quest.ContainsKey(QuestID))
                        {
                            return;
                        }
                        questState tempState = NetData.player.quest[QuestID];
                        if (tempState != questState.DOING)
                        {
                            Debug.Log(tempState.ToString());
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }
                    // limitType and limitValue are read as parallel lists: entry i of one pairs
                    // with entry i of the other.
                    List<questLimitType> LimitTypeList = XmlData.npcTemplate[InputControl.focusID].limitType;                    
                    List<int> LimitValueList = XmlData.npcTemplate[InputControl.focusID].limitValue;
                    if (LimitTypeList.Count != 0)
                    {
                        // Checks run in list order. A level limit fails when the player's level is
                        // below the value: with a value of 30 and level 25, a message is shown and
                        // the kill stops. The first item limit decides the outcome on its own.
                        // Holding that item id sends the kill at once, without clearing the focus
                        // or closing the panel, and later entries are not checked; lacking it
                        // shows a message.
                        for (int i = 0; i < LimitTypeList.Count; i++)
                        {
                            if (LimitTypeList[i] == questLimitType.level)
                            {
                                if (NetData.player.level < LimitValueList[i])
                                {
                                    LBTool.ShowHeadInfo(LBTool.GetLanguage(-92062), false);
                                    return;
                                }
                            }
                            else if (LimitTypeList[i] == questLimitType.item)
                            {
                                for (short j = 0; j < NetData.player.bag.Count; j++)
                                {
                                    if (NetData.player.bag[j].itemid == LimitValueList[i])
                                    {
                                        NetWorkManager.Npc_Kill(0, InputControl.focusID);
                                        return;
                                    }
                                }
                                LBTool.ShowHeadInfo(LBTool.GetLanguage(-92062), false);
                                return;
                            }
                        }
                    }
                    // With every limit passed, or none set, the kill is sent, the focus is cleared
                    // and the NPC panel is closed.
                    NetWorkManager.Npc_Kill(0, InputControl.focusID);
                    InputControl.FocusClear();
                    NewNpcPanel.Instance.Close();
                    
                }
            }
        }
    }
}
