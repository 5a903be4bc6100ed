/*
 * Shows one guild event row, with its time printed as year, month and day beside the event text.
 */
using UnityEngine;
using System;

public class GuildEvent_One : MonoBehaviour {

    public UILabel timeLabel;
    public UILabel eventLabel;

    public void Init(long time, string str)
    {
        DateTime dt = LBTool.GetDateTime(time);
        timeLabel.text = dt.ToString("yyyy年MM月dd日");
        eventLabel.text = str;
    }
}
