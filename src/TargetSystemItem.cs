/*
 * Fills one target-system row from its template and the player's progress. Init stores the id and
 * progress, then calls Refresh. Refresh sets up three reward slots, the progress bar, the title
 * and the button according to ts.state. The buttons either call Send_TargetSystem_Refresh for this
 * id or show item tips for one reward.
 */
using UnityEngine;

public class TargetSystemItem : MonoBehaviour {

    public StateData.pTargetSystem ts;

    [HideInInspector]
    public int itemID;

    public UISprite icon;
    public UILabel content;
    public MyBagItem[] items;
    public UISlider slider;
    public ImageButton buttonGet;
    public UILabel title;
    public void Init(int itemID, StateData.pTargetSystem ts)
    {
        this.ts = ts;
        this.itemID = itemID;
        Refresh();
    }

    public void Refresh()
    {
        XmlData.s_targetTemplate template = XmlData.targetTemplate[itemID];
        icon.spriteName = template.icon;
        content.text = LBTool.GetLanguage(template.about);


        // There are always three slots. A YiWanCheng row shows none; otherwise slot i is filled
        // from the template's i-th reward when one exists. Example: a template with two rewards
        // fills slots 0 and 1 and disables slot 2.
        for (int i = 0; i < 3; ++i)
        {
            if (ts.state==StateData.TargetSystemState.YiWanCheng)
            {
                items[i].isEnable = false;
            }
            else if (i < template.rewardItemId.Count)
            {
                items[i].isEnable = true;
                items[i].itemID = template.rewardItemId[i];
                // rewardItemCount is read at the same index, so it needs as many entries as
                // rewardItemId.
                items[i].itemNum = template.rewardItemCount[i];
            }
            else
            {
                items[i].isEnable = false;
            }
        }

        if (ts.state== StateData.TargetSystemState.JinXingZhong)
        {
            buttonGet.isEnabled = false;
            // Multiplying by 1.0f makes this a float division: a count of 3 against a target of 10
            // gives 0.3, and the title ends in "(3/10)".
            slider.sliderValue = ts.count * 1.0f / template.targetCount;
            title.text = LBTool.GetLanguage(template.name) + "(" + ts.count + "/" + template.targetCount + ")";
        }
        else if (ts.state== StateData.TargetSystemState.WeiLingJiang)
        {
            // Same display as JinXingZhong, but with the button enabled.
            buttonGet.isEnabled = true;
            slider.sliderValue = ts.count * 1.0f / template.targetCount;
            title.text = LBTool.GetLanguage(template.name) + "(" + ts.count + "/" + template.targetCount + ")";

        }
        else
        {
            // Any other state hides the icon, button and slider and blanks both texts.
            icon.gameObject.SetActive(false);
            content.text = "";
            buttonGet.gameObject.SetActive(false);
            slider.gameObject.SetActive(false);
            title.text = "";
        }
    }


    public void ButtonGet()
    {
        if (itemID!=0)
        {
            NetWorkManager.Send_TargetSystem_Refresh(itemID);
        }
    }
    public void ButtonTips0()
    {
        // Each tips button shows the reward at its own index (0, 1 or 2). It does nothing when
        // itemID is 0 or the template has fewer rewards; ButtonGet likewise sends nothing for
        // itemID 0.
        if (itemID != 0)
        {
            XmlData.s_targetTemplate template = XmlData.targetTemplate[itemID];
            if (template.rewardItemId.Count>0)
            {
                GameUITips.Instance.ShowTips(template.rewardItemId[0], new System.Collections.Generic.List<StateData.TipsButtonType> { StateData.TipsButtonType.Item});
            }
        }
    }
    public void ButtonTips1()
    {
        if (itemID != 0)
        {
            XmlData.s_targetTemplate template = XmlData.targetTemplate[itemID];
            if (template.rewardItemId.Count > 1)
            {
                GameUITips.Instance.ShowTips(template.rewardItemId[1], new System.Collections.Generic.List<StateData.TipsButtonType> { StateData.TipsButtonType.Item});
            }
        }
    }
    public void ButtonTips2()
    {
        if (itemID != 0)
        {
            XmlData.s_targetTemplate template = XmlData.targetTemplate[itemID];
            if (template.rewardItemId.Count > 2)
            {
                GameUITips.Instance.ShowTips(template.rewardItemId[2], new System.Collections.Generic.List<StateData.TipsButtonType> { StateData.TipsButtonType.Item});
            }
        }
    }

}
