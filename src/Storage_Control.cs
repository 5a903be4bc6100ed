/*
 * Storage window button that either closes the storage panel or sends an item tidy request with
 * fixed arguments.
 */
using UnityEngine;

public class Storage_Control : MonoBehaviour
{
    public enum eType
    {
        Exit,
        Sort,
    }

    public eType Type;

    private void OnClick()
    {
        switch (Type)
        {
            case eType.Exit:
                StoragePanel.Instance.Close();
                break;
            case eType.Sort:
                NetWorkManager.Item_Tidy(true, 101);
                break;
        }
    }
}
