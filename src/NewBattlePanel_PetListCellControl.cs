/*
 * On click, parses the parent object's name as a pet id and asks the pet list to summon that pet.
 */
using UnityEngine;

public class NewBattlePanel_PetListCellControl : MonoBehaviour {

	void OnClick () 
	{
		int id = int.Parse(transform.parent.gameObject.name);
		NewBattlePanel_PetListGroup.Instance.SummonPet(id);
	}
	
}
