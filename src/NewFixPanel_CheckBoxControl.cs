/*
 * Tab toggles named "1" (equipment) and "2" (bag). Activating a tab rebuilds the repair grid for
 * its mode, but only when the panel is in the other mode, so re-selecting the current tab keeps
 * the grid as it is. The active tab's title is highlighted and an inactive one is dimmed.
 */
using UnityEngine;

public class NewFixPanel_CheckBoxControl : MonoBehaviour {
    public UILabel Title;
    void OnActivate(bool b)
    {
        if (b)
        {
            if (gameObject.name.Equals("1"))
            {
                if (NewFixPanel.Instance.FixItemType != NewFixPanel.eFixItemType.Equip)
                {
                    NewFixPanel_BagGroup.Instance.RefreshBag(1);
                }
            }
            else if (gameObject.name.Equals("2"))
            {
                if (NewFixPanel.Instance.FixItemType != NewFixPanel.eFixItemType.Bag)
                {
                    NewFixPanel_BagGroup.Instance.RefreshBag(2);
                }
            }
            Title.color = new Color(255.0f / 255.0f, 250.0f / 255.0f, 180.0f / 255.0f, 255.0f / 255.0f);
        }
        else
        {
            Title.color = new Color(122.0f / 255.0f, 196.0f / 255.0f, 171.0f / 255.0f, 255.0f / 255.0f);
        }
    }
}
