/*
 * Runs the singleton target menu panel. Start labels the buttons from the language table, disables
 * some of them and hides the panel. After that, a Refresh_FriendInfo event re-runs Check only
 * while the panel is visible.
 */
using UnityEngine;

public class TargetMenuPanel : MonoBehaviour {

    private static TargetMenuPanel mInstance;

    public ImageButton[] But;

    public UILabel[] ButText;

    /// <summary>
    /// 基础UI的成员函数
    /// </summary>
    public static TargetMenuPanel Instance
    {
        get { return mInstance; }
    }

    void Awake()
    {
        mInstance = this;
        UIManager.AddEvent(UIManager.UIEvent.Refresh_FriendInfo, new UIManager.eventHandler(Refresh_FriendInfoEvent));
    }

    public void SetShow(bool bValue)
    {
        // Check runs before the object is activated, on every show.
        if (bValue)
        {
            Check();
        }
        this.gameObject.SetActive(bValue);
    }
    public bool GetShow()
    {
        return (this.gameObject.activeSelf);

    }

    public void Close()
    {
        SetShow(false);
    }
    void Start()
    {
        ButText[0].text = LBTool.GetLanguage(-92280);
        ButText[1].text = LBTool.GetLanguage(-92281);
        ButText[2].text = LBTool.GetLanguage(-92282);
        ButText[3].text = LBTool.GetLanguage(-92283);
        ButText[4].text = LBTool.GetLanguage(-92284);
        ButText[5].text = LBTool.GetLanguage(-92285);
        ButText[6].text = LBTool.GetLanguage(-92286);
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -200);
        // Buttons 1, 2, 3 and 5 start disabled, and nothing in this class sets them back to
        // enabled.
        But[1].isEnabled = false;
        But[5].isEnabled = false;
        But[3].isEnabled = false;
        But[2].isEnabled = false;
        SetShow(false);
    }

    void Update()
    {

    }

	public void Check()
	{
	}

    void Refresh_FriendInfoEvent(Message msg)
    {
        if (Instance == null || !GetShow())
        {
            return;
        }
        Check();
    }
}
