/*
 * Forwards a click to targetLabel at the point the UI camera's last ray hit.
 */
using UnityEngine;

public class LabelClick : MonoBehaviour {

	public UILabel targetLabel;
	void OnClick(){
		if(targetLabel != null){
			targetLabel.ClickOnPos(UICamera.lastHit.point);
		}
	}
}
