/*
 * Shows the player's name, class, level, experience, pool values, three attribute groups, four
 * element gauges, battle position and a 3D role model, reading NetData.player and XmlData. Start
 * fills the static texts once. RefreshData runs on each SetShow(true), rewrites the changing
 * values and creates a model under ModelPanel; it returns early while the panel is hidden. Hiding
 * destroys the model children. GetAttr is also used by RoleInfoPanel_EquipmentPanel through the
 * static Instance, which Awake sets.
 */
using System.Collections.Generic;
using UnityEngine;
using StateData;

public class RoleInfo_BasicInfoPanel : MonoBehaviour
{
    public static RoleInfo_BasicInfoPanel Instance;
    //右侧

    public UILabel NameLb;               //名字
    public UILabel CareerLb;             //职业

    public UILabel AbilityPointLb;       //能力值

    public UILabel FrontPosLb;           //阵前
    public UILabel BackPosLb;            //阵后
    public UILabel PosLb;                //排阵

    public UILabel LvLb;                 //等级
    public UILabel ExpLb;                //经验

    public UILabel UpgradeLv;            //升级

    public UILabel HpPoolTitleLb;        //生命池
    public UILabel HpPoolNumLb;          //数值
    public UILabel HpPoolButtonLb;       //按钮上文字

    public UILabel MpPoolTitleLb;        //法力池
    public UILabel MpPoolNumLb;          //数值
    public UILabel MpPoolButtonLb;       //按钮上文字

    //3d模型
    public GameObject ModelPanel;

    //基础属性
    public UILabel[] AttrTitleGroup1Lb;  //标题
    public UILabel[] AttrDataGroup1Lb;   //数据

    public UILabel[] AttrTitleGroup2Lb;  //标题
    public UILabel[] AttrDataGroup2Lb;   //数据

    public UILabel[] AttrTitleGroup3Lb;  //标题
    public UILabel[] AttrDataGroup3Lb;   //数据

   


    //字符属性
    public GameObject[] SpecAttrGroup;   //显示列表


    //进度条
    public UISprite ExpSpr;
    public UISprite HpSpr;
    public UISprite MpSpr;

    //按钮
    public ImageButton LvUpBut; //升级按钮
    public ImageButton HpBut;  //生命池按钮
    public ImageButton MpBut;  //法力池按钮


    //选择按钮
    public UICheckbox BattleSiteCBBack;
    public UICheckbox BattlesiteCBFront;

    //3d模型
    public RoleInfo_ModelRoleControl ModelRoleContorl;

    /// <summary>
    /// Unlike the equipment panel, this acts on every call, so showing an already visible panel
    /// runs RefreshData again.
    /// </summary>
    public void SetShow(bool bValue)
    {
        if (bValue)
        {
            gameObject.SetActive(bValue);
            Init();
        }
        else
        {
            Clear();
            gameObject.SetActive(bValue);
        }
    }

    public void Open()
    {
        SetShow(true);
    }

    public void Init()
    {
        RefreshData();
    }

    /// <summary>
    /// Uses the same copy-then-destroy removal as the equipment panel's ClearModel; only the model
    /// goes, and the labels keep their text.
    /// </summary>
    public void Clear()
    {
        if (ModelPanel.transform.childCount > 0)
        {
            List<Transform> TempList = new List<Transform>();

            for (int i = 0; i < ModelPanel.transform.childCount; i++)
            {
                Transform trans = ModelPanel.transform.GetChild(i);
                if (trans != null)
                {
                    TempList.Add(trans);
                }
            }

            for (int i = 0; i < TempList.Count; i++)
            {
                DestroyImmediate(TempList[i].gameObject);
            }

            TempList.Clear();
            TempList = null;
        }
    }

    public bool GetShow()
    {
        return gameObject.activeSelf;
    }

    public void Close()
    {
        SetShow(false);
    }

  
	void Awake () 
    {
        Instance = this;
	}
	
