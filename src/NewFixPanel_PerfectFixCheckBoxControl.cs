/*
 * Recomputes the shown repair costs for the focused item whenever perfect repair is toggled.
 */
using UnityEngine;

public class NewFixPanel_PerfectFixCheckBoxControl : MonoBehaviour {
	void OnActivate(bool b)
	{
        NewFixPanel.Instance.ResetCost(NewFixPanel.Instance.nFocusID);
	}
}
