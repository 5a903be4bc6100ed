/*
 * Builds a popup of four hints: skill study, equipment strengthening, pet aptitude training and
 * pet training. CanDoMsgCheck asks RolePanel, GameUIStrengthen and GameUIPetPanel for a state per
 * hint and refills canDoMsgList, adding the hints judged Enough first. RefreshList then turns that
 * dictionary into rows. Clicking a row closes the popup and opens the matching panel.
 * SetShow(true) runs the check and then the list build, in that order, at a given position. A
 * static instance is set in Awake, and the popup starts hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 可操作提示界面
/// </summary>
public class GameUICanDoMsg : MonoBehaviour
{
    private static GameUICanDoMsg mInstance;
    /// <summary>
    /// Returns the instance whose Awake ran last; null before any has run.
    /// </summary>
    public static GameUICanDoMsg Instance
    {
        get
        {
            return mInstance;
        }
    }

    /// <summary>
    ///  0：学习/提升技能  1：强化装备 2：宠物培养 3：宠物训练
    /// </summary>
    public enum CanDoMsgType
    {
        /// <summary>
        /// These values double as dictionary keys and as ButtonMessage.arg1, which ButtonChoose
        /// switches on as 0 to 3.
        /// </summary>
        PlayerStudyOrUpdateSkill = 0,
        Strength = 1,
        PetZiZhiUpdate = 2,
        PetXunLianUpdate = 3,
    }
    /// <summary> 提示列表 </summary>
    public GameObject grid;
    public GameObject one;
    [HideInInspector]
    public List<GameObject> objList = new List<GameObject>();

    /// <summary>
    /// Maps a CanDoMsgType value to the int of its CanDoMsgState; it is rebuilt on each
    /// CanDoMsgCheck.
    /// </summary>
    public Dictionary<int, int> canDoMsgList = new Dictionary<int, int>();





    private void Awake()
    {
        mInstance = this;
    }


    private void Start()
    {
        // Starts hidden; the popup appears only through SetShow(true).
        SetShow(false, 0, 0);
    }


    public void SetShow(bool bValue, float x = 0, float y = 0)
    {
        if (bValue)
        {
            // The check must come first because RefreshList reads canDoMsgList; x and y set the
            // world position while z is kept.
            CanDoMsgCheck();
            transform.position = new Vector3(x, y, transform.position.z);
            RefreshList();
        }
        gameObject.SetActive(bValue);
    }
    public bool GetShow()
    {
        return this.gameObject.activeSelf;
    }




    public void RefreshList()
    {
        // count indexes both the pooled rows and the row position. Rows past objList.Count are
        // cloned from one and stacked 78 units apart, so the third row sits at y = -156.
        int count = 0;
        foreach (var item in canDoMsgList)
        {
            GameObject obj = null;
            if (count < objList.Count)
            {
                obj = objList[count];
            }
            else
            {
                GameObject temp = UnityEngine.Object.Instantiate(one) as GameObject;
                temp.name = count.ToString();
                temp.transform.parent = grid.transform;
                temp.transform.localPosition = new Vector3(0, -78 * count, 0);
                temp.transform.localScale = Vector3.one;
                temp.gameObject.SetActive(true);
                objList.Add(temp);
                obj = temp;
            }
            var center = obj.transform;
            ButtonMessage message = center.GetComponent<ButtonMessage>();
            message.arg1 = item.Key;
            // Each row template needs children named Icon, Label and Sprite.
            UISprite icon = center.FindChild("Icon").GetComponent<UISprite>();
            UILabel name = center.FindChild("Label").GetComponent<UILabel>();
            UISprite background = center.FindChild("Sprite").GetComponent<UISprite>();
            switch ((CanDoMsgType)message.arg1)
            {
                case CanDoMsgType.PlayerStudyOrUpdateSkill:
                    icon.spriteName = "TiShengJiNeng";
                    icon.MakePixelPerfect();
                    name.text = "技能可学习";
                    break;
                case CanDoMsgType.Strength:
                    icon.spriteName = "TiShengQiangHua";
                    icon.MakePixelPerfect();
                    name.text = "装备可强化";
                    break;
                case CanDoMsgType.PetZiZhiUpdate:
                    icon.spriteName = "TiShengPeiYang";
                    icon.MakePixelPerfect();
                    name.text = "宠物可培养";
                    break;
                case CanDoMsgType.PetXunLianUpdate:
                    icon.spriteName = "TiShengXunLian";
                    icon.MakePixelPerfect();
                    name.text = "宠物可训练";
                    break;
            }

            // A stored state of 2 shows the row at full opacity; any other state dims icon, label
            // and background to 0.6.
            if (item.Value == 2)
            {
                background.alpha = 1;
                name.alpha = 1;
                icon.alpha = 1;
            }
            else
            {
                background.alpha = 0.6f;
                name.alpha = 0.6f;
                icon.alpha = 0.6f;
            }
            count++;
        }
    }

    #region 关闭按钮
    public void ButtonExit()
    {
        SetShow(false, 0, 0);
    }
    #endregion
    /// <summary>
    /// 检查各项功能是否可操作，并刷新提示列表
    /// </summary>
    /// <param name="msg"></param>
    /// <returns> 任一功能可用时返回true </returns>
    public bool CanDoMsgCheck(Message msg = null)
    {
        // Each hint lands in exactly one of these two dictionaries, so no key is added twice to
        // canDoMsgList.
        Dictionary<int, int> enough = new Dictionary<int, int>();
        Dictionary<int, int> unEnough = new Dictionary<int, int>();

        #region 技能学习与提升
        bool studyFlag = false;
        StateData.CanDoMsgState state = StateData.CanDoMsgState.ConditionError;
        state = RolePanel.Instance.CheckSkillAdvAvailable();
        if (state == StateData.CanDoMsgState.Enough)
        {
            enough.Add((int)CanDoMsgType.PlayerStudyOrUpdateSkill, (int)state);
        }
        else
        {
            unEnough.Add((int)CanDoMsgType.PlayerStudyOrUpdateSkill, (int)state);
        }
        // A hint counts toward the return value unless its state is UseError, even when it is not
        // Enough.
        if (state != StateData.CanDoMsgState.UseError)
        {
            studyFlag = true;
        }
        #endregion

        #region 装备强化
        bool strengthFlag = false;
        state = GameUIStrengthen.Instance.CheckStrength();
        if (state == StateData.CanDoMsgState.Enough)
        {
            enough.Add((int)CanDoMsgType.Strength, (int)state);
        }
        else
        {
            unEnough.Add((int)CanDoMsgType.Strength, (int)state);
        }
        if (state != StateData.CanDoMsgState.UseError)
        {
            strengthFlag = true;
        }
        #endregion

        #region 资质提升功能检查
        bool ziZhiFlag = false;
        state = GameUIPetPanel.Instance.CheckZiZhiUpdate();
        if (state == StateData.CanDoMsgState.Enough)
        {
            enough.Add((int)CanDoMsgType.PetZiZhiUpdate, (int)state);
        }
        else
        {
            unEnough.Add((int)CanDoMsgType.PetZiZhiUpdate, (int)state);
        }
        if (state != StateData.CanDoMsgState.UseError)
        {
            ziZhiFlag = true;
        }
        #endregion

        #region 宠物训练功能检查
        bool xunLianFlag = false;
        state = GameUIPetPanel.Instance.CheckXunLianUpdate();
        if (state == StateData.CanDoMsgState.Enough)
        {
            enough.Add((int)CanDoMsgType.PetXunLianUpdate, (int)state);
        }
        else
        {
            unEnough.Add((int)CanDoMsgType.PetXunLianUpdate, (int)state);
        }
        if (state != StateData.CanDoMsgState.UseError)
        {
            xunLianFlag = true;
        }
        #endregion

        // Cleared before refilling, so the dictionary holds just the four results of this check.
        canDoMsgList.Clear();
        #region 可做标记
        foreach (var item in enough)
        {
            canDoMsgList.Add(item.Key, item.Value);
        }
        #endregion
        #region 不可做标记
        foreach (var item in unEnough)
        {
            canDoMsgList.Add(item.Key, item.Value);
        }
        #endregion

        // Example: skill UseError, strengthen ConditionError and both pet checks UseError gives
        // true, because the strengthen state is not UseError.
        return studyFlag || strengthFlag || ziZhiFlag || xunLianFlag;
    }



    #region 选择某一提示
    public void ButtonChoose(GameObject obj)
    {
        // The popup closes before the target panel opens; arg1 carries the CanDoMsgType value
        // stored by RefreshList.
        SetShow(false, 0, 0);
        ButtonMessage message = obj.GetComponent<ButtonMessage>();
        switch (message.arg1)
        {
            case 0:
                RolePanel.Instance.SetShow(true,3);
                break;
            case 1:
                GameUIEquipUp.Instance.SetShow(true);
                break;
            case 2:
                GameUIPetPanel.Instance.OpenAndChoose(4);
                break;
            case 3:
                GameUIPetPanel.Instance.OpenAndChoose(2);
                break;
        }
    }
    #endregion
}
