/*
 * Fills one ranking row from Instance_RankGroup.RankInfo at the given index: a place icon for the
 * first three rows, an optional reward item clone, and the name and title of the row's players.
 */
using UnityEngine;

public class Instance_RankCell : MonoBehaviour
{
    public UISprite Icon;
    public GameObject ItemRoot;
    public Instance_ItemCell ItemCell;
    public UILabel Name;
    public UILabel Title;

    int id;
    Instance_RankGroup.sRank_Info Data;
    public void Reset(int i)
    {
        id = i;
        Data = Instance_RankGroup.RankInfo[i];
        // Rows from index 3 on keep the prefab's icon.
        if (i == 0)
        {
            Icon.spriteName = "PaiHang1";
        }
        else if (i == 1)
        {
            Icon.spriteName = "PaiHang2";
        } 
        else if (i == 2)
        {
            Icon.spriteName = "PaiHang3";
        }
        if (Data.ItemID > 0)
        {
            GameObject cloneObj = GameObject.Instantiate(ItemCell.gameObject) as GameObject;
            if (cloneObj != null)
            {
                cloneObj.name = "" + Data.ItemID;
                Instance_ItemCell tmpItem = cloneObj.GetComponent<Instance_ItemCell>();
                if (tmpItem != null)
                {
                    tmpItem.Reset(Data.ItemID);
                }
                // The clone is re-parented under ItemRoot at a fixed position and 0.9 scale,
                // overriding the placement Instance_ItemCell.Reset gave it.
                cloneObj.transform.parent = ItemRoot.transform;
                cloneObj.transform.localScale = new Vector3(0.9f, 0.9f, 1);
                cloneObj.transform.localPosition = new Vector3(569, -69, 0);
            }
        }
        if (Data.Player.Count < 1)
        {
            Name.text = string.Empty;
            Title.text = string.Empty;
        }
        else
        {
            Name.text = Data.Player[0].Name;
            // A single player shows that player's class name, looked up by casting Class to
            // ocType; the title is left unchanged if the template is missing. Several players show
            // a shared group title.
            if (Data.Player.Count == 1)
            {
                StateData.ocType tmpOc = (StateData.ocType)Data.Player[0].Class;
                if (XmlData.roleTemplate.ContainsKey(tmpOc))
                {
                    Title.text = LBTool.GetLanguage(XmlData.roleTemplate[tmpOc].name);
                }
            }
            else
            {
                Title.text = LBTool.GetLanguage(-60001);
            }
        }
    }   

}
