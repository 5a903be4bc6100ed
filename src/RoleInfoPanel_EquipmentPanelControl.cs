/*
 * Button handler chosen by Type. Arrange calls NetWorkManager.Item_Tidy, then rebuilds the
 * equipment panel's bag on its current tab. Fix opens NewFixPanel.
 */
using UnityEngine;

public class RoleInfoPanel_EquipmentPanelControl : MonoBehaviour
{
    public enum eType
    {
        Arrange,  //整理包裹
        Fix,          //一键补充
    }

    public eType Type;

    void OnClick()
    {

        switch (Type)
        {
            case eType.Arrange:
                {
                    NetWorkManager.Item_Tidy(true, 2);

                    RoleInfoPanel_EquipmentPanel.Instance.RefreshBag(RoleInfoPanel_EquipmentPanel.Instance.ItemType);

                    break;
                }
            case eType.Fix:
                {
                    NewFixPanel.Instance.Open();

                    break;
                }
            default:
                break;
        }

    }
}
