/*
 * Shows one skill slot, used both for the pet's own skills and for the candidate list in
 * GameUIPet_Skill. Init shows the level and a quality-coloured name, or an empty-slot hint when
 * skillID is 0. Clicking one of the pet's own skills reports the slot to GameUIPet_Skill. Clicking
 * a list entry toggles its selection and switches the panel between the choose-my-skill view and
 * the target skill display.
 */
using UnityEngine;

public class PetSkill : MonoBehaviour {

    public MyPetSkill skill;
    public UILabel lv;
    public UISprite lvSprite;
    public GameObject focus;
    public UILabel name;
    public UILabel toast;

    [HideInInspector]
    public int skillID;
    [HideInInspector]
    public byte skillLv;
    [HideInInspector]
    public int index;//技能位置
    [HideInInspector]
    public int id;

    public void Init(int skillID, byte skillLv, int index, int id = 0) {
        this.skillID = skillID;
        this.skillLv = skillLv;
        this.index = index;
        this.id = id;

        skill.Init(skillID, skillLv);

        // skillID 0 marks an empty slot: no level or name, and the hint label is shown.
        if (skillID == 0) {
            lv.text = string.Empty;
            lvSprite.gameObject.SetActive(false);
            name.text = string.Empty;
            toast.gameObject.SetActive(true);
        } else {
            lv.text = skillLv.ToString();
            lvSprite.gameObject.SetActive(true);
            toast.gameObject.SetActive(false);
            XmlData.s_skillTemplate skillData = XmlData.skillTemplate[skillID];
            // The quality and name arrays are indexed by skillLv-1, so a real skill needs level 1
            // or more; level 3 reads entry 2.
            name.text = UIData.ColorToString(UIDataShare.GetQualityColor(skillData.quality[skillLv - 1])) + LBTool.GetLanguage(skillData.name[skillLv - 1]);
        }
    }

    /// <summary>
    /// 点击自己的技能
    /// </summary>
    public void ButtonChooseMySkill() {
        // A slot that is already focused returns without notifying the panel again.
        if (focus.gameObject.activeSelf) {
            return;
        }
        GameUIPet_Skill.Instance.ButtonChooseMySkill(skillID, skillLv, index);
        focus.gameObject.SetActive(true);
    }

    /// <summary>
    /// 点击下方可替换的技能
    /// </summary>
    public void ButtonChooseListSkill() {
        bool value = !focus.activeSelf;
        focus.gameObject.SetActive(value);
        if (value) {
            GameUIPet_Skill.Instance.ShowChooseMySkill();
        } else {
            // After a deselect, every list entry is scanned. If any is still focused the choose
            // view stays; otherwise the panel shows the target skill again.
            bool other = false;
            foreach (GameObject go in GameUIPet_Skill.Instance.objList) {
                if (go.GetComponent<PetSkill>().focus.activeSelf) {
                    other = true;
                }
            }
            if (other) {
                GameUIPet_Skill.Instance.ShowChooseMySkill();
            } else {
                GameUIPet_Skill.Instance.ShowSkill(GameUIPet_Skill.Instance.targetSkillID, GameUIPet_Skill.Instance.targetSkillLv, GameUIPet_Skill.Instance.targetSkillPosition);
            }
        }
    }
}
