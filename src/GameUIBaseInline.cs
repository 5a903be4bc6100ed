using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// 宠物图鉴头像界面
/// </summary>
public class GameUIBaseInline : MonoBehaviour
{
    #region 成员变量
    /// <summary> 宠物名字 </summary>
    public UILabel name;
    /// <summary> 宠物等阶 </summary>
    public UILabel dengJie;
    /// <summary> 宠物星级 </summary>
    public MyPetStar star;
    /// <summary>
    /// Element icon of the pet.
    /// </summary>
    public UISprite attrs;
    /// <summary> 宠物角色 </summary>
    public GameObject avatar;
    /// <summary> 宠物技能列表主动技能 </summary>
    public MyPetSkill[] skillZhu;
    /// <summary> 宠物技能列表被动技能 </summary>
    public MyPetSkill[] skillFu;
    /// <summary> 宠物基本属性界面 </summary>
    public GameUIBaseInline_Base inlineBase;
    /// <summary> 宠物详细属性界面 </summary>
    public GameUIBaseInline_More inlineMore;
    /// <summary> 宠物出没界面 </summary>
    public GameUIBaseInline_Place inlinePlace;

    /// <summary>
    /// Tab checkboxes; index 0 is the base-attribute tab handled by OnChoose0.
    /// </summary>
    public UICheckbox[] checkList;
    #endregion

    private void Awake()
    {
        // Subscribed in Awake and removed in OnDestroy so the handler is registered for exactly
        // the object's lifetime.
        UIManager.AddEvent(UIManager.UIEvent.ModRefresh, RefreshMoedel);
    }


    private void OnDestroy()
    {
        UIManager.RemoveEvent(UIManager.UIEvent.ModRefresh, RefreshMoedel);
    }


    /// <summary>
    /// Id of the pet being shown; RefreshMoedel compares incoming refreshes against it.
    /// </summary>
    private int itemID;
    private MonsterData data;


    /// <summary>
    /// Shows an owned pet from live data; null clears every field.
    /// </summary>
    public void Init(MonsterData data)
    {
        this.data = data;
        if (data != null)
        {
            // The template id is stored so model refreshes and tabs still resolve when data is
            // later cleared by the other Init.
            itemID = data.rid;
            int id = data.rid;
            XmlData.s_monsterTemplate xmlMonster = XmlData.monsterTemplate[id];
            // Throws if qualityID is missing from the pet quality template.
            StateData.Quality quality = XmlData.petQuaTemplate[data.qualityID].quality;
            //#region 名称
            name.text = UIData.ColorToString(UIDataShare.GetQualityColor(quality)) + data.name;
            //#endregion
            //#region 等阶
            dengJie.text = data.sublevel + "阶";
            //#endregion
            //#region 星级
            star.starNum = xmlMonster.rareRank;
            //#endregion
            //#region 属性
            attrs.spriteName = LBTool.GetMonsterElementName(LBTool.GetMonsterElement(id));
            attrs.gameObject.SetActive(true);
            //#endregion
            //#region 头像
            InstanceManager.InstanceTemp(id, StateData.gameType.MONSTER, avatar.transform, string.Empty);
            // The avatar is turned 135 degrees on Y; the same angle is reapplied in the other Init
            // and after a model refresh.
            avatar.transform.localEulerAngles = new Vector3(0, 135, 0);
            avatar.SetActive(true);
            //#endregion
            //#region 技能
            for (int i = 1; i <= 8; i++)
            {
                // Skill slots 1 to 4 are active skills and 5 to 8 passive, so a slot number maps
                // to index slot-1 or slot-5.
                if (i <= 4)
                {
                    if (data.skill.ContainsKey((byte)i))
                    {
                        skillZhu[i - 1].Init(data.skill[(byte)i].id, data.skill[(byte)i].lv);
                    }
                    else
                    {
                        // Empty slots are initialised with id 0 and level 0 so a reused widget
                        // shows nothing.
                        skillZhu[i - 1].Init(0, 0);
                    }
                }
                else if (data.skill.ContainsKey((byte)i))
                {
                    skillFu[i - 5].Init(data.skill[(byte)i].id, data.skill[(byte)i].lv);
                }
                else
                {
                    skillFu[i - 5].Init(0, 0);
                }
            }
            //#endregion
        }
        else
        {
            //#region 名称
            name.text = string.Empty;
            //#endregion
            //#region 等阶
            dengJie.text = string.Empty;
            //#endregion
            //#region 星级
            star.starNum = 0;
            //#endregion
            //#region 属性
            attrs.gameObject.SetActive(false);
            //#endregion
            //#region 头像
            avatar.SetActive(false);
            //#endregion
            //#region 技能
            for (int i = 0; i < 4; i++)
            {
                // Assumes both skill arrays hold at least four entries.
                skillZhu[i].Init(0, 0);
                skillFu[i].Init(0, 0);
            }
            //#endregion
        }
        // Base tab is forced on and OnChoose0 called directly, so the base panel refreshes even if
        // the checkbox was already checked.
        checkList[0].isChecked = true;
        OnChoose0(true);
    }

