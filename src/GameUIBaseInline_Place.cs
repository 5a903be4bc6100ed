/*
 * Lists every map whose monster list contains the given id. Pooled item objects are reused and the
 * template one is cloned for extra rows, then the grid is asked to lay them out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameUIBaseInline_Place : MonoBehaviour
{

    public GameObject one;
    public GameObject grid;
    [HideInInspector]
    public List<GameObject> objList = new List<GameObject>();


    public void Init(int itemID)
    {
        #region 现有列表全部不可见
        // Hiding all pooled rows first keeps rows beyond this pet's map count hidden when the list
        // shrinks.
        foreach (var item in objList)
        {
            item.SetActive(false);
        }
        #endregion
        List<int> mapIds = new List<int>();
        foreach (var item in XmlData.mapTemplate)
        {
            var value = item.Value;
            if (value.monsterId.Contains(itemID))
            {
                mapIds.Add(item.Key);
            }
        }

        for (int i = 0; i < mapIds.Count; i++)
        {
            GameObject obj = null;
            if (i < objList.Count)
            {
                obj = objList[i];
            }
            else
            {
                // New rows are named by index and parented under grid with zero local position and
                // unit scale, and are kept in objList for reuse.
                var temp = UnityEngine.Object.Instantiate(one) as GameObject;
                temp.name = i.ToString();
                temp.transform.parent = grid.transform;
                temp.transform.localPosition = Vector3.zero;
                temp.transform.localScale = Vector3.one;
                obj = temp;
                objList.Add(temp);
            }
            obj.SetActive(true);
            BaseInline_Place_Item item = obj.GetComponent<BaseInline_Place_Item>();
            item.Init(mapIds[i]);

        }
        // repositionNow makes UIGrid lay out its children again after rows were shown or hidden.
        grid.GetComponent<UIGrid>().repositionNow = true;
    }
}
