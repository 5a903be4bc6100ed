/*
 * Shows one map entry with its world-area icon and localized name; clicking it moves toward that
 * map and closes whichever pet window is open.
 */
using UnityEngine;

public class BaseInline_Place_Item : MonoBehaviour
{
    public UISprite map;
    public UILabel mapName;
    private int mapID;

    public void Init(int mapID)
    {
        this.mapID = mapID;
        var template = XmlData.mapTemplate[mapID];
        map.spriteName = template.sWorldAreaIcon;

        mapName.text = LBTool.GetLanguage(template.name);
    }
    public void ButtonChoose()
    {
        // The move is issued first; if both pet windows show, only the pet map is closed, since
        // the branches are exclusive.
        InputControl.Instance.FunctionMove(mapID, StateData.gameType.MONSTER, 0, null);
        if (GameUIPetMap.Instance.GetShow())
        {
            GameUIPetMap.Instance.SetShow(false);
        }
        else if (GameUIPetPanel.Instance.GetShow())
        {
            GameUIPetPanel.Instance.SetShow(false);
        }
    }
}
