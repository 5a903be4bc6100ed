/*
 * Sends a click on this button to the equipment upgrade panel's exit handler. Exit is the only
 * style.
 */
using UnityEngine;

public class ButtonEquipUp : MonoBehaviour {

    public enum STYLE
    {
        Exit,// 退出
    }

    public STYLE style = STYLE.Exit;	// このボタンの機能

    void OnClick()
    {
        switch ( style )
        {
            case STYLE.Exit:
                GameUIEquipUp.Instance.ButtonExit();
                break;
        }
    }

}