	// Use this for initialization
	void Start () 
    {
        NameLb.text = NetData.player.name;
        CareerLb.text = LBTool.GetLanguage(XmlData.roleTemplate[NetData.player.oc].name);
        LvLb.text = "" + NetData.player.level;
        // expTemplate is indexed by level - 1, so the requirement for the current level sits one
        // slot below the level number, and level must be at least 1.
        ExpLb.text = "" + NetData.player.exp + " / " + XmlData.expTemplate[NetData.player.level - 1];

        PosLb.text = LBTool.GetLanguage(-92106);
        FrontPosLb.text = LBTool.GetLanguage(-92107);
        BackPosLb.text = LBTool.GetLanguage(-92108);

        UpgradeLv.text = LBTool.GetLanguage(-92109);
        HpPoolTitleLb.text = LBTool.GetLanguage(-92110);
        HpPoolButtonLb.text = LBTool.GetLanguage(-92111);

        MpPoolTitleLb.text = LBTool.GetLanguage(-92112);
        MpPoolButtonLb.text = LBTool.GetLanguage(-92113);

        AttrTitleGroup1Lb[0].text = LBTool.GetLanguage(-92114);
        AttrTitleGroup1Lb[1].text = LBTool.GetLanguage(-92115);
        AttrTitleGroup1Lb[2].text = LBTool.GetLanguage(-92116);
        AttrTitleGroup1Lb[3].text = LBTool.GetLanguage(-92117);
        AttrTitleGroup1Lb[4].text = LBTool.GetLanguage(-92118);

        // These seven ids, -92119 to -92125, match the equipment panel's DataTitle ids.
        AttrTitleGroup2Lb[0].text = LBTool.GetLanguage(-92119);
        AttrTitleGroup2Lb[1].text = LBTool.GetLanguage(-92120);
        AttrTitleGroup2Lb[2].text = LBTool.GetLanguage(-92121);
        AttrTitleGroup2Lb[3].text = LBTool.GetLanguage(-92122);
        AttrTitleGroup2Lb[4].text = LBTool.GetLanguage(-92123);
        AttrTitleGroup2Lb[5].text = LBTool.GetLanguage(-92124);
        AttrTitleGroup2Lb[6].text = LBTool.GetLanguage(-92125);

        AttrTitleGroup3Lb[0].text = LBTool.GetLanguage(-92126);
        AttrTitleGroup3Lb[1].text = LBTool.GetLanguage(-92127);
        AttrTitleGroup3Lb[2].text = LBTool.GetLanguage(-92128);
        AttrTitleGroup3Lb[3].text = LBTool.GetLanguage(-92129);
	}

    // Update is called once per frame
    void Update()
    {

    }


