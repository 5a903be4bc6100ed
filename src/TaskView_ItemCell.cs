using UnityEngine;

public class TaskView_ItemCell : MonoBehaviour 
{
    public UISprite Icon1;
    public UISprite Icon2;
    public UISprite QualityFrame;
    public UILabel Count;
    public UILabel name;

    public BoxCollider BC;
    int ItemID;
    StateData.Quality Quality;

    /// <summary>
    /// A negative q means id indexes the role templates rather than items; a count of 1 hides the
    /// count label.
    /// </summary>
    public void Refresh(int id ,int c,int q)
    {
        ItemID = id;
        Quality = (StateData.Quality)q;
        if (c == 1)
        {
            Count.gameObject.SetActive(false);
        }
        else
        {
            Count.gameObject.SetActive(true);
            Count.text = "x" + c;

        }
        // Role rewards use Icon2 and hide the quality frame; item rewards use Icon1 with a frame
        // coloured by quality.
        if (q<0)
        {
            QualityFrame.gameObject.SetActive(false);
            Icon1.gameObject.SetActive(false);
            Icon2.gameObject.SetActive(true);
            LBTool.SetIcon(Icon2, XmlData.roleTemplate[(StateData.ocType)id].ocIcon);
            name.text = LBTool.GetLanguage(XmlData.roleTemplate[(StateData.ocType)id].name);
        }
        else
        {
            Icon1.gameObject.SetActive(true);
            Icon2.gameObject.SetActive(false);
            name.text = LBTool.GetLanguage(XmlData.itemTemplate[ItemID].name);
            LBTool.SetIcon(Icon1, XmlData.itemTemplate[ItemID].icon);
            UIDataShare.SetQuality(QualityFrame, Quality);
        }
    }
    void OnClick()
    {
        // Tips are looked up by ItemID with an empty button list; role rewards show no item tips.
        // Quality is a byte enum, so a role reward's -1 is held as 255 and read back signed.
        if ((sbyte)Quality < 0)
        {
            return;
        }
        GameUITips.Instance.ShowTips(ItemID, new System.Collections.Generic.List<StateData.TipsButtonType>());
    }
}
