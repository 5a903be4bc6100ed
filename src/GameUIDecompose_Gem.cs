/*
 * Lists the materials that the items in GameUIDecompose_Fun's shared list would break down into,
 * with one row per distinct material item cloned from demo under grid. Refresh matches each item
 * against XmlData.decomposeTemplate and hands the first matching template to AddList. AddList
 * merges yields of the same item id into one row by rewriting that row's count label. The labels
 * are the only place the running totals are kept, so DeleteObjList must clear the rows before each
 * new pass.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUIDecompose_Gem : MonoBehaviour
{

    static private GameUIDecompose_Gem mInstance;

    public GameObject demo;
    public GameObject grid;

    /// <summary>
    /// Rows currently shown, in creation order; their count also names and places the next row.
    /// </summary>
    public List<GameObject> objList = new List<GameObject>();

    static public GameUIDecompose_Gem Instance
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
        DeleteObjList();

        // Init also empties the shared input list, so a following Refresh shows no rows.
        GameUIDecompose_Fun.Instance.list.Clear();
    }

    public void Refresh()
    {
        DeleteObjList();
        // A template matches when its equip level, quality and type byte equal the item's use
        // level, quality and small type; only the first match counts, so an item never adds yields
        // twice.
        foreach (StateData.pBag item in GameUIDecompose_Fun.Instance.list)
        {
            foreach (XmlData.s_decomposeTemplate material in XmlData.decomposeTemplate)
            {
                XmlData.s_itemTemplate itemTemplate = XmlData.itemTemplate[item.itemid];
                if (material.equipLevel == itemTemplate.uselevel
                    && material.quality == item.quality
                    && (byte)material.type == itemTemplate.typeS)
                {
                    AddList(material);
                    break;
                }
            }
        }

        grid.transform.parent.GetComponent<ResetScrollBar>().InitScrollBar();
    }

    public void DeleteObjList()
    {
        foreach (GameObject obj in objList)
        {
            Destroy(obj);
        }
        objList.Clear();
    }

    private void AddList(XmlData.s_decomposeTemplate material)
    {
        bool have = false;
        foreach (GameObject obj in objList)
        {
            Equip_Contents con = obj.GetComponent<Equip_Contents>();
            // The count lives in the label as "x" plus a number: with "x3" showing and a baseSize
            // of 2, the label becomes "x5". If the text does not parse, the count restarts from 0.
            if (con.item.itemid == material.baseItem)
            {
                int num = 0;
                string numStr = con.num.text.Replace("x", string.Empty);
                int.TryParse(numStr, out num);
                con.num.text = "x" + (num + material.baseSize);
                have = true;
                break;
            }
        }

        // An id of 0 means the template has no such yield, so no row is made for it.
        if (!have && material.baseItem != 0)
        {
            GameObject copy = Instantiate(demo) as GameObject;
            copy.name = objList.Count.ToString();
            copy.transform.parent = grid.transform;
            // Rows stack downwards 96 units apart: the third row, made while two exist, sits at y
            // = -192.
            copy.transform.localPosition = new Vector3(0f, -96f * objList.Count, 0f);
            copy.transform.localScale = Vector3.one;
            copy.gameObject.SetActive(true);
            Equip_Contents contents = copy.GetComponent<Equip_Contents>();
            StateData.pBag pbag = new StateData.pBag();
            pbag.itemid = material.baseItem;
            pbag.quality = XmlData.itemTemplate[pbag.itemid].quality;
            contents.Set(pbag, false, material.baseSize);
            objList.Add(copy);
        }

        have = false;
        foreach (GameObject obj in objList)
        {
            Equip_Contents con = obj.GetComponent<Equip_Contents>();
            if (con.item.itemid == material.extItem)
            {
                int num = 0;
                string numStr = con.num.text.Replace("x", string.Empty);
                int.TryParse(numStr, out num);
                con.num.text = "x" + (num + material.extSize);
                have = true;
                break;
            }
        }

        if (!have && material.extItem != 0)
        {
            GameObject copy = Instantiate(demo) as GameObject;
            copy.name = objList.Count.ToString();
            copy.transform.parent = grid.transform;
            copy.transform.localPosition = new Vector3(0f, -96f * objList.Count, 0f);
            copy.transform.localScale = Vector3.one;
            copy.gameObject.SetActive(true);
            Equip_Contents contents = copy.GetComponent<Equip_Contents>();
            StateData.pBag pbag = new StateData.pBag();
            pbag.itemid = material.extItem;
            pbag.quality = XmlData.itemTemplate[pbag.itemid].quality;
            // Unlike the base yield, the extra yield also passes extRatio to Set.
            contents.Set(pbag, false, material.extSize, material.extRatio);
            objList.Add(copy);
        }
    }
}
