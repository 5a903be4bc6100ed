using UnityEngine;

/// <summary>
/// A skill slot: the skill's icon in the frame of its quality at that level; skill 0 leaves the slot
/// empty. In the pet book (isTuJian) a click on the slot shows the skill's tips; elsewhere the row
/// around the slot takes the click.
/// </summary>
public class MyPetSkill : MonoBehaviour
{
	public UISprite icon;
	public UISprite quality;
	public bool isTuJian;
	private int mSkillID;
	private int mLevel;

	public void Init(int skillID, int level)
	{
		mSkillID = skillID;
		mLevel = level;
		icon.gameObject.SetActive(skillID != 0);
		quality.gameObject.SetActive(skillID != 0);
		if (skillID != 0)
		{
			XmlData.s_skillTemplate temp = XmlData.skillTemplate[skillID];
			icon.spriteName = temp.icon;
			LBTool.SetQuality(quality, temp.quality[level - 1]);
		}
	}

	void OnClick()
	{
		if (isTuJian && mSkillID != 0)
		{
			GameUISkillTips.Instance.ShowTips(mSkillID, mLevel);
		}
	}
}
