/*
 * Busy popup with no handler. It shows the text and reveals an exit button after waitTime_second,
 * and the exit button removes and destroys the box like the other popups.
 */
using UnityEngine;

public class GameUIWaitBox : MonoBehaviour 
{
    public UILabel WaitMessageLabel;
    public GameObject m_ExitButton;
	
    public void ShowWaitBox(string showContent, float waitTime_second)
	{
		WaitMessageLabel.text = showContent;
		m_ExitButton.SetActive(false);
		CancelInvoke("ShowExitButton");
		InvokeRepeating("ShowExitButton", waitTime_second, 0.0f);
	}
	
	private void ShowExitButton()
	{
		m_ExitButton.SetActive(true);
		// Cancelling here makes the invocation run only once.
		CancelInvoke("ShowExitButton");
	}
	
	public void ButtonExit()
	{		
        GameUIMessageBox.objList.Remove(this.gameObject);
        if (GameUIMessageBox.objList.Count <= 0)
        {
            GameUIMessageBox.Instance.SetShow(false);
        }
        Destroy(this.gameObject);
    }
}
