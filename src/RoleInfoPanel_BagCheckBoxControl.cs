/*
 * Labels and drives one bag filter tab, identified by its GameObject name "0" to "3". Start sets
 * the title text from a language id chosen by that number. When the tab is checked, OnActivate
 * highlights the title and refreshes the equipment panel's bag with the All, Equip, Item or Task
 * filter. When it is unchecked, OnActivate restores the dimmer title colour. Other numbers change
 * only the colour.
 */
using UnityEngine;

public class RoleInfoPanel_BagCheckBoxControl : MonoBehaviour {
	public UILabel Title;
	
	void Start () {
		// int.Parse throws if the tab's name is not numeric.
		int num = int.Parse (this.gameObject.name);
		switch (num) {
		case 0:
			Title.text =LBTool.GetLanguage(-92251);
			break;
		case 1:
			Title.text = LBTool.GetLanguage(-92252);
			break;
		case 2:
			Title.text =LBTool.GetLanguage(-92253);
			break;
			
		case 3:
			Title.text = LBTool.GetLanguage(-92254);
			break;
		default:
			break;
		}
	}
	void OnActivate (bool b) {
		if (b) {
			int num = int.Parse (this.gameObject.name);
			// Colour channels are 0–1 floats, so 250/255 ≈ 0.98 and 180/255 ≈ 0.71.
			Title.color = new Color (1.0f, 250.0f / 255.0f, 180.0f / 255.0f, 1.0f);
			switch (num) {
			case 0:
				RoleInfoPanel_EquipmentPanel.Instance.RefreshBag (RoleInfoPanel_EquipmentPanel.eItemType.All, true);
				break;
			case 1:
				RoleInfoPanel_EquipmentPanel.Instance.RefreshBag (RoleInfoPanel_EquipmentPanel.eItemType.Equip, true);
				break;
			case 2:
				RoleInfoPanel_EquipmentPanel.Instance.RefreshBag (RoleInfoPanel_EquipmentPanel.eItemType.Item, true);
				break;
				
			case 3:
				RoleInfoPanel_EquipmentPanel.Instance.RefreshBag (RoleInfoPanel_EquipmentPanel.eItemType.Task, true);
				break;
			default:
				break;
			}
		} else {
			Title.color = new Color (122.0f / 255.0f, 196.0f / 255.0f, 171.0f / 255.0f, 1.0f);
		}
	}
}
