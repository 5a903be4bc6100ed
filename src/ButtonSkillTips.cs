/*
 * Button handler whose only style, Exit, hides the skill tooltip through that tooltip's singleton
 * instance.
 */
using UnityEngine;

public class ButtonSkillTips : MonoBehaviour
{
    public enum STYLE
    {
        Exit,
    }

    public STYLE style;

    public void OnClick()
    {
        switch (style)
        {
            case STYLE.Exit:
                GameUISkillTips.Instance.SetShow( false );
                break;
        }
    }
}
