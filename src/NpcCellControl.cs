/*
 * Forwards clicks on an NPC name-list cell to the minimap's focus handling.
 */
using System.Xml.XPath;
using System.Security.Cryptography;


using UnityEngine;

public class NpcCellControl : MonoBehaviour {

	public UICheckbox cb;

	void OnClick()
	{
		MiniMapControl.Instance.SetFocus (this.gameObject);
	}

	void OnActivate(bool b)
	{
	}
}
