/*
 * Renders one pet entry in the collection list: head, star rarity, element icon, fragment
 * progress, name, up to four skills and an exchange button. GameUIPetMap calls Init with an id
 * from its filtered list, and id 0 clears every widget. Its buttons either send an exchange
 * request directly or hand the id back to GameUIPetMap.Instance to open the detail view.
 */
using System;
using UnityEngine;

public class PetMapItem : MonoBehaviour
{
    //编号.
    [HideInInspector]
    public int itemID = 0;

    public MyPetHead petHead;
    public MyPetStar petStar;

    //进度条.
    public UISlider petParts;
    public UILabel petPartsLabel;

    //属性.
    public UISprite petAttr;

    //名字.
    public UILabel petName;

    //技能数组.
    public MyPetSkill[] petSkill;

    //合成按钮.
    public ImageButton petChange;

    /// <summary>
    /// Stores the id and redraws at once; pooled entries are reused by calling this with a new id.
    /// </summary>
    public void Init(int itemID)
    {
        this.itemID = itemID;

        Refresh();
    }

    public void Refresh()
    {
        if (itemID != 0)
        {
            XmlData.s_monsterTemplate petMonster = XmlData.monsterTemplate[itemID];

            petHead.itemID = itemID;
            petStar.starNum = petMonster.rareRank;
            StateData.PetElement itemElement = LBTool.GetMonsterElement(itemID);
            petAttr.spriteName = LBTool.GetMonsterElementName(itemElement);
            petAttr.gameObject.SetActive(true);

            //拥有数量.
            int num = 0;
            if (NetData.player.petPartsList.ContainsKey(petMonster.petFragment))
            {
                num = NetData.player.petPartsList[petMonster.petFragment];
            }

            //进度条.
            if (petMonster.fraExc != 0)
            {
                // For example, 3 owned of 10 needed gives 0.3; a fraExc of 0 sets the bar to 0
                // rather than dividing by zero.
                petParts.sliderValue = (float)num / (float)petMonster.fraExc;
            }
            else
            {
                petParts.sliderValue = 0;
            }

            //合成按钮.
            if (num >= petMonster.fraExc && petMonster.fraExc != 0)
            {
                petChange.isEnabled = true;
            }
            else
            {
                petChange.isEnabled = false;
            }

            petPartsLabel.text = num + "/" + petMonster.fraExc;

            petName.text = UIData.ColorToString(UIDataShare.GetQualityColor(StateData.Quality.WHITE)) + LBTool.GetLanguage(petMonster.name);

            // The id must be in petTemplate, and skillLv must be at least as long as skillID,
            // since both are read at index i; unused slots are cleared with Init(0, 0).
            XmlData.s_petTemplate temp = XmlData.petTemplate[itemID];
            for (int i = 0; i < 4; i++)
            {
                if (i < temp.skillID.Count)
                {
                    petSkill[i].Init(temp.skillID[i], temp.skillLv[i]);
                }
                else
                {
                    petSkill[i].Init(0, 0);
                }
            }
        }
        else
        {
            petChange.isEnabled = false;
            petParts.sliderValue = 0;
            petPartsLabel.text = string.Empty;
            petHead.itemID = 0;
            petStar.starNum = 0;
            // The element icon is hidden here and shown again in the other branch.
            petAttr.gameObject.SetActive(false);

            petName.text = string.Empty;

            for (int i = 0; i < 4; i++)
            {
                petSkill[i].Init(0, 0);
            }
        }
    }

    public void ButtonChange()
    {
        // Id 0 marks a cleared entry, so nothing is sent for it.
        if (itemID != 0)
        {
            NetWorkManager.Send_PetMap_Change(itemID);
        }
    }

    public void ButtonChoose()
    {
        // Opens the detail view for this entry's pet through the map screen's singleton.
        GameUIPetMap.Instance.ButtonChoose(itemID);
    }
}