    /// <summary>
    /// Handbook view from a template id only: data is cleared so the tabs build defaults from
    /// itemID; 0 clears the view.
    /// </summary>
    public void Init(int petItemId)
    {
        data = null;
        itemID = petItemId;
        if (petItemId != 0)
        {
            XmlData.s_monsterTemplate xmlMonster = XmlData.monsterTemplate[petItemId];
            //#region 名称
            name.text = LBTool.GetLanguage(xmlMonster.name);
            //#endregion
            //#region 等阶
            dengJie.text = "1阶";
            //#endregion
            //#region 星级
            star.starNum = xmlMonster.rareRank;
            //#endregion
            //#region 属性
            attrs.spriteName = LBTool.GetMonsterElementName(LBTool.GetMonsterElement(petItemId));
            attrs.gameObject.SetActive(true);
            //#endregion
            //#region 头像
            InstanceManager.InstanceTemp(petItemId, StateData.gameType.MONSTER, avatar.transform, string.Empty);
            avatar.transform.localEulerAngles = new Vector3(0, 135, 0);
            avatar.SetActive(true);
            //#endregion
            //#region 技能
            XmlData.s_petTemplate xmlPet = XmlData.petTemplate[petItemId];
            // Active skills come from the pet template in order; passive slots are always empty in
            // the handbook.
            for (int i = 0; i < 4; i++)
            {
                //#region 主动技能
                skillZhu[i].isTuJian = true;
                // Assumes skillLv has at least as many entries as skillID.
                if (i < xmlPet.skillID.Count)
                {
                    skillZhu[i].Init(xmlPet.skillID[i], xmlPet.skillLv[i]);
                }
                else
                {
                    skillZhu[i].Init(0, 0);
                }
                //#endregion
                //#region 被动技能
                skillFu[i].isTuJian = true;
                skillFu[i].Init(0, 0);
                //#endregion
            }
            //#endregion
        }
        else
        {
            //#region 名称
            name.text = string.Empty;
            //#endregion
            //#region 等阶
            dengJie.text = string.Empty;
            //#endregion
            //#region 星级
            star.starNum = 0;
            //#endregion
            //#region 属性
            attrs.gameObject.SetActive(false);
            //#endregion
            //#region 头像
            avatar.SetActive(false);
            //#endregion
            //#region 技能
            for (int i = 0; i < 4; i++)
            {
                skillZhu[i].Init(0, 0);
                skillFu[i].Init(0, 0);
            }
            //#endregion
        }
        // Base tab is forced on and OnChoose0 called directly, as in the other Init, so the base
        // panel refreshes even if the checkbox was already checked.
        checkList[0].isChecked = true;
        OnChoose0(true);

    }


    /// <summary>
    /// Tab handlers run only for the checkbox being turned on; each shows its own panel and hides
    /// the other two.
    /// </summary>
    private void OnChoose0(bool value)
    {
        if (value)
        {
            //#region 基础
            inlineBase.gameObject.SetActive(true);
            if (data != null)
            {
                inlineBase.Init(data.rid);
            }
            else
            {
                inlineBase.Init(itemID);
            }
            //#endregion
            //#region 面板
            inlineMore.gameObject.SetActive(false);
            //#endregion
            //#region 出没
            inlinePlace.gameObject.SetActive(false);
            //#endregion
        }
    }
    private void OnChoose1(bool value)
    {
        if (value)
        {
            //#region 基础
            inlineBase.gameObject.SetActive(false);
            //#endregion
            //#region 面板
            inlineMore.gameObject.SetActive(true);
            if (data != null)
            {
                inlineMore.Init(data);
            }
            else
            {
                inlineMore.Init(itemID);
            }
            //#endregion
            //#region 出没
            inlinePlace.gameObject.SetActive(false);
            //#endregion
        }
    }
    private void OnChoose2(bool value)
    {
        if (value)
        {
            //#region 基础
            inlineBase.gameObject.SetActive(false);
            //#endregion
            //#region 面板
            inlineMore.gameObject.SetActive(false);
            //#endregion
            //#region 出没
            inlinePlace.gameObject.SetActive(true);
            if (data != null)
            {
                inlinePlace.Init(data.rid);
            }
            else
            {
                inlinePlace.Init(itemID);
            }
            //#endregion
        }
    }

    private void RefreshMoedel(Message msg)
    {
        // Hidden panels skip rebuilding the model; it is rebuilt on the next Init.
        if (!gameObject.activeSelf)
            return; // 若界面隐藏，则不刷新
        int itemId = msg.arg1;
        int refreshType = msg.arg2;
        if (itemId == 0)
            return;
        if (itemId != itemID)
            return; // 若不为用户查看的宠物，则不刷新
        // arg2 of 2 marks a model refresh; other refresh types are ignored here.
        if ((StateData.MODRefresh)refreshType != StateData.MODRefresh.PetModel)
            return; // 非模型刷新
        InstanceManager.InstanceTemp(itemID, StateData.gameType.MONSTER, avatar.transform, string.Empty);
        avatar.transform.localEulerAngles = new Vector3(0, 135, 0);
        avatar.gameObject.SetActive(true);
        return;
    }
}
