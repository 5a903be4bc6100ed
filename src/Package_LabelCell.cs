/*
 * Tab button of the bag panel: it shows its tab name, rebuilds the panel for its type when newly
 * selected, and notifies the receiver of the label click.
 */
using UnityEngine;

public class Package_LabelCell : MonoBehaviour
{
    public UICheckbox CB;
    public UILabel Name;

    public PackagePanel Root;
    public PackagePanel.ePackageType Type;

    void Start()
    {
        switch (Type)
        {
            case PackagePanel.ePackageType.All: Name.text = LBTool.GetLanguage(-92251); break;
            case PackagePanel.ePackageType.Equip: Name.text = LBTool.GetLanguage(-92252); break;
            case PackagePanel.ePackageType.Item: Name.text = LBTool.GetLanguage(-92253); break;
            case PackagePanel.ePackageType.Task: Name.text = LBTool.GetLanguage(-92254); break;
        }
    }


    public void SetFocus()
    {
        CB.isChecked = true;
    }


    /// <summary>
    /// Clicking a tab that is already checked skips the rebuild. LabelClickMethod is still sent
    /// with the tab type whenever it is set.
    /// </summary>
    void OnClick()
    {
        if (!CB.isChecked)
        {   
            CB.isChecked = true;
            Root.Refresh(Type, true);

        }



        if(Root.LabelClickMethod!=null)
        {
            Root.Reciver.SendMessage(Root.LabelClickMethod, Type, SendMessageOptions.DontRequireReceiver);
        }
    }
    

}
