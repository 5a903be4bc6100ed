/*
 * Keeps a row of buff icons above one fighter, chosen by the site key. Init and Reset copy the
 * fighter's buff dictionary into BuffList and instantiate one icon per entry under Grid. Update
 * follows the fighter on screen every frame and, every 60th frame, rebuilds the row when the live
 * buff ids differ from the copy. When the fighter leaves the battle data, the row is cleared.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 单个除状态名牌
/// </summary>
public class NewBattlePanel_BuffGroupCell : MonoBehaviour
{
    public byte key;
    public UIGrid Grid;
    public GameObject IconCell;
    FighterData Data;
    /// <summary>
    /// Snapshot mapping buff id to the byte shown as the stack label; CompareList checks it against
    /// the live list.
    /// </summary>
    Dictionary<int, byte> BuffList;
    // Use this for initialization
    public void Init(byte k)
    {
        // Without battle data, Init returns before key is set.
        if (Battle.battleData == null)
            return;
        if (Battle.battleData.fighters == null)
            return;
        key = k;
        if (Battle.battleData.fighters.ContainsKey(key))
            Data = Battle.battleData.fighters[key];
        else
            Data = null;

        BuffList = new Dictionary<int, byte>();
        if (Data != null)
        {
            foreach (int buffId in Data.buffList.Keys)
            {
                BuffList.Add(buffId, Data.buffList[buffId]);
            }

            foreach (int buffId in BuffList.Keys)
            {
                AddIcon(buffId);
            }
        }
        Grid.repositionNow = true;

    }
    public void Clear()
    {
        if (Grid.transform.childCount > 0)
        {
            List<GameObject> gos = new List<GameObject>();
            // Children are collected first because DestroyImmediate removes them at once, which
            // would shift the indices and childCount during the loop.
            for (int i = 0; i < Grid.transform.childCount; i++)
            {
                gos.Add(Grid.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < gos.Count; i++)
            {
                Object.DestroyImmediate(gos[i]);
            }
            gos.Clear();
            gos = null;
        }
        BuffList.Clear();
    }

    public void Reset()
    {
        Clear();
        if (Battle.battleData.fighters.ContainsKey(key))
            Data = Battle.battleData.fighters[key];
        else
            Data = null;
        if (Data != null)
        {
            BuffList = new Dictionary<int, byte>();
            foreach (int k in Data.buffList.Keys)
            {
                BuffList.Add(k, Data.buffList[k]);
            }

            foreach (int k in BuffList.Keys)
            {
                AddIcon(k);
            }
        }

        Grid.repositionNow = true;
    }

    // Update is called once per frame
    public void Update()
    {
        if (Battle.battleData == null)
            return;
        if (Battle.battleData.fighters == null)
            return;
        if (Battle.battleData.fighters.ContainsKey(key))
        {
            Data = Battle.battleData.fighters[key];
        }
        else
        {
            Clear();
            Data = null;
            return;
        }
        // Buff changes are checked only on frames whose count is a multiple of 60.
        if (Time.frameCount % 60 == 0)
        {
            if (!CompareList())
                Reset();
        }

        transform.localScale = Vector3.one;


        Transform t = null;
        if (Data.mod == null)
            t = Data.frame.transform;
        else
            t = Data.mod.transform;

        Vector2 r = UnityEngine.Camera.main.WorldToScreenPoint(t.position);
        // Maps the screen point into a 1280 by 720 space centred on the screen and raised 5 units.
        // Example: on a 1920 by 1080 screen, the point (1440, 810) gives ((1440-960)/1.5,
        // (810-540)/1.5+5) = (320, 185).
        Vector2 r2 = new Vector2((r.x - Screen.width / 2) / (Screen.width / 1280.0f), (r.y - Screen.height / 2) / (Screen.height / 720.0f) + 5f);
        transform.localPosition = new Vector3(r2.x, r2.y, 50);
    }

    void AddIcon(int BuffId)
    {
        GameObject go = Instantiate(IconCell) as GameObject;
        if (go != null)
        {
            go.name = "" + BuffId;
            NewBattlePanel_BuffIconCell cell = go.GetComponent<NewBattlePanel_BuffIconCell>();
            if (cell != null)
            {
                cell.Init(BuffId);

            }
            // The label shows the stored value only when it is above 1, so 3 reads "3" and 1 reads
            // empty.
            if (BuffList[BuffId] > 1)
                cell.layer.text = BuffList[BuffId].ToString();
            else
                cell.layer.text = "";

            go.transform.parent = Grid.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Only the count and the buff ids are compared, so a changed stored value under the same ids
    /// does not trigger Reset.
    /// </summary>
    bool CompareList()
    {
        bool isSame = true;

        if (BuffList.Count != Battle.battleData.fighters[key].buffList.Count)
            return false;

        foreach (int buffKey in BuffList.Keys)
        {
            if (!Battle.battleData.fighters[key].buffList.ContainsKey(buffKey))
                return false;
        }

        return isSame;
    }
}
