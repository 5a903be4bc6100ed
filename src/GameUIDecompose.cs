/*
 * Controls the decomposition screen and its two filter menus. Awake builds the menu entries for
 * each filter kind, and both lists start with the same localized 'all' entry. Set records the
 * filter kind and opens GameUIChooseMenu with Choose as the callback. Choose turns the picked
 * index into GameUIDecompose_Equip's chooseQuality or choosePart and reinitialises the panels.
 * SetShow(true) clears filters, labels, selection and gem objects, then Init shows the info and
 * equipment panels and hides the tips.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUIDecompose : MonoBehaviour {
    private static GameUIDecompose mInstance = null;
    public static GameUIDecompose Instance
    {
        get { return mInstance; }
    }

    public GameObject                   tipsObj;
    [HideInInspector]
    public GameUIIntensify.chooseType   targetType;//选择类型
    /// <summary>
    /// Menu entries for each filter kind; GameUIDecompose_Equip.RefreshChoose also reads them for
    /// its labels.
    /// </summary>
    [HideInInspector]
    public Dictionary<GameUIIntensify.chooseType, List<string>> All = new Dictionary<GameUIIntensify.chooseType, List<string>>();

    void Awake()
    {
        mInstance = this;

        // Only the Equip_Quality and Equip_Part cases store their list in All, so Set and the
        // label code rely on the filter kind being one of these two.
        for (int i = 0; i < 4; i++)
        {
            List<string> list = new List<string>();
            list.Add(LBTool.GetLanguage(-130007));
            switch ((GameUIIntensify.chooseType)i)
            {
                case GameUIIntensify.chooseType.Equip_Quality:
                    {
                        for (int j = 1; j < 5; j++) // green blue purple orange
                        {
                            // Menu position j holds the quality whose byte value is j+1. Choose
                            // and RefreshChoose undo this offset.
                            list.Add(UIData.ColorToString(UIDataShare.GetQualityColor((StateData.Quality)(byte)(j+1)))
                                + LBTool.GetLanguage(-135026-j));
                        }
                        All.Add((GameUIIntensify.chooseType)i, list);
                    }
                    break;
                case GameUIIntensify.chooseType.Equip_Part:
                    {
                        for (int j = 0; j < 8; j++) // （-100101 - -100108）
                        {
                            list.Add(LBTool.GetLanguage(-100101-j));
                        }
                        All.Add((GameUIIntensify.chooseType)i, list);
                    }
                    break;
            }
        }
    }

    // Use this for initialization
	void Start () {
	}

    public void SetShow(bool bValue)
    {
		if (bValue)
		{
            GameUIDecompose_Tips.Instance.SetShow(false);
            // Setting targetType and both filters to -1 makes RefreshChoose take its default
            // branch, which resets both labels to the 'all' text. It also lets Init list
            // unfiltered items.
            targetType = (GameUIIntensify.chooseType)(-1);
            GameUIDecompose_Equip.Instance.chooseQuality = -1;
            GameUIDecompose_Equip.Instance.choosePart = -1;
            GameUIDecompose_Equip.Instance.RefreshChoose();
            GameUIDecompose_Fun.Instance.list.Clear();
            GameUIDecompose_Gem.Instance.DeleteObjList();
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
        GameUIDecompose_Tips.Instance.SetShow(false);
        GameUIDecompose_Info.Instance.SetShow(true);
        GameUIDecompose_Equip.Instance.SetShow(true);
        GameUIDecompose_Gem.Instance.Init();
    }

    void Choose(int index, string content)
    {
        // An index of -1 leaves filters and labels unchanged.
        if (index == -1)
        {
            return;
        }
        switch (targetType)
        {
            case GameUIIntensify.chooseType.Equip_Quality: {
                    if (index == 0)
                    {
                        GameUIDecompose_Equip.Instance.chooseQuality = -1;
                    }
                    else
                    {
                        // Menu index 0 means no quality filter, and other indices shift up by one
                        // to the quality byte. Picking index 3 stores 4, so RefreshEquip keeps
                        // items whose quality byte is 4.
                        if (index >= 1)
                        {
                            index++;
                        }
                        GameUIDecompose_Equip.Instance.chooseQuality = index;
                    }
                    Init();
                }break;
            case GameUIIntensify.chooseType.Equip_Part: {
                    if (index == 0)
                    {
                        GameUIDecompose_Equip.Instance.choosePart = -1;
                    }
                    else
                    {
                        // Part indices are stored unchanged and compared with the template's
                        // typeS, so index 2 keeps items with typeS 2.
                        GameUIDecompose_Equip.Instance.choosePart = index;
                    }
                    Init();
                } break;
        }
        GameUIDecompose_Equip.Instance.RefreshChoose();
    }

    public void Set(GameUIIntensify.chooseType type)
    {
        targetType = type;
        // Needs a type that is present in All.
        GameUIChooseMenu.Instance.Open(All[targetType], Choose);
    }
}
