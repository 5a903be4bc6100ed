/*
 * Acts as a selectable grid entry for the upgrade view, holding either one pet or a stack of
 * fragments. GameUIPet_UpQuality reads focus, head.isParts, num and monsterPartsItemID from it to
 * build its request.
 */
using UnityEngine;

public class PetHead : MonoBehaviour {

    public MyPetHead head;
    public GameObject focus;
    public UILabel numLabel;
    
    [HideInInspector]
    public int num;
    [HideInInspector]
    public int monsterPartsItemID;

    public void Init(MonsterData data) {
        head.data = data;
        head.isParts = false;
        numLabel.text = string.Empty;
        num = 1;
    }
    /// <summary>
    /// A fragment's head shows the rid from the first field of the linked item's effectValue. The
    /// count label appears only above 1, so 3 shows "3x".
    /// </summary>
    public void Init(int monsterPartsItemID, int num) {
        int petId = XmlData.itemTemplate[monsterPartsItemID].petid;
        string[] tStrArray = XmlData.itemTemplate[petId].effectValue.Split(',');
        int rid = int.Parse(tStrArray[0]);
        head.itemID = rid;
        head.isParts = true;
        this.monsterPartsItemID = monsterPartsItemID;
        this.num = num;
        if (num > 1) {
            numLabel.text = num + "x";
        } else {
            numLabel.text = string.Empty;
        }
    }

    public void ButtonChoose() {
        // Each click toggles the selection.
        focus.SetActive(!focus.activeSelf);
    }
}
