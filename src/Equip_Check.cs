/*
 * Checkbox on a decomposition list row. A press flips the mark and shows or hides the focus
 * sprite, then reports the new state to the Equip_Contents on the parent object, which updates the
 * selection list.
 */
using UnityEngine;

public class Equip_Check : MonoBehaviour {

    [HideInInspector]
    public bool isCheck = false;
	public UISprite focus;

	// Use this for initialization
	void Start () {
		isCheck = false;
		focus.gameObject.SetActive(isCheck);
	}

    void OnPress(bool isPressed){
        if (isPressed)
        {
            isCheck = isCheck ? false : true;
            Choose(isCheck);
        }
    }
    public void Choose(bool isCheck, bool isAll = false)
    {
        this.isCheck = isCheck;
        focus.gameObject.SetActive(isCheck);
        Equip_Contents _cell = gameObject.transform.parent.GetComponent<Equip_Contents>();
        _cell.OnChoose(isCheck, isAll);
    }
}
