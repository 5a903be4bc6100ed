/*
 * Displays one item icon with its quality frame inside its grid and, when clicked, opens the item
 * tips with only a Close button.
 */
using UnityEngine;
using System.Collections.Generic;

public class Instance_ItemCell : MonoBehaviour
{
    public UIGrid Grid;
    public UISprite Icon;
    public UISprite Quality;
    int id;
    public void Reset(int tid)
    {
        id = tid;
        if (XmlData.itemTemplate.ContainsKey(id))
        {
            LBTool.SetIcon(Icon, XmlData.itemTemplate[id].icon);
            Quality.SetQuality(XmlData.itemTemplate[id].quality);
            gameObject.name = "" + id;
            transform.parent = Grid.transform;
            transform.localScale = Vector3.one;
            transform.localPosition = Vector3.zero;
        }
        else
        {
            // An unknown id destroys the whole cell object at once instead of showing a blank.
            GameObject.DestroyImmediate(gameObject);
        }
    }
    void OnClick()
    {
        GameUITips.Instance.ShowTips(id, new List<StateData.TipsButtonType>{ StateData.TipsButtonType.Close });
    }
}
