/*
 * Fills the base tab of the pet view with three element icons and five growth sliders for a
 * monster id. An id of 0 hides the icons and zeroes the sliders instead. GameUIBaseInline calls
 * Init with either the owned pet's rid or a catalogue id.
 */
using UnityEngine;

public class GameUIBaseInline_Base : MonoBehaviour
{
    public UISprite[] attrsSprite;
    public UISlider[] attrsSlider;



    public void Init(int itemID)
    {
        if (itemID != 0)
        {
            // The middle icon is the monster's own element, flanked by the elements returned by
            // GetBadElement and GetGoodElement.
            StateData.PetElement element = LBTool.GetMonsterElement(itemID);

            #region 属性图片
            attrsSprite[0].spriteName = LBTool.GetMonsterElementName(LBTool.GetBadElement(element));
            attrsSprite[0].gameObject.SetActive(true);
            attrsSprite[1].spriteName = LBTool.GetMonsterElementName(element);
            attrsSprite[1].gameObject.SetActive(true);
            attrsSprite[2].spriteName = LBTool.GetMonsterElementName(LBTool.GetGoodElement(element));
            attrsSprite[2].gameObject.SetActive(true);
            #endregion
            #region 属性量
            XmlData.s_monsterTemplate xmlMonster = XmlData.monsterTemplate[itemID];
            // Growth values come from the pet template looked up by the monster's species, not by
            // itemID itself.
            XmlData.s_petTemplate xmlPet = XmlData.petTemplate[xmlMonster.species];
            float max = 5f;
            // Each slider maps a growth value onto a scale capped at 5: a strUpLevel of 1.3 gives
            // (1.3 + 0.7) / 0.8 / 2 = 1.25, so sliderValue becomes 0.25.
            float temp = (xmlPet.strUpLevel + 0.7f) / 0.8f / 2;
            attrsSlider[0].sliderValue = temp / max;

            temp = (xmlPet.dexUpLevel + 0.7f) / 0.8f / 2;
            attrsSlider[1].sliderValue = temp / max;

            temp = (xmlPet.intUpLevel + 0.7f) / 0.8f / 2;
            attrsSlider[2].sliderValue = temp / max;

            temp = (xmlPet.spiritUpLevel + 0.7f) / 0.8f / 2;
            attrsSlider[3].sliderValue = temp / max;

            temp = (xmlPet.conUpLevel + 0.7f) / 0.8f / 2;
            attrsSlider[4].sliderValue = temp / max;

            #endregion
        }
        else
        {
            #region 属性图片
            attrsSprite[0].gameObject.SetActive(false);
            attrsSprite[1].gameObject.SetActive(false);
            attrsSprite[2].gameObject.SetActive(false);
            #endregion
            #region 属性量
            for (int i = 0; i < 5; i++)
            {
                attrsSlider[i].sliderValue = 0;
            }
            #endregion
        }
    }

}
