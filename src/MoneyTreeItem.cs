/*
 * One picker entry, built by GameUIMoneyTree.Refresh for a tree ID. Init fills the labels from the
 * template and the player's entry, ButtonChoose makes this tree the shake target, and each
 * RefreshTime event counts its own tree's cooldown down while the picker is open.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoneyTreeItem : MonoBehaviour
{
    /// <summary>
    /// Tree ID; it must be a key of NetData.player.moneyTree, which Init and RefreshTime_Event cast
    /// without checking.
    /// </summary>
    int id = 0;

    public UILabel num;
    public UILabel time;
    public UISprite icon;
    public UISprite moneyIcon;
    public UILabel money;
    public UILabel info;

    void Awake()
    {
        UIManager.AddEvent(UIManager.UIEvent.RefreshTime, new UIManager.eventHandler(this.RefreshTime_Event));
    }

    public void Init(int id)
    {
        this.id = id;

        XmlData.s_moneyTreeTemplate template = XmlData.moneyTreeTemplate[id];
        KeyValuePair<int, long> value = (KeyValuePair<int, long>)NetData.player.moneyTree[id];

        this.num.text = value.Key.ToString();
        this.icon.spriteName = template.icon;
        if (template.costValue == 0)
        {
            this.moneyIcon.gameObject.SetActive(false);
            this.money.text = "免费";
            this.money.color = Color.green;
        }
        else
        {
            this.moneyIcon.gameObject.SetActive(true);
            this.moneyIcon.spriteName = LBTool.GetMoneyTypeIcon(template.costType);
            this.money.text = template.costValue.ToString();
            this.money.color = Color.white;
        }
        if (value.Value == 0)
        {
            this.time.text = "无";
            this.time.color = Color.green;
        }
        else
        {
            this.time.text = LBTool.FormatTime(value.Value);
            this.time.color = Color.white;
        }
        this.info.text = LBTool.GetLanguage(template.info);
    }

    public void ButtonChoose()
    {
        // targetID is set before ButtonChangeExit so that its Refresh draws the chosen tree.
        GameUIMoneyTree.Instance.targetID = this.id;
        GameUIMoneyTree.Instance.ButtonChangeExit();
    }

    void RefreshTime_Event(Message msg)
    {
        // While the picker is closed, the panel counts tree 1 down itself instead.
        if (!GameUIMoneyTree.Instance.rootChange.activeSelf)
        {
            return;
        }

        KeyValuePair<int, long> value = (KeyValuePair<int, long>)NetData.player.moneyTree[id];
        // Same 1000-per-event step as the panel, clamped at 0, and written back as a new pair
        // because the boxed pair cannot be changed in place.
        long time = value.Value - 1000;
        if (time < 0) { time = 0; } 
        KeyValuePair<int, long> newValue = new KeyValuePair<int, long>(value.Key, time);
        NetData.player.moneyTree[id] = newValue;

        if (time == 0)
        {
            this.time.text = "无";
            this.time.color = Color.green;
        }
        else
        {
            this.time.text = LBTool.FormatTime(time);
            this.time.color = Color.white;
        }
    }

    /// <summary>
    /// Delegates with the same target and method compare equal, so this new delegate removes the
    /// one added in Awake; Refresh destroys items on every rebuild.
    /// </summary>
    void OnDestroy()
    {
        UIManager.RemoveEvent(UIManager.UIEvent.RefreshTime, new UIManager.eventHandler(this.RefreshTime_Event));
    }
}
