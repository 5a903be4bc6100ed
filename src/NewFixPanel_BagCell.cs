/*
 * Script inside each repair grid cell. Its identity comes from its parent's name, set by
 * NewFixPanel_BagGroup: "Empty" for padding, otherwise the item id. ResetData uses that name to
 * show the icon and quality. When the cell's checkbox is activated, it sends its id to
 * NewFixPanel's SetTip and ResetCost.
 */
using UnityEngine;
public class NewFixPanel_BagCell : MonoBehaviour
{
    /// <summary>
    /// Parsed from the parent name in ResetData. It keeps its default of 0 for Empty cells.
    /// </summary>
    System.Int16 id;
    public UISprite Icon;
    public UISprite Quality;
    public UICheckbox CB;
    #region MonoBehavior
    void Start()
    {

    }

    void Update()
    {

    }

    #endregion

    #region 操作
    /// <summary>
    /// In Equip mode the id is cast to equipType as a key into NetData.player.equip. In Bag mode it
    /// is used directly as the bag key. Items with no template keep their default icon. bFocus
    /// pre-checks the checkbox for the cell chosen by RefreshBag.
    /// </summary>
    public void ResetData(bool bFocus = false)
    {
        if (NewFixPanel.Instance.FixItemType == NewFixPanel.eFixItemType.Equip)
        {
            if (transform.parent.gameObject.name.Equals("Empty"))
            {
                Quality.gameObject.SetActive(false);
                Icon.gameObject.SetActive(false);
            }
            else
            {
                id = System.Int16.Parse(transform.parent.gameObject.name);
                StateData.equipType ty = (StateData.equipType)(byte)id;
                if (XmlData.itemTemplate.ContainsKey(NetData.player.equip[ty].itemid) == true)
                {
                    UIDataShare.SetQuality(Quality, NetData.player.equip[ty].quality);
                    LBTool.SetIcon(Icon, XmlData.itemTemplate[NetData.player.equip[ty].itemid].icon);
                    if (bFocus)
                    {
                        CB.isChecked = true;
                    }

                }
            }



        }
        else if (NewFixPanel.Instance.FixItemType == NewFixPanel.eFixItemType.Bag)
        {
            if (transform.parent.gameObject.name.Equals("Empty"))
            {
                Quality.gameObject.SetActive(false);
                Icon.gameObject.SetActive(false);
            }
            else
            {

                id = System.Int16.Parse(transform.parent.gameObject.name);
                if (XmlData.itemTemplate.ContainsKey(NetData.player.bag[id].itemid) == true)
                {
                    UIDataShare.SetQuality(Quality, NetData.player.bag[id].quality);
                    LBTool.SetIcon(Icon, XmlData.itemTemplate[NetData.player.bag[id].itemid].icon);
                    if (bFocus)
                    {
                        CB.isChecked = true;
                    }
                }



            }
        }
    }

    void OnClick()
    {

    }

    void OnActivate(bool b)
    {
        if (b)
        {

            // Once a cell has been chosen, the checkbox group can no longer be left with nothing
            // selected.
            CB.optionCanBeNone = false;
            NewFixPanel.Instance.SetTip(transform.parent.gameObject.name);
            // Empty cells fall back to the summary cost view (-1); other cells show their own
            // cost.
            if (transform.parent.gameObject.name.Equals("Empty"))
            {
                NewFixPanel.Instance.ResetCost(-1);
            }
            else
            {
                NewFixPanel.Instance.ResetCost(id);
            }
        }

    }


    #endregion

}
