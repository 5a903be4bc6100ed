/*
 * Creates one labelled Node under Parrent for each map in XmlData that has a positive world
 * position.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Security.Cryptography;


using UnityEngine;

public class ScrollViewData : MonoBehaviour {
	
	public int nCityCount = 0;
	public List<int> nCityID;
	
	// Use this for initialization
	void Start () {
		LoadCityData();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void LoadCityData()
	{
		nCityCount = 0;
		nCityID = new List<int>();

		foreach (int i in XmlData.mapTemplate.Keys) 
		{
			
			// A map counts as a city only if both world x and y are above zero; maps with zero or
			// negative values get no node.
			if(XmlData.mapTemplate[i].worldPosition.x > 0 )
			{
				if(XmlData.mapTemplate[i].worldPosition.y > 0)
				{
					nCityID.Add(i);
					nCityCount++;
				}
			}
		}
		
		for(int i = 0; i < nCityCount; i++)
		{
			GameObject obj = UnityEngine.Object.Instantiate (Node) as GameObject;
			// Each node is named with its map ID, and its child label shows the map's name text
			// looked up through LBTool.
			obj.name = nCityID[i].ToString();
			obj.GetComponentInChildren<UILabel>().text = LBTool.GetLanguage(XmlData.mapTemplate[nCityID[i]].name) ;
			obj.transform.parent = Parrent.gameObject.transform;
			obj.transform.localScale = Vector3.one;
		}
		
	}
	
	public void LoadNpcData()
	{
	}
	public GameObject Node;
	public GameObject Parrent;
}
