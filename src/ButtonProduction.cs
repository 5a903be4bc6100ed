/*
 * Forwards a click on a production-screen button to the GameUIProduction singleton, picking the
 * handler from the style set on that button. The four material icon styles share one handler, and
 * so do the four Up styles. Each of those two handlers receives the slot index as the offset from
 * the first member of its group.
 */
using UnityEngine;

using MuGame;
using MuGame.Game;
using MuGame.GameGui;


public class ButtonProduction : MonoBehaviour
{
	/// <summary>
	/// The materialIcon0 to materialIcon3 members, and the Up0 to Up3 members, must stay contiguous
	/// and in order, because OnClick turns them into slot indices by subtraction.
	/// </summary>
	public	enum	STYLE	:	int
	{
		Exit,
		GoToLearn,
		materialIcon0,
		materialIcon1,
		materialIcon2,
		materialIcon3,
		Up0,
		Up1,
		Up2,
		Up3,
		PageUp,
		PageDown,
        PageUpAll,
        PageDownAll,
		Make,
		Stop,
	}
	public	STYLE	style;
	
	public	void	OnClick()
	{
		switch( style )
		{
		case STYLE.Exit:
			{
				GameUIProduction.Instance.ButtonExit();
			}
			break;
		case STYLE.GoToLearn:
        {
            GameUIProduction.Instance.ButtonGoToLearn();
        }
			break;
		case STYLE.materialIcon0:
		case STYLE.materialIcon1:
		case STYLE.materialIcon2:
		case STYLE.materialIcon3:
			{
				// Enum subtraction yields an int, so materialIcon2 - materialIcon0 gives slot 2.
				GameUIProduction.Instance.ButtonMaterialIcon( style - STYLE.materialIcon0 );
			}
			break;
		case STYLE.Up0:
		case STYLE.Up1:
		case STYLE.Up2:
		case STYLE.Up3:
			{
				GameUIProduction.Instance.ButtonUp( style - STYLE.Up0);
			}
			break;
		case STYLE.PageUp:
			{
				GameUIProduction.Instance.ButtonPageUp();
			}
			break;
		case STYLE.PageDown:
			{
				GameUIProduction.Instance.ButtonPageDown();
			}
			break;
        case STYLE.PageUpAll:
            {
                GameUIProduction.Instance.ButtonPageUpAll();
            }
            break;
        case STYLE.PageDownAll:
            {
                GameUIProduction.Instance.ButtonPageDownAll();
            }
            break;
		case STYLE.Make:
			{
				GameUIProduction.Instance.ButtonMake();
			}
			break;
		case STYLE.Stop:
			{
				GameUIProduction.Instance.ButtonStop();
			}
			break;
		// Any other value does nothing.
		default:
			break;
		}
	}
}
