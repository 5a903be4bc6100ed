/*
 * Category tab of the storage grid. It sets its caption from the language table according to its
 * category. A click refreshes the owning panel to that category and passes the category on to the
 * receiver's label-click method.
 */
using UnityEngine;

public class StorageT_LabelCell : MonoBehaviour
{
    public UICheckbox CB;
    public UILabel Name;
    public StorageTPanel Root;

    public PackagePanel.ePackageType Type;

    private void Start()
    {
        switch (Type)
        {
            case PackagePanel.ePackageType.All:
                Name.text = LBTool.GetLanguage(  -92251);
                break;
            case PackagePanel.ePackageType.Equip:
                Name.text = LBTool.GetLanguage(  -92252);
                break;
            case PackagePanel.ePackageType.Item:
                Name.text = LBTool.GetLanguage(  -92253);
                break;
            case PackagePanel.ePackageType.Task:
                Name.text = LBTool.GetLanguage(  -92254);
                break;
        }
    }

    public void SetFocus()
    {
        CB.isChecked = true;
    }

    private void OnClick()
    {
        // Refreshes only when the tab was not already checked, so clicking the active tab does not
        // rebuild the grid; the receiver is notified either way.
        if (!CB.isChecked)
        {
            CB.isChecked = true;
            Root.Refresh(Type);
        }
        if (Root.LabelClickMethod != null)
        {
            Root.Reciver.SendMessage(Root.LabelClickMethod, Type, SendMessageOptions.DontRequireReceiver);
        }
    }
}
