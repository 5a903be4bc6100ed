/*
 * Forwards a click to the GameUIStrengthen singleton, choosing strengthen, add, delete or one-key
 * strengthen by the style set on the component. That panel must already have run Awake so that its
 * Instance is set.
 */
using UnityEngine;

public class ButtonStrengthen : MonoBehaviour {

	public enum STYLE
	{
		Strengthen,
        Add,
        Del,
        OneKey
	}

	public STYLE style = STYLE.Strengthen;	// このボタンの機能

	void OnClick()
	{
		switch( style )
		{
		case STYLE.Strengthen:{
                GameUIStrengthen.Instance.ButtonStrengthen();
			}break;
		case STYLE.Add:{
                GameUIStrengthen.Instance.ButtonAdd();
            }break;
        case STYLE.Del:
            {
                GameUIStrengthen.Instance.ButtonDel();
            }break;
        case STYLE.OneKey:{
                GameUIStrengthen.Instance.ButtonOneKeyStrengthen();
			}break;
		}
	}
}
