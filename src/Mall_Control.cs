/*
 * Button handler whose Exit type closes the mall panel.
 */
using UnityEngine;

public class Mall_Control : MonoBehaviour
{
	public enum eType
	{
		Exit,
	}
	
	public eType Type;
	
	void OnClick()
	{
		switch(Type)
		{
		case eType.Exit:
			MallPanel.Instance.Close();
			break;
		}
	}
}
