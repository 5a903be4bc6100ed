/*
 * Button handler whose Type field picks the NewFixPanel action on click: close the panel, repair
 * the focused item, or repair all.
 */
using UnityEngine;

public class NewFixPanel_Control : MonoBehaviour {
    public enum eType
    {
        Exit = 0,
        Fix = 1,
        FixAll = 2
    }

    public eType Type;
    void OnClick()
    {
        switch (Type)
        {
            case eType.Exit:
                {
                    NewFixPanel.Instance.Close();
                }
                break;
            case eType.Fix:
                {
                    NewFixPanel.Instance.SendSingleFix();
                }
                break;
            case eType.FixAll:
                {
                    NewFixPanel.Instance.FixAll();
                }
                break;
            default:
                break;
        }
    }
}
