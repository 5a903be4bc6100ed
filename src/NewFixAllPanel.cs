/*
 * Shows a confirmation panel for repairing all equipment at once. Open fills the item, gold and
 * stone labels from the caller's numbers and the bag, then activates the panel.
 * NewFixAllPanel_Control buttons reach SendFixAllPerfect and Close through the static Instance, so
 * Awake must have set Instance before any click. Start hides the panel and writes the fixed texts
 * once.
 */
using UnityEngine;

public class NewFixAllPanel : MonoBehaviour
{
    public static NewFixAllPanel Instance;
    public UICheckbox CheckBox;
    public UILabel Title;
    public UILabel StoneName;
    public UILabel IconCount;
    public UILabel Gold;
    public UILabel ItemCount;
    public UILabel StoneCount;
    public UILabel ConfirmBut;
    public UILabel CancleBut;
    public UISprite StoneIcon;

    public void SetShow(bool bValue)
    {
        // Acts only on a real change of visibility, so Init runs once per opening and Clear once
        // per closing even when SetShow is called repeatedly.
        if (bValue == true && GetShow() == false)
        {
            gameObject.SetActive(bValue);
            Init();
        }
        else if (bValue == false && GetShow() == true)
        {
            Clear();
            gameObject.SetActive(bValue);
        }
    }
    public bool GetShow()
    {
        return gameObject.activeSelf; ;
    }
    public void Open(int nItemCount, int Money, int nStoneCount)
    {
        ItemCount.text = LBTool.GetLanguage(-92271) + nItemCount;
        string sTemp = null;
        // The amount is shown plain when LBTool.IsGoldEnough accepts it, otherwise wrapped in the
        // [ff0f0f] color tag.
        if (LBTool.IsGoldEnough(Money))
        {
            sTemp = string.Empty + Money;
        }
        else
        {
            sTemp = "[ff0f0f]" + Money + "[-]";
        }
        Gold.text = LBTool.GetLanguage(-92272) + sTemp;
        StateData.pBag pBag = UIDataShare.GetItemWithTemplateID(NewFixPanel.StoneID);
        // An itemid of -1 counts as no stone in the bag. The text reads needed / held: needing 3
        // with 5 held shows "3 / 5", and with 2 held the same text is tagged.
        if (pBag.itemid != -1)
        {
            if (pBag.count >= nStoneCount)
            {
                sTemp = nStoneCount + " / " + pBag.count;
            }
            else
            {
                sTemp = "[ff0f0f]" + nStoneCount + " / " + pBag.count + "[-]";
            }
        }
        else
        {
            sTemp = "[ff0f0f]" + nStoneCount + " / 0[-]";
        }
        StoneCount.text = LBTool.GetLanguage(-92273) + sTemp;
        // Resets the checkbox to checked on every opening, so SendFixAllPerfect sends 1 unless the
        // player unticks it.
        CheckBox.isChecked = true;
        SetShow(true);
    }
    public void Close()
    {
        SetShow(false);
    }

    public void Init()
    {

    }
    public void Clear()
    {

    }


    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        SetShow(false);
        Title.text = LBTool.GetLanguage(-92270);
        ConfirmBut.text = LBTool.GetLanguage(-92275);
        CancleBut.text = LBTool.GetLanguage(-92276);
        if (XmlData.itemTemplate.ContainsKey(NewFixPanel.StoneID))
        {
            StoneName.text = "[ff0f0f]" + LBTool.GetLanguage(XmlData.itemTemplate[NewFixPanel.StoneID].name) + "[-]";
            StoneIcon.spriteName = XmlData.itemTemplate[NewFixPanel.StoneID].icon;
        }
    }
    void Update()
    {

    }

    void LateUpdate()
    {
    }

    public void SendFixAllPerfect()
    {
        byte bUsePerfect = 0;
        if(CheckBox.isChecked)
        {
            bUsePerfect = 1;
        }
        NetWorkManager.Send_AllRepairEquipment(1, bUsePerfect);
    }
}
