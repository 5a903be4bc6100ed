/*
 * Small chat bar singleton that switches between two child layouts, one shown and one hidden.
 * HideScreen hides the bar for a while, and a later ResumeScreen restores whichever layout was
 * active before.
 */
using UnityEngine;

public class GameUISmallChatBar : MonoBehaviour
{
    private static GameUISmallChatBar mInstance = null;
    public static GameUISmallChatBar Instance { get { return mInstance; } }

    public UITextList m_lblHideText;

    public GameObject Panel_2;

    
    public GameObject m_showObj;
    public GameObject m_hideObj;
    /// <summary>
    /// Records whether the hidden layout was already active when HideScreen ran, so that
    /// ResumeScreen does not reopen a bar the user had hidden.
    /// </summary>
    private bool isHide;

    private void Awake()
    {
        mInstance = this;
    }

    void Start()
    {
        ButtonShow();
    }

    public void SetShow(bool bValue)
    {
        gameObject.SetActive( bValue );
    }

    public bool GetShow()
    {
        return gameObject.activeSelf;
    }

    public void ScrollToEnd()
    {
        // Expects a ResetScrollBar component on the parent of Panel_2.
        Panel_2.transform.parent.GetComponent<ResetScrollBar>().InitScrollBar();       
    }
    
    public void ButtonShow()
    {
        m_hideObj.SetActive(false);
        m_showObj.SetActive(true);
    }

    public void ButtonHide()
    {
        m_showObj.SetActive( false );
        m_hideObj.SetActive( true );
    }

    #region 无Controller
    /// <summary>
    /// Meant to be paired with ResumeScreen. Calling it twice in a row records the bar as already
    /// hidden, so the following ResumeScreen leaves it hidden.
    /// </summary>
    public void HideScreen()
    {
        if(m_hideObj.gameObject.activeSelf)
        {
            isHide = true;
            return;
        }
        isHide = false;
        ButtonHide();
    }

    public void ResumeScreen()
    {
        if(!isHide)
            ButtonShow();
    }
    #endregion
}
