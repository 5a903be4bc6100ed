/*
 * Gives an activation-code entry panel a static instance, keeps its activate button enabled only
 * while the typed text is longer than five characters, and sends the code through NetWorkManager
 * when clicked.
 */
using UnityEngine;

public class ActivationCodePanel : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake, so Instance is null until this panel has woken.
    /// </summary>
    static ActivationCodePanel mInstance;
    public ImageButton mImgCloseBtn;
    public UIInput mInput;
    public ImageButton mImgActBtn;

    public static ActivationCodePanel Instance
    {
        get { return mInstance; }
    }

    void Awake()
    {
        mInstance = this;
    }
	void Start () 
    {
        // Start hides the panel and disables the button; SetShow(true) later clears the text.
        SetShow(false);
        mImgActBtn.isEnabled = false;
	}

    public void Update()
    {
        // Re-checked every frame: "abcde" (5) leaves the button disabled, "abcdef" (6) enables it.
        if (5 < mInput.label.text.Length)
        {
            mImgActBtn.isEnabled = true;
        }
        else
        {
            mImgActBtn.isEnabled = false;
        }
    }

    public void SetShow(bool bValue)
    {
        if (bValue)
        {
            mInput.label.text = string.Empty;
            mImgActBtn.isEnabled = false;
        }
        gameObject.SetActive(bValue);
    }

    public bool GetShow()
    {
        return gameObject.activeSelf;
    }

    void OnClickClose(GameObject obj)
    {
        SetShow(false);
    }

    void OnClickAction(GameObject obj)
    {
        // Together with the Update check, only codes of 6 to 19 characters are sent; at 20 or more
        // the button is enabled but the click does nothing and the panel stays open.
        if (mInput.label.text.Length < 20)
        {
            NetWorkManager.Send_DailyRewardSelect(3, null, mInput.label.text);
            SetShow(false);
        }
    }
}
