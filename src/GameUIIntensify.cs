/*
 * Owns the filter menus of the intensify screen. Awake builds one list of display names per
 * chooseType, Set opens GameUIChooseMenu with the list for one type, and the Choose callback
 * writes the picked entry into the filter fields of GameUIIntensify_Equip or GameUIIntensify_Item.
 * Equipment filters rebuild the equipment list through Init, while item filters only refresh the
 * item list. targetType records which menu is open and is reset to -1 when the screen is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUIIntensify : MonoBehaviour
{
    static private GameUIIntensify mInstance;

    [HideInInspector]
    public chooseType targetType;
    /// <summary>
    /// Every list starts with the same shared entry, so index 0 in Choose means no filter.
    /// </summary>
    [HideInInspector]
    public Dictionary<chooseType, List<string>> All = new Dictionary<chooseType, List<string>>();

    static public GameUIIntensify Instance
    {
        get { return mInstance; }
    }

    void Awake()
    {
        mInstance = this;

        for (int i = 0; i < (int)chooseType.Max; i++)
        {
            List<string> names = new List<string>();
            names.Add(LBTool.GetLanguage(-130007));
            switch ((chooseType)i)
            {
                case chooseType.Equip_Quality:
                    // Equipment quality offers four entries, built for quality bytes 2 to 5; entry
                    // k of the list is quality k + 1, which Choose and RefreshChoose rely on.
                    for (int j = 1; j < 5; j++)
                    {
                        names.Add(UIData.ColorToString(UIDataShare.GetQualityColor((StateData.Quality)(byte)(j + 1))) + LBTool.GetLanguage(-135026 - j));
                    }
                    All.Add((chooseType)i, names);
                    break;
                case chooseType.Equip_Part:
                    for (int j = 0; j < 8; j++)
                    {
                        names.Add(LBTool.GetLanguage(-100101 - j));
                    }
                    All.Add((chooseType)i, names);
                    break;
                case chooseType.Item_Quality:
                    // Item quality offers ten entries for quality bytes 1 to 10, so entry k is
                    // quality k.
                    for (int j = 0; j < 10; j++)
                    {
                        names.Add(UIData.ColorToString(UIDataShare.GetQualityColor((StateData.Quality)(byte)(j + 1))) + LBTool.GetLanguage(-135031 - j));
                    }
                    All.Add((chooseType)i, names);
                    break;
                case chooseType.Item_Type:
                    for (int j = 0; j < 7; j++)
                    {
                        names.Add(LBTool.GetLanguage(-100401 - j));
                    }
                    All.Add((chooseType)i, names);
                    break;
            }
        }
    }

    //use this for initialization
    void Start()
    {
    }

    public void SetShow(bool bValue)
    {
        if (bValue)
        {
            GameUIIntensify_Tips.Instance.SetShow(false);
            // Resetting targetType to -1 makes GameUIIntensify_Equip.RefreshChoose take its
            // default branch, which relabels both cleared filters as unfiltered.
            targetType = (chooseType)(-1);
            GameUIIntensify_Equip.Instance.chooseQuality = -1;
            GameUIIntensify_Equip.Instance.choosePart = -1;
            GameUIIntensify_Equip.Instance.RefreshChoose();
            GameUIIntensify_Item.Instance.chooseType = -1;
            GameUIIntensify_Item.Instance.chooseQuality = -1;
            GameUIIntensify_Item.Instance.RefreshChoose();
            // Filters are cleared before Init because Init shows GameUIIntensify_Equip, whose
            // SetShow rebuilds the list with the current filters.
            Init();
        }

        gameObject.SetActive(bValue);
    }

    public bool GetShow()
    {
        return gameObject.activeSelf;
    }
    public void Init()
    {
        GameUIIntensify_Tips.Instance.SetShow(false);
        GameUIIntensify_Item.Instance.SetShow(false);
        GameUIIntensify_Info.Instance.SetShow(true);
        GameUIIntensify_Equip.Instance.SetShow(true);
        // Resetting the gem slots also clears the action button label through
        // GameUIIntensify_Fun.Init.
        GameUIIntensify_Gem.Instance.Init();
    }

    private void Choose(int index, string content)
    {
        // An index of -1 leaves every filter unchanged.
        if (index == -1)
        {
            return;
        }

        switch (targetType)
        {
            case chooseType.Equip_Quality:
                if (index == 0)
                {
                    GameUIIntensify_Equip.Instance.chooseQuality = -1;
                }
                else
                {
                    // Shifts the list position to the quality byte: picking entry 1 stores
                    // chooseQuality 2.
                    if (index >= 1)
                    {
                        index++;
                    }
                    GameUIIntensify_Equip.Instance.chooseQuality = index;
                }

                // Init redisplays the equipment panel, which refilters the equipment list.
                Instance.Init();
                GameUIIntensify_Equip.Instance.RefreshChoose();
                break;
            case chooseType.Equip_Part:
                if (index == 0)
                {
                    GameUIIntensify_Equip.Instance.choosePart = -1;
                }
                else
                {
                    GameUIIntensify_Equip.Instance.choosePart = index;
                }

                Instance.Init();
                GameUIIntensify_Equip.Instance.RefreshChoose();
                break;
            case chooseType.Item_Quality:
                if (index == 0)
                {
                    GameUIIntensify_Item.Instance.chooseQuality = -1;
                }
                else
                {
                    GameUIIntensify_Item.Instance.chooseQuality = index;
                }

                // Item filters leave the chosen equipment and its slots as they are and only
                // reload the item list.
                GameUIIntensify_Item.Instance.RefreshItemList();
                GameUIIntensify_Item.Instance.RefreshChoose();
                break;
            case chooseType.Item_Type:
                if (index == 0)
                {
                    GameUIIntensify_Item.Instance.chooseType = -1;
                }
                else
                {
                    GameUIIntensify_Item.Instance.chooseType = index;
                }

                GameUIIntensify_Item.Instance.RefreshItemList();
                GameUIIntensify_Item.Instance.RefreshChoose();
                break;
        }
    }
    public void Set(chooseType type)
    {
        targetType = type;
        // The list is read with the indexer, so Set must receive a type that Awake filled, not
        // Max.
        GameUIChooseMenu.Instance.Open(All[targetType], Choose);
    }

    public enum chooseType
    {
        Equip_Quality,
        Equip_Part,
        Item_Quality,
        Item_Type,
        Max,
    }

}
