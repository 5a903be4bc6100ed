/*
 * Shows the end-of-battle reward panel and closes it again by itself. Awake registers Open for the
 * Battle_Reward_Open UI event, and Open calls SetShow(true). SetShow runs Refresh to fill labels
 * and icons from NetData.player.battleAward, then activates the panel unless the result is
 * INVALID. Each activation fires OnEnable, which starts ReadyClose: about two seconds of
 * countdown, a fade over the last second, then Close. A mouse release outside combat closes the
 * panel early. LeafComponentFinder is a separate recursive helper that collects a component type
 * from leaf objects only.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Recursive depth-first search that checks only objects with no children, so components on
/// interior nodes are never collected. Results are appended to TList, which must already exist and
/// is not cleared. Example: for a root with leaf child A and child B holding leaf C, only A and C
/// are checked.
/// </summary>
public class LeafComponentFinder<T> where T : Component
{
    public static void FindObjInObj(ref List<T> TList, GameObject o)
    {
        if (o == null)
        { return; }
        int nChildCount = o.transform.childCount;
        if (nChildCount == 0)
        {
            T t = o.GetComponent<T>();
            if (t != null) { TList.Add(t); }
        }
        else
        {
            for (int i = 0; i < nChildCount; ++i)
            {
                FindObjInObj(ref TList, o.transform.GetChild(i).gameObject);
            }
        }

    }
}

public class NewBattleRewardPanel : MonoBehaviour {
    public static NewBattleRewardPanel Instance;
    public UILabel RewardTitle1;
    public UILabel RewardTitle2;
    public UILabel RewardTitle3;
    public UILabel Reward1;
    public UILabel Reward2;
    public UILabel Reward3;

    public UISprite[] Item;
    public UILabel[] CellItemCount;

    public GameObject VictoryGroup;
    public GameObject FailGroup;
    public GameObject ArenaExp;
    /// <summary>
    /// The cached battle result. Refresh and ReadyClose both reread it from
    /// NetData.player.battleAward, so it reflects the latest award when the panel opens.
    /// </summary>
    public StateData.Battle_Award br;
    public int ItemCount;
    private float fDelta;
    public UIPanel OwnPanel;
    public UISprite VictoryTitle;
    public GameObject WaveGroup;
    public UILabel WaveLB;

    /// <summary>
    /// Start runs after Awake has registered the open handler. SetShow(false) short-circuits the
    /// &amp;&amp; and does not read br, so hiding works before any award exists.
    /// </summary>
    void Start()
    {
        RewardTitle1.text = LBTool.GetLanguage(-91201);
        RewardTitle2.text = LBTool.GetLanguage(-91202);
        RewardTitle3.text = LBTool.GetLanguage(-91203);
        SetShow(false);
    }
    void Awake()
    {
        Instance = this;
        UIManager.AddEvent(UIManager.UIEvent.Battle_Reward_Open, Open);
    }

    /// <summary>
    /// Seconds left before auto-close. ReadyClose resets it to 2 for SUCCESS and FAIL, and Update
    /// stops it early on a click.
    /// </summary>
    private float AutoClose = 2f;
    void Update()
    {
        // A left-button release closes the panel early, but only when the player is not in the
        // FIGHT state. Close deactivates the object, which also ends the ReadyClose coroutine.
        if (Input.GetMouseButtonUp(0))
            if (NetData.player.state != StateData.pState.FIGHT)
            {
                StopCoroutine("ReadyClose");
                Close();
            }
    }


    void OnEnable()
    {
        // Each activation starts a fresh countdown, so reopening the panel restarts the two-second
        // timer.
        StartCoroutine(ReadyClose());
    }

    public void SetShow(bool bValue)
    {
        if (bValue)
        { Refresh(); }

        // The panel stays hidden for an INVALID result even when bValue is true.
        gameObject.SetActive(bValue && br.type != StateData.BattleResultType.INVALID);
    }

    public void Open(Message msg = null)
    {
        SetShow(true);
    }

    /// <summary>
    /// RUN results close at once. Deactivating the object ends this coroutine at its next yield, so
    /// the countdown does not run for them.
    /// </summary>
    IEnumerator ReadyClose()
    {
        br = NetData.player.battleAward;
        if (br.type == StateData.BattleResultType.SUCCESS)
            AutoClose = 2f;
        else if (br.type == StateData.BattleResultType.FAIL)
            AutoClose = 2f;
        else if (br.type == StateData.BattleResultType.RUN)
        {
            Close();
            yield return null;
        }

        // Traced: AutoClose starts at 2 and loses one frame's deltaTime per frame. Once it drops
        // below 1, the panel's alpha equals the time left, so the panel fades from 1 to 0 over the
        // final second before Close.
        while (AutoClose>0)
        {
            AutoClose -= Time.deltaTime;

            if (AutoClose < 1)
                OwnPanel.alpha = AutoClose;

            yield return null;
        }


        Close();
        StopCoroutine("ReadyClose");

    }

    public void Close()
    {
        StopCoroutine("ReadyClose");
        SetShow(false);
    }

    /// <summary>
    /// Resets 10 slots, so Item and CellItemCount need at least 10 entries. Slots the battle does
    /// not fill stay at zero scale, which keeps them invisible.
    /// </summary>
    public void Refresh()
    {

        OwnPanel.alpha = 1;
        for (int i = 0; i < 10; ++i)
        {
            Item[i].transform.localScale = Vector3.zero;
            CellItemCount[i].text = string.Empty;
        }

        fDelta = Time.time;
        br = NetData.player.battleAward;
        // An INVALID result hides the panel immediately. SetShow(true) also checks the result type,
        // so the activation that follows keeps the panel hidden.
        if (br.type == StateData.BattleResultType.INVALID)
        {
            SetShow(false);
            return;
        }
        // A null item list counts as zero items, so no icons are shown.
        if (br.item == null)
        {
            ItemCount = 0;
        }
        else
        {
            ItemCount = br.item.Count;
        }
        if (br.type == StateData.BattleResultType.SUCCESS)
        {
            VictoryGroup.SetActive(true);
            FailGroup.SetActive(false);
            // Item i fills slot i. An item whose rid has no template leaves its slot hidden but
            // still uses the index. A count appears only above 1, for example "*3".
            for (int i = 0; i < ItemCount; ++i)
            {
                int rid = br.item[i].rid;
                if (XmlData.itemTemplate.ContainsKey(rid))
                {
                    int DataCount = br.item[i].count;
                    LBTool.SetIcon(Item[i], XmlData.itemTemplate[rid].icon);
                    Item[i].transform.localScale = new Vector3(70, 70, 1);
                    if (DataCount > 1)
                    {
                        CellItemCount[i].text = "*" + DataCount;
                    }

                }
            }
            // Concatenating with string.Empty turns the numeric rewards into label text.
            Reward1.text = string.Empty + br.exp;
            Reward2.text = string.Empty + br.exp_Pet;
            Reward3.text = string.Empty + br.money;
            VictoryTitle.spriteName = "ZhanDouShengLiZiTi";

            if (Battle.battleData != null)
            {
                // Infinity battles switch to a different title sprite and show the wave reached.
                // In every other case the wave row is hidden.
                if (Battle.battleData.type == Battle.battleType.Infinity)
                {
                    WaveGroup.SetActive(true);
                    VictoryTitle.spriteName = "ZhanDouJieSuanZiTi";
                    WaveLB.text = LBTool.GetLanguage(-60032) + Battle.battleData.roundWave + LBTool.GetLanguage(-60033);
                }
                else
                {
                    WaveGroup.SetActive(false);
                }
            }
            else
            {
                WaveGroup.SetActive(false);
            }
        }
        else if (br.type == StateData.BattleResultType.FAIL)
        {
            VictoryGroup.SetActive(false);
            FailGroup.SetActive(true);
            // ArenaExp is hidden first so that it shows only for a failed Arena battle. The label
            // is the child named "Exp".
            ArenaExp.SetActive(false);
            // Like the victory branch, this checks Battle.battleData for null before use.
            if (Battle.battleData != null && Battle.battleData.type == Battle.battleType.Arena)
            {
                ArenaExp.SetActive(true);
                ArenaExp.transform.Find("Exp").GetComponent<UILabel>().text = string.Empty + br.exp;
            }

        }
    }
}
