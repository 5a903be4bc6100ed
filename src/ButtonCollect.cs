/*
 * Passes a UI click to the collect panel's start or stop action, chosen by the style set on the
 * component.
 */
using UnityEngine;
using StateData;
using GameLibrary;

public class ButtonCollect : MonoBehaviour {

    public enum STYLE
    {
        Start,
        Stop,
    }

    public STYLE style;
    public void OnClick()
    {
        switch(style)
        {
            case STYLE.Start:
                GameUICollectPanel.Instance.ButtonStart();
                break;

            case STYLE.Stop:
                GameUICollectPanel.Instance.ButtonStop();
                break;
        }
    }
}
