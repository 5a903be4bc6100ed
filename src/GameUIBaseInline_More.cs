/*
 * Shows eleven attribute numbers in the pet detail tab, taken either from a live MonsterData or
 * from one built for a catalogue id. A null MonsterData blanks every label.
 */
using UnityEngine;

public class GameUIBaseInline_More : MonoBehaviour
{
    public UILabel[] attrs;

    public void Init(MonsterData data)
    {
        if (data != null)
        {
            // F0 prints each value with no decimals, so 12.6 shows as 13; labels 0 to 10 must
            // match the attribute order below.
            attrs[0].text = data.basicAttribute[StateData.pAttribute.STRENGTH_APT].ToString("F0");
            attrs[1].text = data.basicAttribute[StateData.pAttribute.AGILITY_APT].ToString("F0");

            attrs[2].text = data.basicAttribute[StateData.pAttribute.ATTACK].ToString("F0");
            attrs[3].text = data.basicAttribute[StateData.pAttribute.DEFENSE].ToString("F0");

            attrs[4].text = data.basicAttribute[StateData.pAttribute.PHY_BLOCK].ToString("F0");
            attrs[5].text = data.basicAttribute[StateData.pAttribute.MAGIC_BLOCK].ToString("F0");

            attrs[6].text = data.basicAttribute[StateData.pAttribute.SPIRIT_MAX].ToString("F0");

            attrs[7].text = data.basicAttribute[StateData.pAttribute.CRIT_PHY_POINT].ToString("F0");
            attrs[8].text = data.basicAttribute[StateData.pAttribute.CRIT_MAGIC_POINT].ToString("F0");
            attrs[9].text = data.basicAttribute[StateData.pAttribute.PHY_HURT_POINT].ToString("F0");
            attrs[10].text = data.basicAttribute[StateData.pAttribute.MAGIC_HURT_POINT].ToString("F0");
        }
        else
        {
            for (int i = 0; i < 11; i++)
            {
                attrs[i].text = string.Empty;
            }
        }

    }
    public void Init(int itemID)
    {
        // A catalogue entry has no server data, so a level 1, sublevel 1, quality 1 pet is built
        // here. RefreshPetAttribute must fill its basicAttribute before the other Init reads it.
        MonsterData data = new MonsterData();
        data.rid = itemID;
        data.level = 1;
        data.sublevel = 1;
        data.qualityID = 1;
        LBTool.RefreshPetAttribute(data);
        Init(data);
    }
}
