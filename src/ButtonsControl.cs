/*
 * Turns button clicks into world-map navigation: each button's Type picks whether it leaves the
 * area map, closes the world map, starts travel to the focused target, or shows/hides the NPC name
 * list.
 */
using System;
using System.Xml.XPath;
using System.Security.Cryptography;


using UnityEngine;

public class ButtonsControl : MonoBehaviour {
	public enum Type{
		FindWay = 0,
		ExitBut,
		ExitBut2,
		HideNpcNameList,
	}
	
	public Type type;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	public void OnClick(){
		switch(this.type)
		{
		case Type.ExitBut:
			// From the area map the exit button goes back one level to the world map; from any
			// other state it closes the world map and shows the main view.
			if (WorldMapPanel.Instance.State == WorldMapPanel.eState.AreaMap) {
				WorldMapPanel.Instance.ChangeState (WorldMapPanel.eState.WorldMap);
			} else {
				WorldMapPanel.Instance.SetShow (false);
				MainViewPanel.Instance.SetShow (true);
			}
			
			
			
			break;
		case Type.FindWay:
			// Travel only starts once a target is focused: a negative ID or scene ID, or a NONE
			// type, means nothing is selected and the click does nothing.
			if(AreaUIControl.Instance.FocusID >= 0 && AreaUIControl.Instance.FocusSceneID >= 0 && AreaUIControl.Instance.FocusType != StateData.gameType.NONE)
			{
				WorldMapPanel.Instance.SetShow(false);
				MainViewPanel.Instance.SetShow(true);
				InputControl.Instance.FunctionMove(AreaUIControl.Instance.FocusSceneID , 
				                                   AreaUIControl.Instance.FocusType, 
				                                   AreaUIControl.Instance.FocusID , 
				                                   null );
			}
			break;


		case Type.ExitBut2:
			WorldMapPanel.Instance.SetShow(false);
			break;

		case Type.HideNpcNameList:
			AreaUIControl.Instance.SetNpcNameListGroupHide();
			break;
		}
		
		
	}
}
