/*
 * Plays an NPC's greeting and quest conversations in the NPC panel. Refresh shows the greeting and
 * requests the NPC's large portrait, which arrives later through the Refresh_Texture event handled
 * by RefreshNpcAvatarTex. StartTaskDialog picks a TaskState from the player's quest state, loads
 * TalkList from the matching quest text and moves the panel to Dialog. Each SetNextDialog call
 * then shows one line on the NPC or player side, and SetDialogEnd turns the result into task
 * details, a quest target update or closing the panel. NowStep, TalkList, TaskID and pTask are
 * shared across these calls, so StartTaskDialog has to run before the other two.
 */
using UnityEngine;
using System.Collections.Generic;
using StateData;

public class NewNpc_Dialog : MonoBehaviour
{
    public enum eTaskState
    {
        Capable,        //可领状态 系统提示
        NpcTalk,        //NPC对话 
        Doing,          //过程状态 系统提示
        Complete,       //完成任务 系统提示
        Unknown,
    };
    /// <summary>
    /// Factor applied to both portraits after MakePixelPerfect.
    /// </summary>
    public const float ScaleRatio = 2.2f; 
    public static NewNpc_Dialog Instance;
    public UITexture NpcAvatarTex;
    public UITexture PlayerAvatarTex;
    private string NowNpcAvatarTexName;
    public GameObject PlayerAvaGroup;
    public GameObject NpcAvaGroup;
    public UILabel DialogText;
    public UILabel NpcName;
    public UILabel PlayerName;
    private int TaskID;
    public eTaskState TaskState;
    public List<string> TalkList;
    private int NowStep = 0;
    /// <summary>
    /// 1 while the NPC speaks the current line, 2 while the player does, and 0 before any line.
    /// </summary>
    private int bNpc = 0;
    private XmlData.s_questTemplate pTask;
    public UILabel Tip;
    public void SetShow(bool bValue)
    {
        if (bValue == true && GetShow() == false)
        {
            gameObject.SetActive(bValue);
            Init();
        }
        else if (bValue == false && GetShow() == true)
        {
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

    }
    public void Clear()
    {
        TalkList.Clear();
    }
    void ClearModel()
    {
    }
    void Awake()
    {
        Instance = this;
        // Registered in Awake so portrait textures delivered at any later time reach
        // RefreshNpcAvatarTex.
        UIManager.AddEvent(UIManager.UIEvent.Refresh_Texture, new UIManager.eventHandler(RefreshNpcAvatarTex));
    }
    public void Refresh()
    {
        XmlData.s_npcTemplate xmlData = NewNpcPanel.Instance.NpcXmlData;
        NpcData data = NewNpcPanel.Instance.NpcData;
        if (NewNpcPanel.Instance.State == NewNpcPanel.eState.OpenDialog)
        {
            SetShow(true);
            NpcName.text = LBTool.GetLanguage(xmlData.title) + " " + LBTool.GetLanguage(xmlData.name);
            PlayerName.text = NetData.player.name;
            DialogText.text = UIDataShare.CheckSpecialString(LBTool.GetLanguage(xmlData.talk));
            PlayerAvaGroup.SetActive(false);
            NpcAvaGroup.SetActive(true);
            if (xmlData.bigicon != null)
            {
                NowNpcAvatarTexName = xmlData.bigicon;
                DownloadManager.AddDown(NowNpcAvatarTexName, gameType.Icon, instanceState.Global);
                // The portrait is scaled to zero until its texture arrives. The requested name is
                // kept so RefreshNpcAvatarTex can match the delivered texture.
                NpcAvatarTex.transform.localScale = new Vector3(0, 0, 1);
            }
            Tip.gameObject.SetActive(false);
        }
        PlayerAvatarTex.mainTexture = (Texture2D)DownloadManager.roleHalf.mainAsset;
        PlayerAvatarTex.MakePixelPerfect();
        PlayerAvatarTex.transform.localScale = PlayerAvatarTex.transform.localScale * ScaleRatio;
    }
    public void RefreshNpcAvatarTex(Message msg = null)
    {
        if (msg == null)
        {
            return;
        }
        if (msg.obj == null)
        {
            return;
        }
        Texture2D tempTex = (Texture2D)msg.obj;
        if (tempTex != null)
        {
            // A delivered texture is taken only when no portrait is set yet and its name equals
            // the requested bigicon; other textures from the same event are ignored.
            if (NpcAvatarTex.mainTexture == null)
            {
                if (NowNpcAvatarTexName != null)
                {
                    if (tempTex.name.Equals(NowNpcAvatarTexName))
                    {
                       
                        NpcAvatarTex.mainTexture = tempTex;
                        NpcAvatarTex.MakePixelPerfect();
                        NpcAvatarTex.transform.localScale = NpcAvatarTex.transform.localScale * ScaleRatio;

                    }
                }
            }
        }
        // Runs on every event once a portrait exists, including right after it is set.
        // MakePixelPerfect resets the scale to the texture's pixel size first, so a 100-pixel
        // texture ends at 220 each time instead of growing.
        if (NpcAvatarTex.mainTexture != null)
        {
            NpcAvatarTex.MakePixelPerfect();
                 NpcAvatarTex.transform.localScale = NpcAvatarTex.transform.localScale*ScaleRatio ;
            
        }
    }
    public void StartTaskDialog(int id)
    {
        TaskID = id;
        int NpcDialogIndex = 0;
        if (!XmlData.questTemplate.ContainsKey(id))
        {
            NewNpcPanel.Instance.Close();
            return;
        }
        Tip.gameObject.SetActive(true);
        pTask = XmlData.questTemplate[id];
        // A quest in progress stays Doing unless it is an npcTalk quest with a target that is this
        // NPC and not yet done (now == 0). That case becomes NpcTalk and remembers the target's
        // index.
        if (NetData.player.quest.ContainsKey(id))
        {
            if (NetData.player.quest[id] == questState.DOING)
            {
                TaskState = eTaskState.Doing;
                if (pTask.type == questType.npcTalk)
                {
                    for (int i = 0; i < pTask.target.Count; i++)
                    {
                        if (pTask.target[i].id == InputControl.focusID)
                        {
                            if (pTask.target[i].now == 0)
                            {
                                TaskState = eTaskState.NpcTalk;
                                NpcDialogIndex = i;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // A non-npcTalk quest in progress skips the conversation: it shows the quest
                    // detail and about text and returns without changing the panel state.
                    NewNpc_TaskDetail.Instance.Refresh(id);
                    DialogText.text = UIDataShare.CheckSpecialString(LBTool.GetLanguage(pTask.about));
                    return;
                }
            }
            else if (NetData.player.quest[id] == questState.COMPLETE)
            {
                TaskState = eTaskState.Complete;
            }
            else if (NetData.player.quest[id] == questState.CANDO)
            {
                TaskState = eTaskState.Capable;
            }
        }
        else
        {
            // A quest the player does not hold yet is treated as Capable.
            TaskState = eTaskState.Capable;
        }
        NowStep = 0;
        bNpc = 0;
        NpcName.text = LBTool.GetLanguage(XmlData.npcTemplate[InputControl.focusID].name);
        DialogText.text = string.Empty;
        if (TaskState == eTaskState.Capable)
        {
            TalkList = UIDataShare.SplitStringWithChar(LBTool.GetLanguage(pTask.startTalk), '|');
        }
        else if (TaskState == eTaskState.Complete)
        {
            TalkList = UIDataShare.SplitStringWithChar(LBTool.GetLanguage(pTask.endTalk), '|');
            
        }
        else if(TaskState == eTaskState.NpcTalk)
        {
            string NpcTalk = LBTool.GetLanguage(pTask.middleTalk);
            // middleTalk holds one section per target, separated by '\\', and a single section
            // serves every target. For example "a|b\c" with NpcDialogIndex 1 gives TalkList ["c"].
            List<string> NpcDialogList = UIDataShare.SplitStringWithChar(NpcTalk, '\\');
            if (NpcDialogList.Count == 1)
            {
                TalkList = UIDataShare.SplitStringWithChar(NpcDialogList[0], '|');
            }
            else
            {
                TalkList = UIDataShare.SplitStringWithChar(NpcDialogList[NpcDialogIndex], '|');
            }
        }
        // With no lines to play, a quest not under way returns and the panel state is left unchanged.
        if (TaskState != eTaskState.Doing && TalkList == null)
        {
            return;
        }
        if (TaskState != eTaskState.Doing && TalkList.Count == 0)
        {
            return;
        }
        // Passes through Dialog so its child panels close. Doing then moves on to this quest's
        // TaskDetail, which leaves BackupState at Dialog.
        NewNpcPanel.Instance.ChangeState(NewNpcPanel.eState.Dialog);
        if (TaskState==eTaskState.Doing)
        {
            NewNpc_TaskDetail.Instance.Refresh(TaskID);
            DialogText.text = UIDataShare.CheckSpecialString(LBTool.GetLanguage(pTask.about));
        }
        else
        {
            SetNextDialog();
        }
    }
    public bool SetNextDialog()
    {
        bool bDialogEnd = false;
        // True means no line was shown: being past the end, or meeting a null or empty entry,
        // stops the dialog early.
        if (NowStep >= TalkList.Count)
        {
            bDialogEnd = true;
            return bDialogEnd;
        }
        string sTemp = TalkList[NowStep];
        string sDialogText = null;
        if (sTemp == null)
        {
            bDialogEnd = true;
            return bDialogEnd;
        }
        if (sTemp.Equals(string.Empty))
        {
            bDialogEnd = true;
            return bDialogEnd;
        }
        char[] charArray = sTemp.ToCharArray();
        // A leading '#' marks a player line, and only the text between the first and second '#' is
        // shown, so "#Hi" shows "Hi" on the player side. Any other line is the NPC's.
        if (charArray[0].Equals('#'))
        {
            bNpc = 2;
            sDialogText = sTemp.Split('#')[1];
        }
        else
        {
            bNpc = 1;
            sDialogText = sTemp;
        }
        sDialogText = UIDataShare.CheckSpecialString(sDialogText);
        if (bNpc == 1)
        {
            NpcAvaGroup.SetActive(true);
            PlayerAvaGroup.SetActive(false);
            DialogText.text = sDialogText;
        }
        else if (bNpc == 2)
        {
            NpcAvaGroup.SetActive(false);
            PlayerAvaGroup.SetActive(true);
            DialogText.text = sDialogText;
        }
        // The step advances only after a line is shown.
        NowStep++;
        return bDialogEnd;
    }
    public void SetDialogEnd()
    {
        Tip.gameObject.SetActive(false);
        // Capable and Complete move to TaskDetail, which shows the accept or finish button
        // together with the quest's about text.
        if (TaskState == eTaskState.Capable || TaskState == eTaskState.Complete)
        {
            NewNpcPanel.Instance.ChangeState(NewNpcPanel.eState.TaskDetail);
            NpcAvaGroup.SetActive(true);
            PlayerAvaGroup.SetActive(false);
            DialogText.text = UIDataShare.CheckSpecialString(LBTool.GetLanguage(XmlData.questTemplate[TaskID].about));
            NewNpc_TaskDetail.Instance.Refresh(TaskID);
        }
        else if (TaskState == eTaskState.Doing)
        {
            NewNpcPanel.Instance.Close();
        }
        else if (TaskState == eTaskState.NpcTalk && pTask.type == questType.npcTalk)
        {
            // Marks only the first target that is this NPC and still has now == 0, then closes. If
            // no target matches, the panel stays open.
            for (byte i = 0; i < pTask.target.Count; i++)
            {
                if (pTask.target[i].id == InputControl.focusID)
                {
                    if (pTask.target[i].now == 0)
                    {
                        NetWorkManager.Send_Quest_Set(TaskID, i);
                        NewNpcPanel.Instance.Close();
                        break;
                    }
                }
            }
        }
    }
}
