/*
 * Target-selection panel for a pet: callers set TargetType and id before showing it, and Init, run
 * when the panel becomes visible, shows the skill name row only for Skill targets, filling it from
 * the skill template.
 */
using Wnd_Interface;
using UnityEngine;
public class NewBattlePanel_PetTargetGroup : MonoBehaviour
{
    public static NewBattlePanel_PetTargetGroup Instance;
    public static BattleData battleData;

    public enum eTargetType
    {
        Atk,
        Skill,
    };
    public float CloseTime;

    /// <summary>
    /// Read only in Init, so a change while the panel is shown takes effect on the next opening.
    /// </summary>
    public eTargetType TargetType;
    public int id;

    public GameObject SkillGroup;
    public UILabel SkillName;

    #region 功能
    public void SetShow(bool bValue)
    {
        if (bValue && !GetShow())
        {
            gameObject.SetActive(bValue);
            Init();
        }
        else if (!bValue && GetShow())
        {
            Clear();
            gameObject.SetActive(bValue);
        }
    }

    public bool GetShow()
    {
        return (gameObject.activeSelf);
    }

    public void Open(float OpenTime = 0.0f)
    {
        new WaitForSeconds(OpenTime);
        SetShow(true);
    }

    public float Close()
    {
        SetShow(false);
        return CloseTime;
    }

    public void Init()
    {
        battleData = Battle.battleData;
        if (TargetType == eTargetType.Atk)
        {
            SkillGroup.SetActive(false);
        }
        else if (TargetType == eTargetType.Skill)
        {
            SkillGroup.SetActive(true);
            if (XmlData.skillTemplate.ContainsKey(id))
            {
                // Only the first name entry is used; an id missing from the template leaves the
                // old label text.
                SkillName.text = LBTool.GetLanguage( XmlData.skillTemplate[id].name[0]);
            }
        }
    }

    public void Clear()
    {

    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        battleData = Battle.battleData;
    }

    void Update()
    {

    }

    void LateUpdate()
    {

    }
    #endregion
}
