/*
 * Skill tooltip panel held as a singleton that is set in Awake and hidden in Start. ShowTips fills
 * the name, level, cost, description, icon and element sprite from the skill template table for
 * one skill level, then makes the panel visible.
 */
using UnityEngine;

public class GameUISkillTips : MonoBehaviour
{
    private static GameUISkillTips mInstance = null;
    public static GameUISkillTips Instance { get { return mInstance; } }

    public UILabel name;
    public UISprite att;
    public UILabel lv;
    public UILabel mp;
    public UILabel msg;
    public MyPetSkill icon;

    private void Awake()
    {
        mInstance = this;
    }

    // Use this for initialization
    void Start()
    {
        SetShow( false );
    }

    public void SetShow(bool bValue)
    {
        gameObject.SetActive( bValue );
    }

    public bool GetShow()
    {
        return gameObject.activeSelf;
    }

    /// <summary>
    /// level is 1-based, because every per-level array is read at level - 1, so level 1 uses index
    /// 0. An unknown skill ID returns early and leaves the panel as it was, without showing it.
    /// </summary>
    public void ShowTips( int skillID, int level )
    {
        if (!XmlData.skillTemplate.ContainsKey( skillID ))
            return;
        XmlData.s_skillTemplate skillTemplate = XmlData.skillTemplate[skillID];
        icon.Init( skillID, level );

        name.text = UIData.ColorToString(UIDataShare.GetQualityColor(skillTemplate.quality[level-1])) + LBTool.GetLanguage(skillTemplate.name[ level - 1 ]);
        lv.text = "Lv." + level;
        // Only skills that cost MP show their cost; any other cost type shows 0.
        if (skillTemplate.costType == Battle.hurtType.MP)
            mp.text = skillTemplate.cost[level - 1].ToString();
        else
            mp.text = "0";
        msg.text = LBTool.GetLanguage(skillTemplate.describe[ level - 1 ]);
        
        // Picks the element sprite from the skill type; any type other than the four listed falls
        // through to the last sprite.
        if (skillTemplate.type == StateData.skillType.AIR)
            att.spriteName = "ChongWuShuXingQi";
        else if (skillTemplate.type == StateData.skillType.WATER)
            att.spriteName = "ChongWuShuXingShui";
        else if (skillTemplate.type == StateData.skillType.EARTH)
            att.spriteName = "ChongWuShuXingDi";
        else if (skillTemplate.type == StateData.skillType.FIRE)
            att.spriteName = "ChongWuShuXingHuo";
        else
            att.spriteName = "ChongWuShuXingWu";

        SetShow(true);
    }
}
