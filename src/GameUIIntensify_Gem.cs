/*
 * Shows the gem slots (up to five) of the equipment chosen for intensifying and tracks the state
 * of each slot. SetGem stores the item as target, resets every slot through Init, opens as many
 * slots as the item's quality allows, and then marks each opened groove from stoneInlay as holding
 * a gem or as empty. ChooseGem records the clicked slot in index, clears the item selection, and
 * configures GameUIIntensify_Fun and GameUIIntensify_Item for that slot's state.
 * GameUIIntensify_Fun later reads target, index and gemStateList to decide which request to send.
 */
using UnityEngine;

public class GameUIIntensify_Gem : MonoBehaviour
{

    static private GameUIIntensify_Gem mInstance;

    public UILabel name;
    public UISprite[] iconList;
    public UILabel[] iconNameList;
    public UISprite[] qualityList;
    public UICheckbox[] checkList;

    /// <summary>
    /// Equipment currently shown; a fid of 0 means none is chosen, which
    /// GameUIIntensify_Equip.Refresh checks.
    /// </summary>
    public StateData.pBag target;

    /// <summary>
    /// Slot chosen last by ChooseGem; Init does not reset it.
    /// </summary>
    [HideInInspector]
    public int index;
    /// <summary>
    /// State per slot, parallel to the UI arrays; it has five entries, so at most five slots are
    /// handled.
    /// </summary>
    [HideInInspector]
    public GemState[] gemStateList = new GemState[5];

    /// <summary>
    /// Counts the grooves opened on the target; each SetGem recounts it.
    /// </summary>
    private int openPunchingNum = 0;

    private float py;
    private float cy;

    /// <summary>
    /// Gem item id per opened groove, 0 elsewhere.
    /// </summary>
    private int[] gemItemIDList = new int[5];

    static public GameUIIntensify_Gem Instance
    {
        get { return mInstance; }
    }

    void Awake()
    {
        mInstance = this;
    }

    //use this for initialization
    void Start()
    {
    }

    public void SetShow(bool bValue)
    {
        if (bValue)
        {
        }

        gameObject.SetActive(bValue);
    }

    public bool GetShow()
    {
        return gameObject.activeSelf;
    }

    public void Init()
    {
        // The loop runs over iconList, so iconNameList, qualityList and checkList need at least as
        // many entries, and the five-entry state arrays cap it at five.
        openPunchingNum = 0;
        name.text = LBTool.GetLanguage(-135001);
        for (int i = 0; i < iconList.Length; i++)
        {
            iconList[i].gameObject.SetActive(false);
            qualityList[i].gameObject.SetActive(false);
            if (checkList[i].isChecked)
            {
                checkList[i].Set(false);
            }
            iconNameList[i].text = string.Empty;
            checkList[i].enabled = false;
            gemStateList[i] = GemState.NoInlay;
            gemItemIDList[i] = 0;
        }

        GameUIIntensify_Fun.Instance.Init();
    }

