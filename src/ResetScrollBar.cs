using UnityEngine;

/// <summary>
/// Sits on a scrolled panel (the UIDraggablePanel that holds a list's grid). InitScrollBar stops
/// the scrolling and puts its scroll bars back to the start, after the list has been rebuilt.
/// </summary>
public class ResetScrollBar : MonoBehaviour
{
	public void InitScrollBar()
	{
		UIDraggablePanel panel = GetComponent<UIDraggablePanel>();
		if (panel == null)
		{
			return;
		}
		panel.currentMomentum = Vector3.zero;
		if (panel.verticalScrollBar != null)
		{
			panel.verticalScrollBar.scrollValue = 0f;
		}
		if (panel.horizontalScrollBar != null)
		{
			panel.horizontalScrollBar.scrollValue = 0f;
		}
	}
}
