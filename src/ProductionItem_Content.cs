using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One group of the recipe table: a header with the kind's name and, under it, one entry per recipe
/// of that kind. The group starts closed; RefreshOpenImage opens or closes it.
/// </summary>
public class ProductionItem_Content : MonoBehaviour
{
	public UILabel title;
	public GameObject openImage;        // shown while the group is open
	public UIGrid grid;
	public GameObject item;             // the recipe entry copied for each recipe

	[HideInInspector]
	public List<ProductionItem_One> list = new List<ProductionItem_One>();

	public void Init(StateData.Item_Ttype type, Dictionary<int, XmlData.s_productionItemTemp> items)
	{
		title.text = LBTool.GetTypeTString(type);
		foreach (KeyValuePair<int, XmlData.s_productionItemTemp> kvp in items)
		{
			GameObject go = Instantiate(item) as GameObject;
			go.name = kvp.Key.ToString();
			go.transform.parent = grid.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.SetActive(true);
			ProductionItem_One one = go.GetComponent<ProductionItem_One>();
			one.Init(kvp.Key, kvp.Value);
			list.Add(one);
		}
		grid.gameObject.SetActive(false);
		openImage.SetActive(false);
	}

	public void RefreshOpenImage()
	{
		bool open = !grid.gameObject.activeSelf;
		grid.gameObject.SetActive(open);
		openImage.SetActive(open);
		grid.repositionNow = true;
		// The group's height changed, so the table it sits in lays its groups out again.
		transform.parent.GetComponent<UITable>().repositionNow = true;
	}
}
