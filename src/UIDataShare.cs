/*
 * Provides static helpers and extension methods for an NGUI-based game client: setting label text,
 * building and updating numbers drawn as one sprite per digit, formatting quest names, quest
 * target lines and reward lists, choosing auto-walk destinations, checking battle commands,
 * expanding text tokens, parsing date and time strings and converting server times. The digit
 * helpers GetDigiCount and GetDigiNum feed both CreatTexNum, which builds a centered digit row,
 * and RefreshTexNum, which later updates that row in place. GetAutoWalkInfo chooses a scene, id
 * and target type for a quest, often through TaskTarget_Monster_or_Npc, and StartAutoWalk turns
 * such a result into movement. Nearly everything reads the shared XmlData templates and NetData
 * player state; GetAutoWalkInfo also writes InputControl.focusTask and may open UI panels.
 * currentTimeMillis and SeverTime share the Jan1st1970 reference instant.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public static class UIDataShare
{
    #region commom

    /// <summary>
    /// Reference instant for both time helpers; it is set to hour 8 UTC rather than midnight, so
    /// every millisecond count here is measured from a point 8 × 3,600,000 = 28,800,000 ms after
    /// the Unix epoch.
    /// </summary>
    static DateTime Jan1st1970 = new DateTime(1970, 1, 1,8,0 , 0, DateTimeKind.Utc);

    /// <summary>
    /// Leaves the label untouched when either argument is null, so a missing string never blanks
    /// existing text; an empty string is still written.
    /// </summary>
    public static void SetText(this UILabel lb, string str)
    {
        if(lb == null || str == null)
        {
            return;
        }
        lb.text = str;
    }

    /// <summary>
    /// Looks up the id through LBTool.GetLanguage and keeps the label's current text when the
    /// lookup gives null.
    /// </summary>
    public static void SetText(this UILabel lb, int id)
    {
        if(lb == null)
        {
            return;
        }
        string str = LBTool.GetLanguage(id);
        if(str == null)
        {
            return;
        }
        lb.text = str;
    }

    /// <summary>
    /// 重新绘制显示数字
    /// </summary>
    /// <param name="obj"> 已经存在的数字GameObject </param>
    /// <param name="num"> 要设置的数字 </param>
    /// <param name="oldnum"> 已经存在的数字 </param>
    public static GameObject RefreshTexNum(this GameObject obj, int num, int oldnum)
    {
        // When the value is unchanged, nothing is rebuilt, not even the sprite names, so the
        // caller must pass the value the row really shows as oldnum.
        if (num == oldnum)
        {
            return obj;
        }

        // The sprite count is adjusted by comparing digit counts, not by counting the existing
        // children; this only works if the row currently holds exactly GetDigiCount(oldnum) digit
        // sprites. GetDigiCount drops the sign, so a minus is never drawn.
        int newCount = GetDigiCount(num);
        int oldCount = GetDigiCount(oldnum);

        // The first child sprite serves both as the template for new digits and as the source of
        // the sprite-name prefix below.
        UISprite[] spr = obj.GetComponentsInChildren<UISprite>();
        if(spr[0] == null)
        {
            return obj;
        }

        if (newCount == oldCount)
        {
            
        }
        else if (newCount > oldCount)
        {
            // Example: going from 99 to 100 raises the count from 2 to 3, so one clone of the
            // first sprite is made and parented under obj; the digit it shows is set in the loop
            // further down.
            int MoreOne = newCount - oldCount;
            for (int i = 0; i < MoreOne; i++)
            {
                UISprite tempsp = UnityEngine.Object.Instantiate(spr[0]) as UISprite;
                tempsp.transform.parent = obj.transform;
            }
        }
        else if (newCount < oldCount)
        {
            // Removes surplus sprites from the front of the array. DestroyImmediate is used
            // because a deferred Destroy would leave the objects in place until the end of the
            // frame, and the GetComponentsInChildren call that follows would still return them.
            int LessOne = oldCount - newCount;
            for (int i = 0; i < LessOne; i++)
            {
                UnityEngine.Object.DestroyImmediate(spr[i].gameObject);
                spr[i] = null;
            }   
        }

        // Fetches the sprites again so the array matches the children after clones were added or
        // sprites removed.
        spr = obj.GetComponentsInChildren<UISprite>();
        if (spr[0] == null)
        {
            return obj; 
        }

        List<UISprite> spList = new List<UISprite>();
        List<float> SprSizeX = new List<float>();
        spList.Clear();
        // Drops the last character of the first sprite's name to recover the atlas prefix,
        // assuming the name ends in a single digit; for example a name of prefix plus 7 gives the
        // prefix back, and prefix plus each digit is then set below.
        string sprName = spr[0].spriteName.Substring(0, spr[0].spriteName.Length - 1);

        float AllScaleX = 0;
        // Passing newCount keeps the digit list the same length as the sprite row.
        List<int> BitArray = GetDigiNum(num, newCount);

        // Each sprite gets its digit, is resized by MakePixelPerfect, and its localScale.x is
        // recorded as its width for the layout pass.
        for (int i = 0; i < newCount; i++)
        {
            spList.Add(spr[i]);
            spr[i].spriteName = sprName + BitArray[i];
            spr[i].MakePixelPerfect();
            SprSizeX.Add(spr[i].transform.localScale.x);
            AllScaleX += spr[i].transform.localScale.x;
        }

        // Lays the digits out left to right starting at minus half the total width, so the row is
        // centered on obj. Example: widths 20, 20 and 30 give a total of 70 and x positions of
        // -35, -15 and 5.
        float BeginPos = -AllScaleX / 2;
        for (int i = 0; i < newCount; i++)
        {
            spList[i].transform.localPosition = new Vector3(BeginPos, 0, 0);
            BeginPos = BeginPos + SprSizeX[i];
        }

        // Puts obj and its children on layer 11, so clones end up on the same layer as the rest of
        // the row.
        LBTool.SetLayer(obj.transform, 11);

        return obj; 
    }


    /// <summary>
    /// Builds a new parent GameObject named TexNum with one child sprite per decimal digit of num,
    /// centered around its origin, and returns the digit count and the digits most significant
    /// first through the ref parameters. Sprite is the name prefix that each digit is appended to.
    /// A negative num is drawn without its sign.
    /// </summary>
    public static GameObject CreatTexNum(int num,GameObject AtlasPrefab, string Sprite,ref int BitCount,ref List<int> BitArray)
    {
        GameObject texObj = null;

        // A null atlas prefab or sprite prefix is only logged; execution continues, and the
        // Instantiate and GetComponent steps below then decide the outcome.
        if(AtlasPrefab == null || Sprite == null)
        {
            Debug.Log("Null Atlas or Sprite");
        }
        BitCount = 1;
        BitArray = null;
        int newNum = num;
        // Negates a negative value before counting and splitting, so -42 produces the same two
        // sprites as 42.
        if(newNum < 0)
        {
            newNum = -newNum;
        }
        BitCount = GetDigiCount(newNum);
        BitArray = GetDigiNum(newNum, BitCount);

        texObj = new GameObject("TexNum");
        float AllScaleX = 0;
        List<float> SprSizeX = new List<float>();
        SprSizeX.Clear();
        List<UISprite> spList = new List<UISprite>();
        spList.Clear();


        for (int i = 0; i < BitCount; i++)
        {
            // Each digit is a fresh copy of the atlas prefab. When Instantiate gives null, the
            // method returns null at once, and any TexNum object and digits made so far stay in
            // the scene.
            GameObject singlenum = UnityEngine.Object.Instantiate(AtlasPrefab) as GameObject;
            if (singlenum == null)
            {
                return null;
            }
            singlenum.name = "Obj";
            singlenum.transform.parent = texObj.transform;
            // Resets scale and position after parenting so the digit starts from a known state;
            // MakePixelPerfect then sets the size that is summed as its width.
            singlenum.transform.localScale = Vector3.one;
            singlenum.transform.localPosition = Vector3.zero;
            UISprite sp = singlenum.GetComponent<UISprite>();
            sp.spriteName = Sprite + BitArray[i];
            sp.MakePixelPerfect();
            AllScaleX += sp.transform.localScale.x;
            SprSizeX.Add(sp.transform.localScale.x);
            spList.Add(sp);
        }

        // Uses the same centering layout as RefreshTexNum: start at minus half the summed widths
        // and advance by each digit's width.
        float BeginPos = -(AllScaleX / 2);
        for (int i = 0; i < BitCount; i++)
        {
            UISprite sp = spList[i];
            sp.transform.localPosition = new Vector3(BeginPos, 0, 0);
            BeginPos = BeginPos + SprSizeX[i];
        }

        LBTool.SetLayer(texObj.transform, 11);
        return texObj;
    }

    /// <summary>
    /// returnBit[0] 为最高位
    /// </summary>
    /// <param name="n"> 要转换整数 </param>
    /// <param name="DigiCount"> 位数， -1示自动计算 </param>
    /// <returns></returns>
    public static List<int> GetDigiNum(int n, int DigiCount = -1)
    {
        // Returns the digits most significant first. Negative input is treated as its absolute
        // value, and zero always gives the single entry 0 whatever DigiCount is.
        List<int> BitArray = new List<int>();
        BitArray.Clear();

        if (n < 0)
        {
            n = -n;
        }
        else if (n == 0)
        {
            BitArray.Add(0);
            return BitArray;
        }

        int tempcount = 0;
        // A DigiCount of zero or less means the natural digit count; a larger value than needed
        // pads with leading zeros, so 345 with DigiCount 5 gives 0, 0, 3, 4, 5.
        if (DigiCount <= 0)
        {
            tempcount = GetDigiCount(n);
        }
        else
        {
            tempcount = DigiCount;
        }
        for (int i = tempcount; i >= 1; i--)
        {

            // Picks one digit by dividing by a power of ten and taking the remainder. For 345: i =
            // 3 gives 3.45, truncated to 3, remainder 3; i = 2 gives 34, remainder 4; i = 1 gives
            // 345, remainder 5; result 3, 4, 5.
            int temp = (int)(n / Mathf.Pow(10, i - 1));
            int re = temp % 10;
            BitArray.Add(re);
        }

        return BitArray;
    }

    /// <summary>
    /// Counts decimal digits of the absolute value, with 0 counting as one digit.
    /// </summary>
    public static int GetDigiCount(int n)
    {
        if (n < 0)
        {
            n = -n;
        }
        else if (n == 0)
        {
            return 1;
        }
        int count = 1;
        while (true)
        {

            // Finds the first power of ten greater than n. For 345: 10 and 100 are not greater,
            // 1000 is, so the count is 3.
            if (Mathf.Pow(10, count) > n)
            {
                return count;
            }

            count = count + 1;
        }
    }


    /// <summary>
    /// Returns null for an unknown quest id; otherwise builds a colored string of the quest's label
    /// name, a space and the quest name, closed with [-].
    /// </summary>
    public static string GetTaskRealName(int id)
    {
        if (!XmlData.questTemplate.ContainsKey(id))
        {
            return null;
        }
        string leftName = LBTool.GetLanguage(XmlData.questTemplate[id].name);
        StateData.questLabel eLabel = XmlData.questTemplate[id].label;
        string rightName = string.Empty;
        byte colorR, colorG,colorB;
        // The label decides both the prefix text and its color; main, activity and branch quests
        // each get their own color, and every other label, including unknown ones, is white.
        switch (eLabel)
        {
            case StateData.questLabel.main:
                rightName = LBTool.GetLanguage(-91101);
                colorR = 255;
                colorG = 207;
                colorB = 0;
                break;
            case StateData.questLabel.activity:
                rightName = LBTool.GetLanguage(-91102);
                colorR = 255;
                colorG = 184;
                colorB = 184;
                break;
            case StateData.questLabel.branch:
                rightName = LBTool.GetLanguage(-91103);
                colorR = 251;
                colorG = 210;
                colorB = 145;
                break;
            case StateData.questLabel.oc:
                rightName = LBTool.GetLanguage(-91104);
                colorR = 255;
                colorG = 255;
                colorB = 255;
                break;
            case StateData.questLabel.master:
                rightName = LBTool.GetLanguage(-91105);
                colorR = 255;
                colorG = 255;
                colorB = 255;
                break;
            case StateData.questLabel.love:
                rightName = LBTool.GetLanguage(-91106);
                colorR = 255;
                colorG = 255;
                colorB = 255;
                break;
            case StateData.questLabel.race:
                rightName = LBTool.GetLanguage(-91107);
                colorR = 255;
                colorG = 255;
                colorB = 255;
                break;
            case StateData.questLabel.daily:
                rightName =LBTool.GetLanguage(-91108);
                colorR = 255;
                colorG = 255;
                colorB = 255;
                break;
            case StateData.questLabel.transfer:
                rightName = LBTool.GetLanguage(-91109);
                colorR = 255;
                colorG = 255;
                colorB = 255;
                break;
            case StateData.questLabel.turn:
                rightName = LBTool.GetLanguage(-91110);
                colorR = 255;
                colorG = 255;
                colorB = 255;
                break;
            case StateData.questLabel.escort:
                rightName = LBTool.GetLanguage(-91111);
                colorR = 255;
                colorG = 255;
                colorB = 255;
                break;
            case StateData.questLabel.mercenary:
                rightName = LBTool.GetLanguage(-91112);
                colorR = 255;
                colorG = 255;
                colorB = 255;
                break;

            // A label with no case here shows the literal text Unknown rather than a language
            // entry.
            default:
                rightName = "Unknown";
                colorR = 255;
                colorG = 255;
                colorB = 255;
                break;
        }

        // The color prefix comes from UIData.ColorToString with full alpha; the trailing [-] in
        // the return value closes it.
        string colorString = UIData.ColorToString(new Color32(colorR, colorG, colorB, 255));

        return colorString + rightName + " " + leftName + "[-]";
    }

    /// <summary>
    /// 以字符为分割符分割字符串(按顺序)。并返回分割后的字符串列表
    /// 比如 对字符串1:a:3 进行分割符为‘:’的分割，
    /// 则分割后为List<>,其中数据为1， a和 3
    /// </summary>
    /// <param name="str">要分割的字符串</param>
    /// <param name="ch">分割符</param>
    /// <returns>分割后的字符串列表</returns>
    public static List<string> SplitStringWithChar(string str,char ch)
    {
        // Keeps empty pieces, so splitting a::b on ':' gives a, an empty string and b; str must
        // not be null.
        string[] str2 = null;
        str2 = str.Split(ch);
        List<string> strList = new List<string>();
        for (int i = 0; i < str2.Length; i++)
        {
            strList.Add(str2[i]);
        }

        return strList;
    }

    /// <summary>
    /// Succeeds only when NPC id and scene id are positive and the target type is not NONE. A NONE
    /// type from GetAutoWalkInfo therefore makes this return false without moving.
    /// </summary>
    public static bool StartAutoWalk(int NpcID,int SceneID,StateData.gameType TargetType,int questid = -1)
    {
        if (NpcID > 0 && SceneID > 0 && TargetType != StateData.gameType.NONE)
        {
            // Before moving, a main-line quest with a positive id known to the template table also
            // has its auto-walk sent to the server through NetWorkManager.
            if(questid > 0)
            {
                if (XmlData.questTemplate.ContainsKey(questid))
                {
                    if (XmlData.questTemplate[questid].label == StateData.questLabel.main)
                    {
                        NetWorkManager.Send_AutoWalkInfo(questid, 0);
                    }
                }
            }

            // The actual walk is delegated to InputControl.FunctionMove with the scene, type and
            // NPC id.
            InputControl.Instance.FunctionMove(SceneID, TargetType, NpcID, null);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Chooses where auto-walk should go for a quest, based on the player's quest state and the
    /// quest type, and returns it through the ref parameters. Target selects a target entry by
    /// index; a negative Target means the first target whose now is below its max. Some branches
    /// open UI panels instead and report NONE, and a few return without writing the ref parameters,
    /// so callers keep their previous values in those cases.
    /// </summary>
    public static void GetAutoWalkInfo(int TaskID, ref int SceneID, ref int NpcID, ref StateData.gameType TargetType, int Target = -1)
    {
        // A quest that is missing from the templates or not held by the player yields the invalid
        // result -1, -1, NONE.
        if (!XmlData.questTemplate.ContainsKey(TaskID) || !NetData.player.quest.ContainsKey(TaskID))
        {
            SceneID = -1;
            NpcID = -1;
            TargetType = StateData.gameType.NONE;
            return;
        }

        int taskid = TaskID;
        // Marks this quest as the focused task on InputControl before any state check, so even a
        // finished quest becomes the focus.
        InputControl.focusTask = taskid;
        XmlData.s_questTemplate questData = XmlData.questTemplate[taskid];
        // A quest in the FINISH state has nowhere to walk, so it gets the same invalid result.
        if (NetData.player.quest[taskid] == StateData.questState.FINISH)
        {
            SceneID = -1;
            NpcID = -1;
            TargetType = StateData.gameType.NONE;
            return;
        }
        else if (NetData.player.quest[taskid] == StateData.questState.CANDO)
        {
            // In the CANDO state the destination is the quest's start NPC.
            SceneID = questData.startNpcScene;
            NpcID = questData.startNpc;
            TargetType = StateData.gameType.NPC;
            return ;
        }
        else if (NetData.player.quest[taskid] == StateData.questState.COMPLETE)
        {
            // In the COMPLETE state the player goes to the end NPC to hand the quest in.
            SceneID = questData.endNpcScene;
            NpcID = questData.endNpc;
            TargetType = StateData.gameType.NPC;
            return;
        }
        else if(NetData.player.quest[taskid] == StateData.questState.DOING)
        {
            // Equipment, skill and pet-training quests are done in a panel rather than by walking:
            // the task view is hidden, the matching panel is opened, and the end NPC is reported
            // with type NONE so StartAutoWalk does not move.
            if (questData.type == StateData.questType.EquipBore ||
                questData.type == StateData.questType.EquipInlay)
            {
                if(TaskViewPanel.Instance.GetShow())
                {
                    TaskViewPanel.Instance.SetShow(false);
                }
                if (questData.type == StateData.questType.EquipBore)
                {
                    // Both equipment types open GameUIEquipUp with the same argument 1.
                    GameUIEquipUp.Instance.Open(1);
                }
                else
                {
                    GameUIEquipUp.Instance.Open(1);
                }

                SceneID = questData.endNpcScene;
                NpcID = questData.endNpc;
                TargetType = StateData.gameType.NONE;
                return;
            }
            else if(questData.type == StateData.questType.intensify)
            {
                if (TaskViewPanel.Instance.GetShow())
                {
                    TaskViewPanel.Instance.SetShow(false);
                }
                GameUIEquipUp.Instance.SetShow(true);
                SceneID = questData.endNpcScene;
                NpcID = questData.endNpc;
                TargetType = StateData.gameType.NONE;
                return;
            }
            else if(questData.type == StateData.questType.skill)
            {

                if (TaskViewPanel.Instance.GetShow())
                {
                    TaskViewPanel.Instance.SetShow(false);
                }
                RoleInfoPanel.Instance.SetShow(true);
                RoleInfoPanel.Instance.ChangeState(RoleInfoPanel.eState.Skill, RoleInfoPanel.eState.Ignore);
                
                SceneID = questData.endNpcScene;
                NpcID = questData.endNpc;
                TargetType = StateData.gameType.NONE;
                return;
            }
            else if(questData.type == StateData.questType.PetCatch)
            {
                // For pet catching, the player walks to monsters in the current scene, but only
                // when FunctionBtn.bHangup is false and the scene's map entry, if there is one,
                // has a non-null way. The ref parameters are not written on this path.
                if(FunctionBtn.bHangup == false)
                {
                    int scenename = NetData.player.sceneID;
                    if(XmlData.mapTemplate.ContainsKey(scenename))
                    {
                        if(XmlData.mapTemplate[scenename].way == null)
                        {
                            return;
                        }
                    }
                    // Passes NPC id 0 with the MONSTER type, so the move goes to monsters in
                    // general rather than a particular NPC.
                    StateData.gameType ett = StateData.gameType.MONSTER;
                    InputControl.Instance.FunctionMove(scenename, ett, 0, null);
                }
            }
            else if(questData.type == StateData.questType.PetTrain ||
                questData.type == StateData.questType.PetStrengthen)
            {
                if (TaskViewPanel.Instance.GetShow())
                {
                    TaskViewPanel.Instance.SetShow(false);
                }
                if (questData.type == StateData.questType.PetTrain)
                {
                    GameUIPetPanel.Instance.OpenAndChoose(4);
                }
                else
                {
                    GameUIPetPanel.Instance.OpenAndChoose(1);
                }
                

                SceneID = questData.endNpcScene;
                NpcID = questData.endNpc;
                TargetType = StateData.gameType.NONE;
                return;
            }
            else if(questData.type == StateData.questType.PlayerReachLv)
            {
                // For a level-requirement quest, only a head message showing the first target's
                // max is displayed; nothing is walked to and the ref parameters are left as they
                // were.
                if(questData.target!=null && questData.target.Count > 0)
                {
                    LBTool.ShowHeadInfo(string.Format("需要角色达到{0}级。", questData.target[0].max),false);
                }
            }
            else if(questData.type == StateData.questType.PlayerSkillReachLv)
            {

                RoleInfoPanel.Instance.SetShow(true);
                RoleInfoPanel.Instance.ChangeState(RoleInfoPanel.eState.Skill, RoleInfoPanel.eState.Ignore);

                SceneID = questData.endNpcScene;
                NpcID = questData.endNpc;
                TargetType = StateData.gameType.NONE;
                return;

            }
            else if(questData.type == StateData.questType.kill ||
               questData.type == StateData.questType.killCollect)
            {
                // For kill quests, the target's scene and id are taken first, then
                // TaskTarget_Monster_or_Npc may replace the id with an NPC bound to this quest and
                // switch the type to NPC. If Target is zero or more but not a valid index, nothing
                // is written.
                if (questData.target != null)
                {
                    for (int i = 0; i < questData.target.Count; i++)
                    {
                        if (i == Target)
                        {
                            SceneID = questData.target[i].scene;
                            NpcID = questData.target[i].id;
                            TargetType = UIDataShare.TaskTarget_Monster_or_Npc(TaskID, Target, ref NpcID);
                            return;
                        }
                        else if(Target < 0)
                        {
                            // With no explicit target, the first target whose now is below its max
                            // is chosen; when every target is done, the loop ends without writing
                            // the ref parameters.
                            if (questData.target[i].now < questData.target[i].max)
                            {
                                SceneID = questData.target[i].scene;
                                NpcID = questData.target[i].id;
                                TargetType = UIDataShare.TaskTarget_Monster_or_Npc(TaskID, Target, ref NpcID);
                                return;
                            }
                        }
                    }
                }
            }
            else if(questData.type == StateData.questType.itemCollect)
            {
                // Item-collect quests work like kill quests, but when the type comes back as NPC,
                // the target scene's NPC list is scanned again for an NPC bound to this quest, and
                // a MONSTER or NONE result sets NpcID to 0.
                if (questData.target != null)
                {
                    for (int i = 0; i < questData.target.Count; i++)
                    {
                        if (i == Target)
                        {
                            SceneID = questData.target[i].scene;
                            NpcID = questData.target[i].id;
                            TargetType = UIDataShare.TaskTarget_Monster_or_Npc(TaskID, Target, ref NpcID);
                            if(TargetType == StateData.gameType.NPC)
                            {
                                if (XmlData.mapTemplate.ContainsKey(SceneID))
                                {
                                    if (XmlData.mapTemplate[SceneID].npc != null)
                                    {
                                        // The break below only leaves the scan of one NPC's
                                        // bindTask list, so the scan goes on through the rest of
                                        // the scene, and the last NPC in the scene list that is
                                        // bound to the quest is the one that remains in NpcID.
                                        for (int indexI = 0; indexI < XmlData.mapTemplate[SceneID].npc.Count; indexI++)
                                        {
                                            int ID = XmlData.mapTemplate[SceneID].npc[indexI].id;
                                            if (XmlData.npcTemplate.ContainsKey(ID))
                                            {
                                                if (XmlData.npcTemplate[ID].bindTask != null)
                                                {
                                                    for (int indexJ = 0; indexJ < XmlData.npcTemplate[ID].bindTask.Count; indexJ++)
                                                    {
                                                        if (XmlData.npcTemplate[ID].bindTask[indexJ] == TaskID)
                                                        {
                                                            NpcID = ID;
                                                            TargetType = StateData.gameType.NPC;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                NpcID = 0;
                            }
                            
                            return;
                        }
                        else if (Target < 0)
                        {
                            if (questData.target[i].now < questData.target[i].max)
                            {
                                SceneID = questData.target[i].scene;
                                NpcID = questData.target[i].id;
                                TargetType = UIDataShare.TaskTarget_Monster_or_Npc(TaskID, Target, ref NpcID);
                                if(TargetType == StateData.gameType.NPC)
                                {
                                    if (XmlData.mapTemplate.ContainsKey(SceneID))
                                    {
                                        if (XmlData.mapTemplate[SceneID].npc != null)
                                        {
                                            for (int indexI = 0; indexI < XmlData.mapTemplate[SceneID].npc.Count; indexI++)
                                            {
                                                int ID = XmlData.mapTemplate[SceneID].npc[indexI].id;
                                                if (XmlData.npcTemplate.ContainsKey(ID))
                                                {
                                                    if (XmlData.npcTemplate[ID].bindTask != null)
                                                    {
                                                        for (int indexJ = 0; indexJ < XmlData.npcTemplate[ID].bindTask.Count; indexJ++)
                                                        {
                                                            if (XmlData.npcTemplate[ID].bindTask[indexJ] == TaskID)
                                                            {
                                                                NpcID = ID;
                                                                TargetType = StateData.gameType.NPC;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    NpcID = 0;
                                }
                                
                                return;
                            }
                        }
                    }

                    for (int i = 0; i < questData.target.Count; i++)
                    {
                        if (i == Target)
                        {
                            SceneID = questData.target[i].scene;
                            NpcID = questData.target[i].id;
                            TargetType = StateData.gameType.NONE;
                            return;
                        }
                        else if (Target < 0)
                        {
                            if (questData.target[i].now < questData.target[i].max)
                            {
                                SceneID = questData.target[i].scene;
                                NpcID = questData.target[i].id;
                                TargetType = StateData.gameType.NONE;
                                return;
                            }
                        }
                    }
                }
            }
            else if(questData.type == StateData.questType.npcTalk ||
                questData.type == StateData.questType.trigger)
            {
                // NPC-talk and trigger targets are always walked to as an NPC using the target's
                // own id and scene.
                if (questData.target != null)
                {
                    for (int i = 0; i < questData.target.Count; i++)
                    {
                        if (i == Target)
                        {
                            SceneID = questData.target[i].scene;
                            NpcID = questData.target[i].id;
                            TargetType = StateData.gameType.NPC;
                            return;
                        }
                        else if (Target < 0)
                        {
                            if (questData.target[i].now < questData.target[i].max)
                            {
                                SceneID = questData.target[i].scene;
                                NpcID = questData.target[i].id;
                                TargetType = StateData.gameType.NPC;
                                return;
                            }
                        }
                    }
                }
            }
            else if( questData.type == StateData.questType.questCollect)
            {
                // Quest-collect targets are resolved exactly like item-collect targets: an NPC
                // bound to the quest in the target scene when one is found, otherwise NpcID 0.
                if(questData.target!=null)
                {
                    for (int i = 0; i < questData.target.Count; i++)
                    {
                        if (i == Target)
                        {
                            SceneID = questData.target[i].scene;
                            NpcID = questData.target[i].id;
                            TargetType = UIDataShare.TaskTarget_Monster_or_Npc(TaskID, Target, ref NpcID);
                            if(TargetType == StateData.gameType.NPC)
                            {
                                if (XmlData.mapTemplate.ContainsKey(SceneID))
                                {
                                    if (XmlData.mapTemplate[SceneID].npc != null)
                                    {
                                        for (int indexI = 0; indexI < XmlData.mapTemplate[SceneID].npc.Count; indexI++)
                                        {
                                            int ID = XmlData.mapTemplate[SceneID].npc[indexI].id;
                                            if (XmlData.npcTemplate.ContainsKey(ID))
                                            {
                                                if (XmlData.npcTemplate[ID].bindTask != null)
                                                {
                                                    for (int indexJ = 0; indexJ < XmlData.npcTemplate[ID].bindTask.Count; indexJ++)
                                                    {
                                                        if (XmlData.npcTemplate[ID].bindTask[indexJ] == TaskID)
                                                        {
                                                            NpcID = ID;
                                                            TargetType = StateData.gameType.NPC;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                NpcID = 0;
                            }
                            
                            return;
                        }
                        else if (Target < 0)
                        {
                            if (questData.target[i].now < questData.target[i].max)
                            {
                                SceneID = questData.target[i].scene;
                                NpcID = questData.target[i].id;
                                TargetType = UIDataShare.TaskTarget_Monster_or_Npc(TaskID, Target, ref NpcID);
                                if (TargetType == StateData.gameType.NPC)
                                {
                                    if (XmlData.mapTemplate.ContainsKey(SceneID))
                                    {
                                        if (XmlData.mapTemplate[SceneID].npc != null)
                                        {
                                            for (int indexI = 0; indexI < XmlData.mapTemplate[SceneID].npc.Count; indexI++)
                                            {
                                                int ID = XmlData.mapTemplate[SceneID].npc[indexI].id;
                                                if (XmlData.npcTemplate.ContainsKey(ID))
                                                {
                                                    if (XmlData.npcTemplate[ID].bindTask != null)
                                                    {
                                                        for (int indexJ = 0; indexJ < XmlData.npcTemplate[ID].bindTask.Count; indexJ++)
                                                        {
                                                            if (XmlData.npcTemplate[ID].bindTask[indexJ] == TaskID)
                                                            {
                                                                NpcID = ID;
                                                                TargetType = StateData.gameType.NPC;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    NpcID = 0;
                                }

                                return;
                            }
                        }
                    }
                }
            }
            else
            {
                // Any other quest type in the DOING state gives the invalid result.
                SceneID = -1;
                NpcID = -1;
                TargetType = StateData.gameType.NONE;
                return;
            }

        }
        else
        {
            // Quest states other than FINISH, CANDO, COMPLETE and DOING also give the invalid
            // result.
            SceneID = -1;
            NpcID = -1;
            TargetType = StateData.gameType.NONE;
            return;
        }
    }

    /// <summary>
    /// Decides whether a quest target should be approached as a monster or as an NPC. It returns
    /// NONE for unknown quests, for types other than kill, killCollect, questCollect, itemCollect
    /// and trigger, and for an empty target list. Otherwise it searches for an NPC bound to the
    /// quest in a target scene, writing that NPC's id to TargetID when one is found.
    /// </summary>
    public static StateData.gameType TaskTarget_Monster_or_Npc(int TaskID, int TargetNum, ref int TargetID)
    {
        StateData.gameType ret = StateData.gameType.NONE;
        XmlData.s_questTemplate questInfo;
        if (XmlData.questTemplate.ContainsKey(TaskID) == true)
        {
            questInfo = XmlData.questTemplate[TaskID];
        }
        else
        {
            return ret;
        }

        // Only these quest types are looked up; for every other type the result is NONE and
        // TargetID is left unchanged.
        if (questInfo.type != StateData.questType.kill && 
            questInfo.type != StateData.questType.killCollect &&
            questInfo.type != StateData.questType.questCollect &&
            questInfo.type != StateData.questType.itemCollect  &&
            questInfo.type != StateData.questType.trigger )
        {
            return ret;
        }
        if (questInfo.target == null)
        {
            return ret;
        }
        if (questInfo.target.Count == 0)
        {
            return ret;
        }

        XmlData.s_questTemplate Quest = questInfo;
        // MONSTER is the fallback when no bound NPC turns up. This includes a TargetNum that
        // matches no index and a quest whose targets are all finished.
        ret = StateData.gameType.MONSTER;
        for (int i = 0; i < Quest.target.Count; i++)
        {
            // With TargetNum zero or more, only that index is examined; with a negative TargetNum,
            // every unfinished target is examined in order, so a bound NPC in a later target's
            // scene can still be found.
            if (i != TargetNum)
            {
                if (TargetNum >= 0)
                {
                    continue;
                }
                if (Quest.target[i].now >= Quest.target[i].max)
                {
                    continue;
                }
            }
            int Scene = Quest.target[i].scene;
            // Each NPC placed in the target scene's map is checked for a bindTask entry equal to
            // this quest; the first match ends the search with that NPC's template id and the NPC
            // type.
            if (XmlData.mapTemplate.ContainsKey(Scene))
            {
                if (XmlData.mapTemplate[Scene].npc != null)
                {
                    for (int j = 0; j < XmlData.mapTemplate[Scene].npc.Count; j++)
                    {
                        int NpcTemplateID = XmlData.mapTemplate[Scene].npc[j].id;
                        if (XmlData.npcTemplate.ContainsKey(NpcTemplateID))
                        {
                            if (XmlData.npcTemplate[NpcTemplateID].bindTask != null)
                            {
                                for (int k = 0; k < XmlData.npcTemplate[NpcTemplateID].bindTask.Count; k++)
                                {
                                    if (XmlData.npcTemplate[NpcTemplateID].bindTask[k] == TaskID)
                                    {
                                        TargetID = NpcTemplateID;
                                        ret = StateData.gameType.NPC;
                                        return ret;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // A target whose scene is missing from the map table ends the whole search with
                // NONE, even if later targets could have matched.
                ret = StateData.gameType.NONE;
                return ret;
            }
        }

        return ret;
    }

    /// <summary>
    /// Result codes for a battle command check. Values run from None = 0 in declaration order up to
    /// OK, and BattleCommandCheck returns only a subset of them.
    /// </summary>
    public enum eBattleCommandCheck
    {
        None = 0,
        Role_RunAway,
        Role_Catch,
        Wrong_State,
        Role_ID_Wrong,
        Role_Pet_Limit,
        Role_Skill_Empty,
        Role_Skill_ID_Wrong,
        Role_Skill_Level_OutofLimit,
        Role_Hp_Lack,
        Role_Mp_Lack,
        Pet_ID_Wrong,
        Pet_Skill_Empty,
        Pet_Skill_ID_Wrong,
        Pet_Skill_Level_OutofLimit,
        Pet_Hp_Lack,
        Pet_Mp_Lack,
        OK
    }

    /// <summary>
    /// Returns its argument unchanged; the early exits in BattleCommandCheck go through it.
    /// </summary>
    public static eBattleCommandCheck CommandCheckResult(eBattleCommandCheck ret)
    {
        return ret;
    }

    /// <summary>
    /// Validates a battle command against the player's state. WhichPart chooses the role or pet
    /// rules, and any other part gives Wrong_State. OK means the command may be issued.
    /// </summary>
    public static eBattleCommandCheck BattleCommandCheck(int roleID, int SkillID, StateData.fState WhichPart)
    {
        BattleData BD = Battle.battleData;
        eBattleCommandCheck ret = eBattleCommandCheck.OK;
        if (WhichPart == StateData.fState.ROLEPART)
        {
            // A role command is accepted only for the player's own role id.
            if (roleID != NetData.player.roleID)
            {
                ret = eBattleCommandCheck.Role_ID_Wrong;
                return CommandCheckResult(ret);
            }
            // The common attack of the player's current class is accepted without any skill
            // lookup.
            if (SkillID == XmlData.roleTemplate[NetData.player.oc].nCommonAttack)
            {
                return CommandCheckResult(ret);
            }
            // Any other skill must appear in the player's learned skills and in the skill
            // templates; a missing skill table gives Role_Skill_Empty instead.
            if (NetData.player.skill != null)
            {
                if (NetData.player.skill.ContainsKey(SkillID) == true)
                {
                    if (XmlData.skillTemplate.ContainsKey(SkillID) == false)
                    {
                        ret = eBattleCommandCheck.Role_Skill_ID_Wrong;
                        return CommandCheckResult(ret);
                    }
                }
                else
                {
                    ret = eBattleCommandCheck.Role_Skill_ID_Wrong;
                    return CommandCheckResult(ret);
                }
            }
            else
            {
                ret = eBattleCommandCheck.Role_Skill_Empty;
                return CommandCheckResult(ret);
            }
        }
        else if (WhichPart == StateData.fState.PETPART)
        {
            // A pet command must come from the player's active pet, and that pet must be present
            // in NetData.MD; otherwise the result is Pet_ID_Wrong.
            if (roleID == NetData.player.petID && NetData.MD.ContainsKey(roleID) == true)
            {
                int monsterid = NetData.MD[roleID].rid;
                if (XmlData.monsterTemplate.ContainsKey(monsterid) == false)
                {
                    ret = eBattleCommandCheck.Pet_ID_Wrong;
                    return CommandCheckResult(ret);
                }
                // As with the role, the pet's common attack from its monster template passes
                // immediately.
                if (SkillID == XmlData.monsterTemplate[monsterid].commonAttack)
                {
                    return CommandCheckResult(ret);
                }
                // Any non-null pet skill table lets the command through as OK; only a null table
                // is rejected.
                if (NetData.MD[roleID].skill != null)
                {
                }
                else
                {
                    ret = eBattleCommandCheck.Pet_Skill_Empty;
                    return CommandCheckResult(ret);
                }
            }
            else
            {
                ret = eBattleCommandCheck.Pet_ID_Wrong;
                return CommandCheckResult(ret);
            }
        }
        else
        {
            ret = eBattleCommandCheck.Wrong_State;
            return CommandCheckResult(ret);
        }

        return ret;
    }

    
    /// <summary>
    /// Activates the sprite and shows the frame icon for the given quality. A quality with no case
    /// still activates the sprite but leaves its previous icon.
    /// </summary>
    public static void SetQuality(this UISprite spr, StateData.Quality qua)
    {
        if(spr == null)
        {
            return;
        }
        spr.gameObject.SetActive(true);
        switch (qua)
        {
            case StateData.Quality.WHITE:
                LBTool.SetIcon(spr, "icondi_zhuangbeibai");
                break;
            case StateData.Quality.GREEN:
                LBTool.SetIcon(spr, "icondi_zhuangbeilv");
                break;
            case StateData.Quality.BLUE:
                LBTool.SetIcon(spr, "icondi_zhuangbeilan");
                break;
            case StateData.Quality.PURPLE:
                LBTool.SetIcon(spr, "icondi_zhuangbeizi");
                break;
            case StateData.Quality.ORANGE:
                LBTool.SetIcon(spr, "icondi_zhuangbeicheng");
                break;
        }
    }

    /// <summary>
    /// Gives the tint for an item quality. Unlisted qualities fall back to white; orange is 255,
    /// 140 and 60 divided by 255, which is about 1, 0.55 and 0.24.
    /// </summary>
    public static Color GetQualityColor(StateData.Quality qua)
    {
        switch (qua)
        {
            case StateData.Quality.WHITE:
                return new Color(1, 1, 1, 1);
            case StateData.Quality.GREEN:
                return new Color(0.25f, 1, 0.25f, 1);
            case StateData.Quality.BLUE:
                return new Color(0.25f, 0.25f, 1, 1);
            case StateData.Quality.PURPLE:
                return new Color(1, 0.25f, 1, 1);
            case StateData.Quality.ORANGE:
                return new Color(255.0f / 255, 140.0f / 255, 60.0f / 255, 1);
            default:
                return new Color(1, 1, 1, 1);
        }
    }

    /// <summary>
    /// 用于将Color.red 形式转换为 "[ff0000]"形式
    /// </summary>
    /// <param name="clr"> 所要转换的色值</param>
    /// <returns></returns>
    public static string RGBAtoUnityColor(Color clr)
    {
        // Each channel is scaled to 0 to 255 and truncated, then written as two uppercase hex
        // digits; 0.5 becomes 127, written 7F. Alpha is dropped, and channels are expected to lie
        // between 0 and 1.
        int R = (int)(clr.r * 255);
        int G = (int)(clr.g * 255);
        int B = (int)(clr.b * 255);
        // Color.red yields [FF0000], the NGUI inline color form.
        return "[" + R.ToString("X2") + G.ToString("X2") + B.ToString("X2") + "]";     
    }

    /// <summary>
    /// Returns the entry found first in the player's main bag whose template id matches; the task
    /// bag is not searched.
    /// </summary>
    public static StateData.pBag GetItemWithTemplateID(int id)
    {
        foreach (short key in NetData.player.bag.Keys)
        {
            StateData.pBag item = NetData.player.bag[key];
            if (item.itemid == id)
            {
                return NetData.player.bag[key];
            }
        }


        // No match is reported as a new entry with itemid -1 rather than null, so callers test
        // itemid.
        return new StateData.pBag() { itemid = -1 };

    }

    /// <summary>
    /// Matches on the per-item fid, searching the main bag first and then the task bag, with the
    /// same itemid -1 result when nothing matches.
    /// </summary>
    public static StateData.pBag GetItemWithItemID(int id)
    {
        foreach (short key in NetData.player.bag.Keys)
        {
            StateData.pBag item = NetData.player.bag[key];
            if (item.fid == id)
            {
                return NetData.player.bag[key];
            }
        }

        foreach(short key in NetData.player.bagTask.Keys)
        {
            if(NetData.player.bagTask[key].fid == id)
            {
                return NetData.player.bagTask[key];
            }
        }
        return new StateData.pBag() { itemid = -1 };
    }

    /// <summary>
    /// Durability is the template's maximum times the durable factor of the item's quality,
    /// truncated to an int; a maximum of 100 with a factor of 0.8 gives 80. An unknown template
    /// gives -1.
    /// </summary>
    public static int GetNowDurable(StateData.pBag Item)
    {
        if(XmlData.itemTemplate.ContainsKey(Item.itemid))
        {
            int MaxDurableValue = XmlData.itemTemplate[Item.itemid].nMaxDurableValue;
            float DurableScale =XmlData.equipmentQuality[Item.quality].durable;
            // The equipmentQuality table is indexed without a key check, so the item's quality
            // must have an entry.
            return (int)(MaxDurableValue * DurableScale);
        }

        return -1;
    }

    /// <summary>
    /// Computes the same value as GetNowDurable: template maximum times quality factor, or -1 for
    /// an unknown template.
    /// </summary>
    public static int GetFixFailedDurable(StateData.pBag Item)
    {
        if (XmlData.itemTemplate.ContainsKey(Item.itemid))
        {
            int MaxDurableValue = XmlData.itemTemplate[Item.itemid].nMaxDurableValue;
            float DurableScale = XmlData.equipmentQuality[Item.quality].durable;
            return (int)(MaxDurableValue * DurableScale);
        }

        return -1;
    }

    /// <summary>
    /// Expands tokens in display text: {name} becomes the player's name, and {ItemN}, {NPCN},
    /// {MonsterN} and {SceneN} become the colored language name of template N. The token types are
    /// processed in that order, one full pass per type.
    /// </summary>
    public static string CheckSpecialString(string str)
    {
        // Every {name} is replaced in one call, before any numbered token is handled.
        str = str.Replace("{name}", "[0dffff]" + NetData.player.name + "[-]");
        bool badToken = false;
        // Each pass handles the first remaining token. Replace swaps every identical copy of it,
        // and each iteration either removes that token or breaks, so the loop ends.
        while (str.Contains("{Item"))
        {
            int tempNum = "{Item".Length;
            int Pos = str.IndexOf("{Item");
            string subStr = str.Substring(Pos + tempNum);
            int num = -1;
            int len = CheckNumLength(subStr, ref num);
            if (len > 0 && num > 0)
            {
                // Rebuilds the whole token: prefix, number and closing brace. For {Item1001} the
                // prefix length is 5, CheckNumLength reports 4, and the substring length is 5 + 1
                // + 4 = 10.
                subStr = str.Substring(Pos, tempNum + 1 + len);
                if (XmlData.itemTemplate.ContainsKey(num))
                {
                    string temp = LBTool.GetLanguage(XmlData.itemTemplate[num].name);
                    str = str.Replace(subStr, "[0012ff]" + temp + "[-]");
                }
                else
                {
                    badToken = true;
                    break;
                }
            }
            else
            {
                badToken = true;
                break;
            }
        }

        // After a malformed token or an unknown id, the loop stops and every remaining {Item
        // prefix is swapped for a red error label; the digits and brace after it stay in the text.
        if (badToken)
        {
            str = str.Replace("{Item", "[FF0000]填写错误[-]");
            badToken = false;
        }

        // The NPC, monster and scene passes below follow the same steps as the item pass, each
        // with its own template table and color.
        while (str.Contains("{NPC"))
        {
            int tempNum = "{NPC".Length;
            int Pos = str.IndexOf("{NPC");
            string subStr = str.Substring(Pos + tempNum);
            int num = -1;
            int len = CheckNumLength(subStr, ref num);
            if (len > 0 && num > 0)
            {
                subStr = str.Substring(Pos, tempNum + 1 + len);
                if (XmlData.npcTemplate.ContainsKey(num))
                {
                    string temp = LBTool.GetLanguage(XmlData.npcTemplate[num].name);
                    str = str.Replace(subStr, "[00ff00]" + temp + "[-]");
                }
                else
                {
                    badToken = true;
                    break;
                }
            }
            else
            {
                badToken = true;
                break;
            }
        }

        if (badToken)
        {
            str = str.Replace("{NPC", "[FF0000]填写错误[-]");
            badToken = false;
        }

        while(str.Contains("{Monster"))
        {
            int tempNum = "{Monster".Length;
            int Pos = str.IndexOf("{Monster");
            string subStr = str.Substring(Pos + tempNum);
            int num = -1;
            int len = CheckNumLength(subStr, ref num);
            if (len > 0 && num > 0)
            {
                subStr = str.Substring(Pos, tempNum + 1 + len);
                if (XmlData.monsterTemplate.ContainsKey(num))
                {
                    string temp = LBTool.GetLanguage(XmlData.monsterTemplate[num].name);
                    str = str.Replace(subStr, "[ff7200]" + temp + "[-]");
                }
                else
                {
                    badToken = true;
                    break;
                }
            }
            else
            {
                badToken = true;
                break;
            }
        }

        if (badToken)
        {
            str = str.Replace("{Monster", "[FF0000]填写错误[-]");
            badToken = false;
        }

        while (str.Contains("{Scene"))
        {
            int tempNum = "{Scene".Length;
            int Pos = str.IndexOf("{Scene");
            string subStr = str.Substring(Pos + tempNum);
            int num = -1;
            int len = CheckNumLength(subStr, ref num);
            if (len > 0 && num > 0)
            {
                subStr = str.Substring(Pos, tempNum + 1 + len);
                if (XmlData.mapTemplate.ContainsKey(num))
                {
                    string temp = LBTool.GetLanguage(XmlData.mapTemplate[num].name);
                    str = str.Replace(subStr, "[ff00ae]" + temp + "[-]");
                }
                else
                {
                    badToken = true;
                    break;
                }
            }
            else
            {
                badToken = true;
                break;
            }
        }

        if (badToken)
        {
            str = str.Replace("{Scene", "[FF0000]填写错误[-]");
            badToken = false;
        }   


        return str;
    }

    /// <summary>
    /// Parses the text before the first '}' as an int. The parsed value goes to num and the length
    /// of that text is returned; a missing brace, an empty number or a failed parse gives 0 and
    /// sets num to 0.
    /// </summary>
    public static int CheckNumLength(string str, ref int num)
    {
        int len = str.IndexOf('}');
        if (len == -1)
        {
            num = 0;
            return 0;
        }

        if(len == 0)
        {
            num = 0;
            return 0;
        }

        string subStr = str.Substring(0, len);
        int newNum = 0;
        // int.TryParse with default settings also accepts a sign and surrounding spaces: -5} gives
        // num -5 with length 2, which CheckSpecialString rejects because num is not positive.
        if (int.TryParse(subStr, out newNum) == true)
        {
            num = newNum;
            return subStr.Length;
        }

        num = 0;
        return 0;
    }
    
    /// <summary>
    /// Builds the display lines for a quest the player holds, one per target, and returns an empty
    /// list when the quest is not held. Progress now and max come from the template's target
    /// entries.
    /// </summary>
    public static List<string> GetQuestTarget(int ID)
    {
        List<string> ql = new List<string>();
        if (NetData.player.quest.ContainsKey(ID))
        {
            StateData.questState s = NetData.player.quest[ID];
            // The template is looked up without a key check, so any quest held by the player must
            // exist in questTemplate.
            XmlData.s_questTemplate quest = XmlData.questTemplate[ID];
            int tCount = quest.target.Count;
            // A quest without targets shows one line naming its end NPC between two language
            // entries.
            if (tCount == 0)
            {
                string SubmitTips = LBTool.GetLanguage(-92306);
                string FinishWordsTips = LBTool.GetLanguage(-92307);
                string NpcRealName = LBTool.GetLanguage(XmlData.npcTemplate[quest.endNpc].name);
                ql.Add(SubmitTips + NpcRealName + FinishWordsTips);
                return ql;
            }
            // Each line is put together as ra + ri + rb, a prefix, a name and a suffix chosen by
            // quest type.
            for (int i = 0; i < XmlData.questTemplate[ID].target.Count; i++)
            {
                string ri, ra, rb;
                bool isNeedNumber = false;
                int maxvalue = quest.target[i].max;
                int nowvalue = quest.target[i].now;
                string tempString;
                //杀死数目，收集道具的数目，收集任务物品的数目，对话NPC，触发事件，掌握技能，继承携带生物, 进入特定等级
                switch (quest.type)
                {
                    case StateData.questType.kill:
                        isNeedNumber = true;
                        // For counted types, a max above 1 puts the number into the prefix between
                        // two language entries.
                        if (maxvalue > 1)
                        {
                            ra = LBTool.GetLanguage(-92300)+ maxvalue + LBTool.GetLanguage(-92320);
                        }
                        else
                        {
                            ra = LBTool.GetLanguage(-92300);
                        }
                        rb = string.Empty;
                        ri = LBTool.GetLanguage(XmlData.monsterTemplate[quest.target[i].id].name);
                        break;
                    case StateData.questType.itemCollect:
                        isNeedNumber = true;
                        if (maxvalue > 1)
                        {
                            ra = LBTool.GetLanguage(-92301)+ maxvalue + LBTool.GetLanguage(-92320);
                        }
                        else
                        {
                            ra = LBTool.GetLanguage(-92300);
                        }
                        rb = string.Empty;
                        ri = LBTool.GetLanguage(XmlData.itemTemplate[quest.target[i].id].name);
                        break;
                    case StateData.questType.questCollect:
                        isNeedNumber = true;
                        if (maxvalue > 1)
                        {
                            ra = LBTool.GetLanguage(-92302) + maxvalue + LBTool.GetLanguage(-92320);
                        }
                        else
                        {
                            ra = LBTool.GetLanguage(-92300);
                        }
                        rb = string.Empty;
                        ri = LBTool.GetLanguage(XmlData.itemTemplate[quest.target[i].id].name);
                        break;
                    case StateData.questType.item:
                        isNeedNumber = true;
                        if (maxvalue > 1)
                        {
                            ra = LBTool.GetLanguage(-92303) + maxvalue + LBTool.GetLanguage(-92320);
                        }
                        else
                        {
                            ra = LBTool.GetLanguage(-92300);
                        }
                        rb = string.Empty;
                        ri = LBTool.GetLanguage(XmlData.itemTemplate[quest.target[i].id].name);
                        break;
                    case StateData.questType.npcTalk:
                        ra = LBTool.GetLanguage(-92306);
                        rb = LBTool.GetLanguage(-92307);
                        ri = LBTool.GetLanguage(XmlData.npcTemplate[quest.target[i].id].name);
                        break;
                    case StateData.questType.trigger:
                        ra = LBTool.GetLanguage(-92305);
                        rb = string.Empty;
                        ri = LBTool.GetLanguage(XmlData.npcTemplate[quest.target[i].id].name);
                        break;
                    case StateData.questType.skill:
                        ra = LBTool.GetLanguage(-92323);
                        rb = string.Empty;
                        if (quest.target[i].id == 0)
                        {
                            ri = LBTool.GetLanguage(-92322);
                        }
                        else
                        {
                            // Skills use the first entry of their name list for display.
                            ri = LBTool.GetLanguage(XmlData.skillTemplate[quest.target[i].id].name[0]);
                        }
                        break;

                    case StateData.questType.EquipBore:
                        if (quest.target[i].id == 0)
                        {
                            ra = LBTool.GetLanguage(-92308);
                            rb = LBTool.GetLanguage(-92310);
                            ri = LBTool.GetLanguage(-92309);
                        }
                        else
                        {
                            ra = LBTool.GetLanguage(-92308);
                            rb = LBTool.GetLanguage(-92310);
                            ri = LBTool.GetLanguage(XmlData.itemTemplate[quest.target[i].id].name);
                        }
                        break;
                    case StateData.questType.EquipInlay:
                        if (quest.target[i].id == 0)
                        {
                            ra = LBTool.GetLanguage(-92308);
                            rb = LBTool.GetLanguage(-92311);
                            ri = LBTool.GetLanguage(-92309);
                        }
                        else
                        {
                            ra = LBTool.GetLanguage(-92308);
                            rb = LBTool.GetLanguage(-92311);
                            ri = LBTool.GetLanguage(XmlData.itemTemplate[quest.target[i].id].name);
                        }
                        break;
                    case StateData.questType.PetSkillLearn:
                        if (quest.target[i].id == 0)
                        {
                            ra = LBTool.GetLanguage(-92312) + LBTool.GetLanguage(-92313);
                            rb = string.Empty;
                            ri = LBTool.GetLanguage(-92322);
                        }
                        else
                        {
                            ra = LBTool.GetLanguage(-92312) + LBTool.GetLanguage(-92313);
                            rb = LBTool.GetLanguage(-91412);
                            ri = LBTool.GetLanguage(XmlData.skillTemplate[quest.target[i].id].name[0]);
                        }
                        break;
                    case StateData.questType.PetCatch:
                        if (quest.target[i].id == 0)
                        {
                            ra = LBTool.GetLanguage(-92315);
                            rb = string.Empty;
                            ri = LBTool.GetLanguage(-92313);
                        }
                        else
                        {
                            ra = LBTool.GetLanguage(-92315);
                            rb = string.Empty;
                            ri = LBTool.GetLanguage(XmlData.monsterTemplate[quest.target[i].id].name);
                        }
                        break;
                    case StateData.questType.PetTrain:
                        if (quest.target[i].id == 0)
                        {
                            ra = LBTool.GetLanguage(-92316);
                            rb = string.Empty;
                            ri = LBTool.GetLanguage(-92322);
                        }
                        else
                        {
                            ra = LBTool.GetLanguage(-92316);
                            rb = string.Empty;
                            ri = LBTool.GetLanguage(XmlData.monsterTemplate[quest.target[i].id].name);
                        }
                        break;
                    case StateData.questType.PetStrengthen:
                        if (quest.target[i].id == 0)
                        {
                            ra = LBTool.GetLanguage(-92317);
                            rb = string.Empty;
                            ri = LBTool.GetLanguage(-92322);
                        }
                        else
                        {
                            ra = LBTool.GetLanguage(-92317);
                            rb = string.Empty;
                            ri = LBTool.GetLanguage(XmlData.monsterTemplate[quest.target[i].id].name);
                        }
                        break;
                    case StateData.questType.PlayerReachLv:
                        ra = LBTool.GetLanguage(-92319);
                        rb = string.Empty;
                        // A level requirement shows the required level, the target's max, as the
                        // name part.
                        ri = string.Empty + quest.target[i].max;
                        break;
                    case StateData.questType.PlayerSkillReachLv:
                        if (quest.target[i].id == 0)
                        {
                            ra = LBTool.GetLanguage(-92325);
                            rb = LBTool.GetLanguage(-92326);
                            ri = LBTool.GetLanguage(-92322);
                        }
                        else
                        {
                            ra = LBTool.GetLanguage(-92325);
                            rb = LBTool.GetLanguage(-92326);
                            ri = LBTool.GetLanguage(XmlData.skillTemplate[quest.target[i].id].name[0]) + LBTool.GetLanguage(-91412);
                        }
                        break;
                    case StateData.questType.WinBattleCanFinish:
                    case StateData.questType.WinBattleCanRecive:
                            // Because lines are assembled as ra + ri + rb, these three literals
                            // read as please contact the developer.
                            ra = ("please ");
                            rb = ("the developer");
                            ri = ("contact ");
                            break;
                    // An unlisted type is the same for every target, so this branch runs on the
                    // first pass and returns a single hand-in line naming the end NPC.
                    default:
                        ra = LBTool.GetLanguage(-92306);
                        rb = LBTool.GetLanguage(-92307);
                        ri = LBTool.GetLanguage(XmlData.npcTemplate[quest.endNpc].name);
                        ql.Add(ra + ri + rb);
                        return ql;
                }

                // Progress counts are shown only while the quest is in the DOING state.
                if (s != StateData.questState.DOING)
                {
                    isNeedNumber = false;
                }

                // Finished targets show a completion language entry instead of counts. A kill
                // target with now 2 and max 5 in DOING shows its text followed by four spaces and
                // 2/5.
                if (nowvalue >= maxvalue)
                {
                    tempString = "[0fff0f]" + ra + ri + rb + "    " + LBTool.GetLanguage(-50076) + "[-]";
                }
                else if (isNeedNumber)
                {
                    tempString = "[0fff0f]" + ra + ri + rb + "    " + nowvalue + "/" + maxvalue + "[-]";
                }
                else
                {
                    tempString = "[0fff0f]" + ra + ri + rb + "[-]";
                }
                ql.Add(tempString);
            }
        }

        return ql;
    }


    /// <summary>
    /// Fills the three parallel lists with reward ids, counts and qualities and returns how they
    /// are granted, One or All, or None when there is no reward. Null lists are created and
    /// existing ones cleared first, so the results never mix with earlier calls.
    /// </summary>
    public static StateData.rewardType GetQuestRewardInfo(int id, ref List<int> RewardID, ref List<int> RewardCount, ref List<int> RewardQuality)
    {
        StateData.rewardType ret = StateData.rewardType.None;
        if (XmlData.questTemplate.ContainsKey(id) == false)
        {
            Debug.Log("Wrong quest id");
            return ret;
        }
        if (RewardID == null)
        {
            RewardID = new List<int>();
        }
        if (RewardCount == null)
        {
            RewardCount = new List<int>();
        }
        if (RewardQuality == null)
        {
            RewardQuality = new List<int>();
        }
        RewardID.Clear();
        RewardCount.Clear();
        RewardQuality.Clear();
        ret = StateData.rewardType.None;

        XmlData.s_questTemplate questInfo = XmlData.questTemplate[id];
        // A quest with no reward type gives None, except for transfer-labelled quests, which
        // always go through the class lookup below.
        if (questInfo.reward_Type == StateData.rewardType.None && questInfo.label != StateData.questLabel.transfer)
        {
            return ret;
        }

        // For transfer quests, the rewards are the role templates whose exoc equals the player's
        // current class, each with count 1 and quality -1.
        if (questInfo.label == StateData.questLabel.transfer)
        {
            StateData.ocType oc = NetData.player.oc;

            int i = 0;
            foreach (StateData.ocType key in XmlData.roleTemplate.Keys)
            {
                if (XmlData.roleTemplate[key].exoc == oc)
                {
                    RewardID.Add((int)key);
                    RewardCount.Add(1);
                    RewardQuality.Add(-1);
                    i++;
                }
            }

            // Two or more candidate classes give One and exactly one gives All; with none, a
            // message is logged and None is returned.
            if (i >= 2)
            {
                ret = StateData.rewardType.One;
            }
            else if (i == 1)
            {
                ret = StateData.rewardType.All;
            }
            else
            {
                Debug.Log("Could not find next creer");
                return ret;
            }
        }
        else if (questInfo.reward_ID != null && questInfo.reward_Count != null && questInfo.reward_Quality != null &&
            questInfo.reward_Type != StateData.rewardType.None && questInfo.reward_ID.Count > 0 &&
            questInfo.reward_Quality.Count > 0 && questInfo.reward_Count.Count > 0 &&
            questInfo.reward_ID.Count == questInfo.reward_Quality.Count && questInfo.reward_Quality.Count == questInfo.reward_Count.Count)
        {
            // The template's reward id, count and quality lists must all be non-null, non-empty
            // and equal in length before any reward is read.
            for (int i = 0; i < questInfo.reward_ID.Count; i++)
            {
                int itemid = questInfo.reward_ID[i];
                // The Auto types keep only items whose useoc matches the player's class and map
                // AutoOne to One and AutoAll to All; when nothing matches, the result stays None
                // with empty lists.
                if (questInfo.reward_Type == StateData.rewardType.AutoAll || questInfo.reward_Type == StateData.rewardType.AutoOne)
                {
                    if (XmlData.itemTemplate.ContainsKey(itemid))
                    {
                        if (XmlData.itemTemplate[itemid].useoc == NetData.player.oc)
                        {
                            if (questInfo.reward_Type == StateData.rewardType.AutoOne)
                            {
                                ret = StateData.rewardType.One;
                            }
                            else
                            {
                                ret = StateData.rewardType.All;
                            }
                            RewardID.Add(questInfo.reward_ID[i]);
                            RewardQuality.Add((int)questInfo.reward_Quality[i]);
                            RewardCount.Add((int)questInfo.reward_Count[i]);
                        }
                    }
                }
                else if (questInfo.reward_Type == StateData.rewardType.All)
                {
                    RewardID.Add(questInfo.reward_ID[i]);
                    RewardQuality.Add((int)questInfo.reward_Quality[i]);
                    RewardCount.Add((int)questInfo.reward_Count[i]);
                    ret = StateData.rewardType.All;
                }
                else if (questInfo.reward_Type == StateData.rewardType.One)
                {
                    RewardID.Add(questInfo.reward_ID[i]);
                    RewardQuality.Add((int)questInfo.reward_Quality[i]);
                    RewardCount.Add((int)questInfo.reward_Count[i]);
                    ret = StateData.rewardType.One;
                }
            }

            // A single resulting reward is reported as All whatever the type gave. For example,
            // AutoOne with three items of which one fits the player gives All.
            if (RewardID.Count == 1)
            {
                ret = StateData.rewardType.All;
            }
        }

        return ret;
    }

    /// <summary>
    /// Logs the sprites under o that LeafComponentFinder collects: every sprite with an atlas when
    /// name is null, otherwise only those whose atlas name equals name.
    /// </summary>
    public static void CheckAtlasName(GameObject o,string name = null)
    {
        if(o == null)
        {
            return;
        }
        List<UISprite> listTemp = new List<UISprite>();
        LeafComponentFinder<UISprite>.FindObjInObj(ref listTemp, o);
        for(int i = 0; i< listTemp.Count; i++)
        {
            UISprite sp = listTemp[i];
            // Sprites without an atlas or with a null atlas name are skipped in both modes.
            if (name == null)
            {
                if (sp.atlas != null && sp.atlas.name != null)
                {
                    Debug.Log("Prefeb name= " + o.name
                          + " GameObject name = " + sp.name
                          + " Atlas name = " + sp.atlas.name
                          + " Sprite name = " + sp.spriteName);
                }
            }
            else
            {
                if (sp.atlas != null && sp.atlas.name != null)
                {
                    if (name.Equals(sp.atlas.name))
                    {
                        Debug.Log("Prefeb name= " + o.name
                              + "; GameObject name = " + sp.name
                              + "; Atlas name = " + sp.atlas.name
                              + "; Sprite name = " + sp.spriteName);
                        continue;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Splits a dash-separated string of exactly three numbers into ints in order, so 7-8-9 gives
    /// 7, 8, 9. A null input, a missing dash or a different part count gives null.
    /// </summary>
    public static List<int> DateToInt(string str)
    {
        if(str == null)
        {
            return null;
        }

        if(!str.Contains("-"))
        {
            return null;
        }
        string[] splitString = str.Split('-');
        if(splitString.Length != 3)
        {
            return null;
        }
        List<int> retData = new List<int>();
        for(int i = 0 ; i < splitString.Length;i++)
        {
            // int.Parse throws on a part that is not a number, for example an empty part from a
            // doubled dash.
            int temp = int.Parse( splitString[i]);
            retData.Add(temp);
        }

        // A value whose three parts are all zero is treated as unset and returns null.
        if (retData[0] == 0 && retData[1] == 0 && retData[2] == 0)
        {
            return null;
        }
        return retData;
    }

    /// <summary>
    /// Splits a colon-separated string of exactly three numbers, so 1:30:0 gives 1, 30, 0. Null, no
    /// colon, a different part count or all zeros give null, and a non-numeric part throws.
    /// </summary>
    public static List<int> TimeToInt(string str)
    {
        if (str == null)
        {
            return null;
        }
        if(!str.Contains(":"))
        {
            return null;
        }
        string[] splitString = str.Split(':');
        if(splitString.Length != 3)
        {
            return null;
        }
        List<int> retData = new List<int>();
        for(int i = 0 ; i< splitString.Length;i++)
        {
            int temp = int.Parse(splitString[i]);
            retData.Add(temp);
        }
        if (retData[0] == 0 && retData[1] == 0 && retData[2] == 0)
        {
            return null;
        }
        return retData;
    }

    /// <summary>
    /// Gives a display width where ASCII characters count 1 and others count 2; for example, two
    /// ASCII letters followed by one non-ASCII character give 1 + 1 + 2 = 4.
    /// </summary>
    public static int GetRealTextLength(this string str)
    {
        if (str.Length == 0)
        {
            return 0;
        }
        // The ASCII encoder turns each character it cannot encode into a question mark, byte 63,
        // which the loop counts as 2. A literal question mark in the input is byte 63 as well and
        // also counts as 2.
        ASCIIEncoding ascii = new ASCIIEncoding();
        int tempLen = 0;
        byte[] s = ascii.GetBytes(str);
        for (int i = 0; i < s.Length; i++)
        {
            if ((int)s[i] == 63)
            {
                tempLen += 2;
            }
            else
            {
                tempLen += 1;
            }
        }

        return tempLen;
    }



    /// <summary>
    /// Milliseconds from Jan1st1970 to now. Because that reference is at hour 8 UTC, the result is
    /// the Unix millisecond time minus 28,800,000.
    /// </summary>
    public static long currentTimeMillis()
    {
        return (long)(DateTime.UtcNow - Jan1st1970).TotalMilliseconds;
    }

    /// <summary>
    /// Converts a millisecond count measured from Jan1st1970 into a DateTime truncated to whole
    /// seconds. Because both helpers use the same reference, SeverTime(currentTimeMillis()) gives
    /// the current UTC time to the second.
    /// </summary>
    public static DateTime SeverTime(long t)
    {
        DateTime tempTime = Jan1st1970.AddMilliseconds((double)t);
        // Rebuilding from the parts drops the milliseconds, and the new DateTime has Kind
        // Unspecified rather than Utc. Example: t = 3,600,000 gives hour 9, minute 0 and second 0
        // on the reference day.
        return new DateTime(tempTime.Year, tempTime.Month, tempTime.Day, tempTime.Hour, tempTime.Minute, tempTime.Second);
    }

    /// <summary>
    /// Returns the straight-line distance between the points; for (0,0) and (3,4) it is 5.
    /// </summary>
    public static float V2Distance(Vector2 p1, Vector2 p2)
    {
        return Mathf.Abs(Vector2.Distance(p1, p2));
    }

    #endregion

}
