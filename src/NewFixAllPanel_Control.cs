/*
 * Handles clicks on the repair-all panel's buttons: Confirm sends the repair request through
 * NewFixAllPanel.Instance and then closes the panel, while Cancle only closes it.
 */
using UnityEngine;

public class NewFixAllPanel_Control : MonoBehaviour
{
    public enum eType
    {
        Confirm,
        Cancle,
    }
    public eType Type;

	void OnClick ()
    {
        switch (Type)
        {
            case eType.Confirm:
                NewFixAllPanel.Instance.SendFixAllPerfect();
                NewFixAllPanel.Instance.Close();
                break;
            case eType.Cancle:
                NewFixAllPanel.Instance.Close();
                break;
            default:
                break;
        }
    }
}
