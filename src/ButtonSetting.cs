/*
 * Forwards a settings button click to the GameUISetting singleton. Each button instance carries a
 * style value set in the inspector, and OnClick switches on it to call the matching settings
 * action.
 */
using UnityEngine;

public class ButtonSetting : MonoBehaviour
{

    public enum STYLE
    {
        Exit,
        System_Back,
        System_Exit,

        Face_Init,

        Music_MDel,
        Music_MAdd,
        Music_SDel,
        Music_SAdd,
        Music_Init,
    }
    /// <summary>
    /// The default is Exit, so a button whose style is never changed calls ButtonExit when clicked.
    /// </summary>
    public STYLE style = STYLE.Exit;

    /// <summary>
    /// Each of the nine STYLE values has its own case. The Music_S values map to the Sound methods
    /// and the Music_M values to the Music methods.
    /// </summary>
    public void OnClick()
    {
        switch (style)
        {
            case STYLE.Exit:
                GameUISetting.Instance.ButtonExit();
                break;
            case STYLE.System_Back:
                GameUISetting.Instance.ButtonSystemBack();
                break;
            case STYLE.System_Exit:
                GameUISetting.Instance.ButtonSystemExit();
                break;

            case STYLE.Face_Init:
                GameUISetting.Instance.ButtonFaceInit();
                break;

            case STYLE.Music_MDel:
                GameUISetting.Instance.ButtonMusicDel();
                break;
            case STYLE.Music_MAdd:
                GameUISetting.Instance.ButtonMusicAdd();
                break;
            case STYLE.Music_SDel:
                GameUISetting.Instance.ButtonSoundDel();
                break;
            case STYLE.Music_SAdd:
                GameUISetting.Instance.ButtonSoundAdd();
                break;
            case STYLE.Music_Init:
                GameUISetting.Instance.ButtonMusicInit();
                break;

        }
    }

}
