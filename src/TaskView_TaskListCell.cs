/*
 * Fills one quest row from the quest template and the player's quest state, and opens the detail
 * panel when the row is selected.
 */
using UnityEngine;

public class TaskView_TaskListCell : MonoBehaviour
{
    public int ID;
    public UILabel Name;
    public UILabel Lv;
    public UILabel State;
    public UICheckbox self;
    public UICheckbox Trace;

    public void Reset(int id)
    {
        ID = id;
        // When the quest is missing from the player's quests or from the templates, only ID is set
        // and the row keeps its prefab texts.
        if (NetData.player.quest.ContainsKey(id) && XmlData.questTemplate.ContainsKey(id))
        {
            string sFlag = string.Empty;
            Color c = Color.white;


            if (XmlData.questTemplate[id].limit.ContainsKey(StateData.questLimitType.L_MINILEVEL))
            {
                // The level column shows the quest's minimum level limit, or stays empty when the
                // quest has none.
                Lv.text = string.Empty + XmlData.questTemplate[id].limit[StateData.questLimitType.L_MINILEVEL];
            }
            else
            {
                 Lv.text = string.Empty;
            }
            TaskLabelTool.GetTaskLable(XmlData.questTemplate[id].label, ref sFlag, ref c);
            Name.text = sFlag + " " + LBTool.GetLanguage( XmlData.questTemplate[id].name);
            Name.color = c;

            if (NetData.player.quest[id]==StateData.questState.CANDO) 
            {
                if (XmlData.npcTemplate.ContainsKey(XmlData.questTemplate[id].startNpc))
                {
                    // The [rrggbb]…[-] tags are NGUI color markup; a quest that can be taken shows
                    // its start NPC's name in green and hides the trace checkbox.
                    State.text ="[0fff0f]"+ LBTool.GetLanguage(XmlData.npcTemplate[XmlData.questTemplate[id].startNpc].name) + "[-]";
                }

                Trace.gameObject.SetActive(false);
            }
            else if(NetData.player.quest[id]==StateData.questState.DOING)
            {
                State.text = "[777777]"+LBTool.GetLanguage(-91140)+"[-]";
            }
            else if (NetData.player.quest[id] == StateData.questState.COMPLETE)
            {
                State.text = "[0fff0f]" + LBTool.GetLanguage(-91141) + "[-]";
            }
        }
    }

    void OnActivate(bool b)
    {
        if (b)
        {
            // The detail is refreshed before the state change so it holds this quest's content
            // when it fades in, and the focus ID is stored afterwards.
            TaskViewDetailPanel.Instance.Refresh(ID);

            TaskViewPanel.Instance.ChangeState(TaskViewPanel.eState.DetailFadeIn);
            
            TaskView_TaskList.Instance.nFocusQuestID = ID;
        }
    }
}