    public void RefreshData(Message msg = null)
    {
        if (GetShow() == false)
        {
            return;
        }

        CareerLb.text = LBTool.GetLanguage(XmlData.roleTemplate[NetData.player.oc].name);
        LvLb.text = "" + NetData.player.level;
        ExpLb.text = "" + NetData.player.exp + " / " + XmlData.expTemplate[NetData.player.level - 1];



        // Ratio of exp to the current level's requirement, computed in float; it is clamped to 1
        // below before filling the bar, so 5000 of 4000 shows a full bar rather than 1.25.
        float nTemp = (float)NetData.player.exp / (float)XmlData.expTemplate[NetData.player.level - 1];

        // The level-up button is enabled only from level 30 upward and once exp reaches the
        // requirement; at level 29 it stays disabled however much exp the player has.
        if (NetData.player.level >= 30 && NetData.player.exp >= XmlData.expTemplate[NetData.player.level - 1])
        {
            LvUpBut.isEnabled = true;
        }
        else
        {
            LvUpBut.isEnabled = false;
        }

        if (nTemp > 1)
        {
            nTemp = 1;
        }

        ExpSpr.fillAmount = nTemp;

        HpPoolNumLb.text = "999/999";
        MpPoolNumLb.text = "888/888";

        // GetAttr turns a missing attribute into 0, while HP and MP below keep their previous text
        // when missing.
        AttrDataGroup1Lb[0].text = "" + (int)GetAttr(pAttribute.STR);
        AttrDataGroup1Lb[1].text = "" + (int)GetAttr(pAttribute.CON);
        AttrDataGroup1Lb[2].text = "" + (int)GetAttr(pAttribute.DEX);
        AttrDataGroup1Lb[3].text = "" + (int)GetAttr(pAttribute._INT);
        AttrDataGroup1Lb[4].text = "" + (int)GetAttr(pAttribute.SPIRIT);

        if (NetData.player.basicAttribute.ContainsKey(pAttribute.HP))
        {
            AttrDataGroup2Lb[0].text = "" + (int)(NetData.player.basicAttribute[pAttribute.HP]);
        }

        AttrDataGroup2Lb[1].text = "" + (int)GetAttr(pAttribute.ATTACK);
        AttrDataGroup2Lb[2].text = "" + (int)GetAttr(pAttribute.DEF);
        AttrDataGroup2Lb[3].text = "" + (int)GetAttr(pAttribute.SPEED);

        if (NetData.player.basicAttribute.ContainsKey(pAttribute.MP))
        {
            AttrDataGroup2Lb[4].text = "" + (int)(NetData.player.basicAttribute[pAttribute.MP]);
        }

        AttrDataGroup2Lb[5].text = "" + (int)GetAttr(pAttribute.MAG_ATT);
        AttrDataGroup2Lb[6].text = "" + (int)GetAttr(pAttribute.MAG_DEF);


        AttrDataGroup3Lb[0].text = "" + (int)GetAttr(pAttribute.HIT_RATE);
        AttrDataGroup3Lb[1].text = "" + (int)GetAttr(pAttribute.CRIT_RATE);
        AttrDataGroup3Lb[2].text = "" + (int)GetAttr(pAttribute.DODGE_RATE);
        AttrDataGroup3Lb[3].text = "" + (int)GetAttr(pAttribute.ANGRY_PROTESTS_RATE);

        // Element values in the order land, water, fire, air, matching SpecAttrGroup[0] to [3].
        int[] nTempList = new int[4];

        nTempList[0] = (int)GetAttr(pAttribute.LANDELEMENT);
        nTempList[1] = (int)GetAttr(pAttribute.WATERELEMENT);
        nTempList[2] = (int)GetAttr(pAttribute.FIREELEMENT);
        nTempList[3] = (int)GetAttr(pAttribute.AIRELEMENT);

        // Each child of an element group must be named with an integer, since int.Parse throws
        // otherwise. A child is shown when its number is below the element value, so a value of 3
        // shows children named 0, 1 and 2 and hides the rest.
        for (int i = 0; i < 4; i++)
        {
            int count = SpecAttrGroup[i].transform.childCount;
            for (int j = 0; j < count; j++)
            {
                Transform trans = SpecAttrGroup[i].transform.GetChild(j);
                if (trans != null)
                {
                    int nValue = int.Parse(trans.gameObject.name);

                    if(nValue < nTempList[i])
                    {
                        trans.gameObject.SetActive(true);
                    }
                    else
                    {
                        trans.gameObject.SetActive(false);
                    }
                }
            }
        }

        //显示3d模型
        Transform model = InstanceManager.InstanceTemp(NetData.player.roleID, gameType.ROLE, ModelPanel.transform);

        // Same placement as the equipment panel's model: handed to ModelRoleContorl for drag
        // rotation, moved to z -50, scaled by 240 and turned 180 degrees.
        ModelRoleContorl.Model = model;

        model.localPosition = new Vector3(0, 0, -50);
        model.localScale = new Vector3(240, 240, 240);

        model.Rotate(new Vector3(0, 180, 0));

        ModelPanel.transform.localPosition = new Vector3(-475, -40, 1);

        
        // The pool maximum is level times 10000, so a level 5 player sees hpPool over 50000.
        HpPoolNumLb.text = NetData.player.hpPool + "/" + NetData.player.level * 10000;
        HpSpr.fillAmount = NetData.player.hpPool / (NetData.player.level * 10000);

        MpPoolNumLb.text = NetData.player.mpPool + "/" + NetData.player.level * 10000;
        MpSpr.fillAmount = NetData.player.mpPool / (NetData.player.level * 10000);
        
        AbilityPointLb.text = LBTool.GetLanguage(-92105) + " " + NetData.player.BattlePower;

        SetBattleSite();
    }

    /// <summary>
    /// battleSite 0 checks the back box and any other value checks the front box; the boxes are
    /// changed only when the wanted one is not already checked, so a matching state is left alone.
    /// </summary>
    public void SetBattleSite()
    {
        if (NetData.player.battleSite == 0)
        {
            if (BattleSiteCBBack.isChecked == false)
            {
                BattlesiteCBFront.isChecked = false;
                BattleSiteCBBack.isChecked = true;
            }

        }
        else
        {
            if (BattlesiteCBFront.isChecked == false)
            {
                BattleSiteCBBack.isChecked = false;
                BattlesiteCBFront.isChecked = true;
            }
        }
    }

    /// <summary>
    /// Returns the attribute from basicAttribute, or 0 when the key is missing.
    /// </summary>
    public float GetAttr(pAttribute nType)
    {
        if (NetData.player.basicAttribute.ContainsKey(nType))
        {
            return NetData.player.basicAttribute[nType];
        }

        return 0;
    }
}
