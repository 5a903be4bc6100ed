/*
 * Holds the eID that marks which target-menu button this is.
 */
using UnityEngine;

public class TargetMenuControl : MonoBehaviour {

    public enum eID { Exit = 0, Chat = 1, CheckEquipment =2, CheckPet = 3, Friend = 4 ,Invite = 5, PK = 6 ,PK2 =7};

    public eID ID;

    public void OnClick()
    {
    }
}
