/*
 * Button handler that, depending on its configured style, either swaps the small chat bar for the
 * full chat panel or toggles the bar between its shown and hidden layouts.
 */
using UnityEngine;

public class ButtonSmallChatBar : MonoBehaviour
{
    public enum STYLE
    {
        ShowChatBar,
        Show,
        Hide,
    }

    public STYLE style;

    public void OnClick()
    {
        switch (style)
        {
            // Hides the small bar before opening the full panel, so only one chat view is active
            // at a time.
            case STYLE.ShowChatBar:
                GameUISmallChatBar.Instance.SetShow( false );
                GameUIChatPanel.Instance.SetShow( true );
                break;
            case STYLE.Show:
                GameUISmallChatBar.Instance.ButtonShow();
                break;
            case STYLE.Hide:
                GameUISmallChatBar.Instance.ButtonHide();
                break;
        }
    }
}
