/*
 * Clicking this object toggles the task trace list on the shared panel.
 */
using UnityEngine;

public class TaskTraceSwitchControl : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
	
	void OnClick()
	{
		TaskTracePanel.Instance.SetTaskTraceVisable(!TaskTracePanel.Instance.bShowTaskTrace);
	}
}
