/*
 * Handles clicks on the task-view buttons, each tagged with an eID, by changing TaskViewPanel
 * state, giving up the focused quest or starting an auto-walk for it. The helpers map a quest id
 * to an NPC or scene id from the quest template according to the player's quest state. They return
 * -1 when the player does not hold the quest or its state is not handled.
 */
using UnityEngine;

public class TaskViewControl : MonoBehaviour {

    public enum eID { Exit = 0, MainViewTrace = 1, Trace = 2, DetailExit = 3, GiveUp = 4, Walk = 5 };

    public eID ID;

    void Start()
    {

    }

    void Update()
    {
    }

    void OnClick()
    {
        switch (ID)
        {
            case eID.Exit:
                TaskViewPanel.Instance.ChangeState(TaskViewPanel.eState.ListFadeOut);
                break;

            // MainViewTrace does nothing here, and Trace has no case at all, so it does nothing
            // either.
            case eID.MainViewTrace:

                break;

            case eID.DetailExit:
                TaskViewPanel.Instance.ChangeState(TaskViewPanel.eState.DetailFadeOut);

                break;

            case eID.GiveUp:
                // Fades the detail out, sends the delete for the focused quest, then refreshes the
                // list.
                TaskViewPanel.Instance.ChangeState(TaskViewPanel.eState.DetailFadeOut);
                NetWorkManager.Send_Quest_Delete(TaskView_TaskList.Instance.nFocusQuestID);
                TaskView_TaskList.Instance.RefreshTaskList(1);
                break;
            case eID.Walk:
                // Trace现在使用自动寻路,执行查询动作
                int nPosX   = -1;
                int nPosY   = -1;
                StateData.gameType mapType = StateData.gameType.NONE;
                // nPosX and nPosY start at -1 and mapType at NONE; GetAutoWalkInfo fills them by
                // reference for the focused quest.
                UIDataShare.GetAutoWalkInfo(TaskView_TaskList.Instance.nFocusQuestID,ref nPosX, ref nPosY,ref mapType);
                
                // Y is passed before X; the list fades out only when StartAutoWalk returns true.
                if(UIDataShare.StartAutoWalk(nPosY, nPosX , mapType,TaskView_TaskList.Instance.nFocusQuestID))
                {
                    TaskViewPanel.Instance.ChangeState(TaskViewPanel.eState.ListFadeOut);
                }

                break;
        }
    }

    private int GetNpcID(int nTaskID)
    {
        // A quest the player does not hold logs its id and returns -1.
        if (false == NetData.player.quest.ContainsKey(nTaskID))
        {
            Debug.Log("can't find " + nTaskID + " in NetData.player.quest");
            return -1;
        }
        
        int nNpcID = 0;

        var questState = NetData.player.quest[nTaskID];
        
        // CANDO gives the start NPC, COMPLETE the end NPC, DOING 0, and any other state -1.
        switch (questState)
        {
            case StateData.questState.CANDO:
                nNpcID = XmlData.questTemplate[nTaskID].startNpc;
                break;
            case StateData.questState.COMPLETE:
                nNpcID = XmlData.questTemplate[nTaskID].endNpc;
                break;
            case StateData.questState.DOING:
                nNpcID = 0;
                break;
            default:
                nNpcID = -1;
                break;
        }
        
        return nNpcID;
    }

    public int GetSceneID(int nTaskID)
	{
        if (false == NetData.player.quest.ContainsKey(nTaskID))
        {
            Debug.Log("can't find " + nTaskID + " in NetData.player.quest");
            return -1;
        }
        

        int nSceneID = 0;

        var questState = NetData.player.quest[nTaskID];

        switch (questState)
        {
            case StateData.questState.CANDO:
                nSceneID = XmlData.questTemplate[nTaskID].startNpcScene;
                break;
            case StateData.questState.COMPLETE:
                nSceneID = XmlData.questTemplate[nTaskID].endNpcScene;
                break;
            case StateData.questState.DOING:

                // For a quest in progress, the scene comes from the first target not yet reached
                // (now < max). Example: targets at 5/5 and 2/4 with scene 7 give 7; with no
                // targets, or all of them reached, the result stays 0.
                var questTargets = XmlData.questTemplate[nTaskID].target;
                int nSize = questTargets.Count;
                if (0 == nSize)
                {
                    nSceneID = 0;
                }
                else
                {
                    for (int i = 0; i < nSize; i++)
                    {
                        if (questTargets[i].now >= questTargets[i].max)
                        {
                            continue;
                        }
                        else
                        {
                            nSceneID = questTargets[i].scene;
                            break;      // 找到了需要参考的目标
                        }
                    }
                }
                
                
                break;
            default:
                nSceneID = -1;
                break;
        }

        return nSceneID;
	}
}
