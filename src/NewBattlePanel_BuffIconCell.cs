/*
 * Sets the icon sprite from the first level entry of the buff's template; an unknown id leaves the
 * sprite unchanged.
 */
using UnityEngine;

public class NewBattlePanel_BuffIconCell : MonoBehaviour
{
    public UISprite Icon;
    public UILabel layer;
    // Use this for initialization
    public void Init(int id)
    {
        if (XmlData.buffTemplate.ContainsKey(id))
        {
            Icon.spriteName = XmlData.buffTemplate[id].level[0].icon;
        }
    }
}