    public void SetGem(StateData.pBag item)
    {
        target = item;

        // Init runs after target is stored, so target survives while every slot returns to
        // NoInlay.
        Init();

        XmlData.s_itemTemplate itemTemplate = UIData.GetItemByItemId(item.itemid);
        // The plus level comes from the player's strengthen level for the item's part and is left
        // out when it is 0.
        int strengthenLevel = LBTool.GetPlayerStrengthenLevel((StateData.equipType)itemTemplate.typeS);
        if (strengthenLevel > 0)
        {
            name.text = UIData.ColorToString(UIDataShare.GetQualityColor(item.quality)) + LBTool.GetLanguage(itemTemplate.name) + "+" + strengthenLevel;
        }
        else
        {
            name.text = UIData.ColorToString(UIDataShare.GetQualityColor(item.quality)) + LBTool.GetLanguage(itemTemplate.name);
        }

        for (int i = 0; i < iconList.Length; i++)
        {
            // Quality sets the usable slot count: green 2, blue 3, purple 4, orange 5, any other
            // none. A blue item gets slots 0 to 2 as CanPunching and slots 3 and 4 as NoInlay.
            if ((item.quality == StateData.Quality.GREEN && i <= 1)
                || (item.quality == StateData.Quality.BLUE && i <= 2)
                || (item.quality == StateData.Quality.PURPLE && i <= 3)
                || (item.quality == StateData.Quality.ORANGE && i <= 4))
            {
                iconList[i].atlas = LBTool.GetAtlasByName("ItemSkill_Atlas");
                iconList[i].spriteName = "XiangQianSuo";
                iconList[i].transform.localPosition = new Vector3(0, 0, -5);
                iconList[i].gameObject.SetActive(true);
                iconNameList[i].text = LBTool.GetLanguage(-135006);
                checkList[i].enabled = true;
                gemStateList[i] = GemState.CanPunching;
            }
            else
            {
                iconList[i].atlas = LBTool.GetAtlasByName("NewMain_Atlas");
                iconList[i].spriteName = "XiangQianJinZhi";
                iconList[i].transform.localPosition = Vector3.zero;
                iconList[i].gameObject.SetActive(true);
                iconList[i].MakePixelPerfect();
                // Locked slots 0 and 1 share one label key; slot i from 2 up uses -135003 minus (i
                // - 2), so slot 4 uses -135005.
                if (i == 0 || i == 1)
                {
                    iconNameList[i].text = LBTool.GetLanguage(-135002);
                }
                else
                {
                    iconNameList[i].text = LBTool.GetLanguage(-135003 - (i - 2));
                }
                checkList[i].enabled = false;
                gemStateList[i] = GemState.NoInlay;
            }
        }

        if (item.stoneInlay != null)
        {
            int count = item.stoneInlay.Count;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    // stoneInlay entry i describes slot i; a groove state of 0 leaves the slot as
                    // set above.
                    if (item.stoneInlay[i].bGrooveState == (byte)0)
                        continue;
                    int gemID = item.stoneInlay[i].nStoneId;
                    gemItemIDList[i] = gemID;
                    // A stone id with an item template means the groove holds a gem; otherwise the
                    // groove is empty and becomes CanInlay.
                    if (XmlData.itemTemplate.ContainsKey(gemID))
                    {
                        // Only the first attribute key is shown, because of the break; a gem whose
                        // template has no attributes leaves the slot in its earlier state.
                        foreach (StateData.pAttribute key in XmlData.itemTemplate[gemID].attr.Keys)
                        {
                            iconList[i].atlas = LBTool.GetAtlasByName("ItemSkill_Atlas");
                            iconList[i].spriteName = UIData.GetGemName(gemID);
                            iconList[i].transform.localPosition = new Vector3(0, 0, -5);
                            iconList[i].gameObject.SetActive(true);
                            LBTool.SetQuality(qualityList[i], XmlData.itemTemplate[gemID].quality);

                            // The label shows the gem name in its quality colour, then, after [-]
                            // ends that colour, the attribute name and value in white on a second
                            // line.
                            iconNameList[i].text = UIData.ColorToString(UIDataShare.GetQualityColor(XmlData.itemTemplate[gemID].quality)) + LBTool.GetLanguage(XmlData.itemTemplate[gemID].name)
                                + "[-]\n[FFFFFF]" + UIData.GetAttrName(key) + "+" + XmlData.itemTemplate[gemID].attr[key];

                            checkList[i].enabled = true;
                            gemStateList[i] = GemState.Gem;

                            break;
                        }
                    }
                    else
                    {
                        iconList[i].atlas = LBTool.GetAtlasByName("NewMain_Atlas");
                        iconList[i].spriteName = "XiangQianYiKaiKon";
                        iconList[i].transform.localPosition = Vector3.zero;
                        iconList[i].gameObject.SetActive(true);
                        iconList[i].MakePixelPerfect();
                        iconNameList[i].text = LBTool.GetLanguage(-135007);
                        checkList[i].enabled = true;
                        gemStateList[i] = GemState.CanInlay;
                    }

                    // Counted for every opened groove, whether filled or empty.
                    openPunchingNum++;
                }
            }
        }
    }

    /// <summary>
    /// OnGem0 to OnGem4 pass a checked state of slots 0 to 4 to ChooseGem and ignore unchecking.
    /// </summary>
    private void OnGem0(bool bValue)
    {
        if (bValue)
        {
            ChooseGem(0);
        }
    }

    private void OnGem1(bool bValue)
    {
        if (bValue)
        {
            ChooseGem(1);
        }
    }

    private void OnGem2(bool bValue)
    {
        if (bValue)
        {
            ChooseGem(2);
        }
    }

    private void OnGem3(bool bValue)
    {
        if (bValue)
        {
            ChooseGem(3);
        }
    }

    private void OnGem4(bool bValue)
    {
        if (bValue)
        {
            ChooseGem(4);
        }
    }

    public void ChooseGem(int index)
    {
        this.index = index;
        GameUIIntensify_Tips.Instance.SetShow(false);
        GameUIIntensify_Item.Instance.SetShow(true);

        // Clearing the selected item and unchecking its rows stops an item picked for one slot
        // from carrying over to another.
        GameUIIntensify_Item.Instance.target.fid = 0;
        foreach (GameObject obj in GameUIIntensify_Item.Instance.objList)
        {
            if (obj.GetComponent<UICheckbox>().isChecked)
            {
                obj.GetComponent<UICheckbox>().Set(false);
            }
        }

        switch (gemStateList[index])
        {
            // CanInlay and CanPunching slots hide the action button and show the item chooser; a
            // Gem slot shows the button with its own label and hides the chooser. NoInlay slots
            // change nothing here.
            case GemState.CanInlay:
                GameUIIntensify_Fun.Instance.buttonLabel.text = LBTool.GetLanguage(-135009);
                GameUIIntensify_Fun.Instance.SetShow(false);
                GameUIIntensify_Item.Instance.choose.SetActive(true);
                break;
            case GemState.CanPunching:
                GameUIIntensify_Fun.Instance.buttonLabel.text = LBTool.GetLanguage(-135008);
                GameUIIntensify_Fun.Instance.SetShow(false);
                GameUIIntensify_Item.Instance.choose.SetActive(true);
                break;
            case GemState.Gem:
                GameUIIntensify_Fun.Instance.buttonLabel.text = LBTool.GetLanguage(-135010);
                GameUIIntensify_Fun.Instance.SetShow(true);
                GameUIIntensify_Item.Instance.choose.SetActive(false);
                break;
            default:
                break;
        }
    }

    public enum GemState
    {
        NoInlay,
        CanInlay,
        CanPunching,
        Gem,
    }
}
