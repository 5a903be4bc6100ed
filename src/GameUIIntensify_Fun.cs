/*
 * Holds the action button of the intensify screen and acts on the gem slot chosen in
 * GameUIIntensify_Gem. For an empty opened groove it calls NetWorkManager.Send_Equip_MosaicStone
 * with the equipment and item fids, and for a filled one it calls Send_Equip_CancelStone with the
 * slot. Init blanks the button label, and GameUIIntensify_Gem.ChooseGem sets the label for each
 * slot state.
 */
using UnityEngine;

public class GameUIIntensify_Fun : MonoBehaviour
{

    static private GameUIIntensify_Fun mInstance;

    public UILabel buttonLabel;

    static public GameUIIntensify_Fun Instance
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
        buttonLabel.text = string.Empty;
    }

    public void ButtonIntensifyMake()
    {
        int equipID = GameUIIntensify_Gem.Instance.target.fid;

        // The action depends on the state stored for the chosen slot; NoInlay has no case, and
        // CanPunching does nothing.
        switch (GameUIIntensify_Gem.Instance.gemStateList[GameUIIntensify_Gem.Instance.index])
        {
            case GameUIIntensify_Gem.GemState.CanInlay:
                // A fid of 0 means no item has been selected in GameUIIntensify_Item, so only a
                // message is shown.
                if (GameUIIntensify_Item.Instance.target.fid == 0)
                {
                    LBTool.ShowHeadInfo(LBTool.GetLanguage(-135024), false);
                }
                else
                {
                    bool isOne = false;
                    StateData.pBag equip = GameUIIntensify_Gem.Instance.target;
                    if (equip.stoneInlay != null)
                    {
                        int count = equip.stoneInlay.Count;
                        for (int i = 0; i < count; i++)
                        {
                            // Grooves with state 0 are skipped; any other groove holding a gem
                            // whose small type equals the selected item's blocks the request.
                            if (equip.stoneInlay[i].bGrooveState == 0)
                                continue;
                            int gemID = equip.stoneInlay[i].nStoneId;
                            if (XmlData.itemTemplate.ContainsKey(gemID) && XmlData.itemTemplate.ContainsKey(GameUIIntensify_Item.Instance.target.itemid))
                            {
                                XmlData.s_itemTemplate gem = XmlData.itemTemplate[gemID];
                                XmlData.s_itemTemplate itemTemplate = XmlData.itemTemplate[GameUIIntensify_Item.Instance.target.itemid];
                                if (gem.typeS == itemTemplate.typeS)
                                {
                                    isOne = true;
                                    break;
                                }
                            }
                        }
                    }

                    // A match shows a fixed message and sends nothing.
                    if (isOne)
                    {
                        LBTool.ShowHeadInfo("已镶嵌相同类型宝石");
                    }
                    else
                    {
                        NetWorkManager.Send_Equip_MosaicStone(equipID, GameUIIntensify_Item.Instance.target.fid);
                    }
                }
                break;
            case GameUIIntensify_Gem.GemState.Gem:
                // The slot is sent counted from 1: index 2 goes out as 3.
                NetWorkManager.Send_Equip_CancelStone(equipID, (byte)(GameUIIntensify_Gem.Instance.index + 1));
                break;
            case GameUIIntensify_Gem.GemState.CanPunching:
                break;
        }
    }
}
