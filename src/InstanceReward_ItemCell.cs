/*
 * Shows one reward slot: a known item id displays its icon, quality frame and count, while a
 * negative or unknown id switches to the empty group and disables the button.
 */
using UnityEngine;

public class InstanceReward_ItemCell : MonoBehaviour
{
    public ImageButton But;

    public GameObject EmptyGroup;
    public GameObject ItemGroup;

    public UISprite Icon;
    public UISprite Quality;
    public UILabel Count;

    int ItemId;
    int ItemCount;
    public void Reset(int id, int num)
    {
        ItemId = id;
        ItemCount = num;
        // A negative id is the empty-slot marker that InstanceRewardPanel.Reset passes.
        if (id < 0)
        {
            SetDisable();
            return;
        }
        if (XmlData.itemTemplate.ContainsKey(ItemId))
        {
            gameObject.name = "" + id;
            ItemGroup.gameObject.SetActive(true);
            EmptyGroup.gameObject.SetActive(false);
            But.isEnabled = true;
            XmlData.s_itemTemplate tmpItem = XmlData.itemTemplate[ItemId];
            LBTool.SetIcon(Icon, tmpItem.icon);
            Quality.SetQuality(tmpItem.quality);
            // A count of 1 hides the label instead of showing x1; a count of 3 shows x3.
            if (ItemCount > 1)
            {
                Count.text = "x" + ItemCount;
            }
            else
            {
                Count.gameObject.SetActive(false);
            }
        }
        else
        {
            SetDisable();
        }
    }

    void SetDisable()
    {
        ItemGroup.gameObject.SetActive(false);
        EmptyGroup.gameObject.SetActive(true);
        But.isEnabled = false;
    }

}
