/*
 * Runs the redeem-code tab. Start sets the localized labels and clears the input. Each frame,
 * Update sets the hint label and the send button from the input, and SendRewardCode sends the text
 * and resets the input.
 */
using UnityEngine;

public class RewardPanel_CodeRewardGroup : MonoBehaviour 
{
	public static RewardPanel_CodeRewardGroup Instance;
	public UIInput pInput;
	public ImageButton But;
	public UILabel ButName;
	public UILabel Title;
	public UILabel InputTitle;
	public UILabel Readme;
	public UILabel TipLb;

	public void SetShow(bool bValue)
	{
		// Init runs after activation and Clear before deactivation; a call with the current state
		// does nothing.
		if(bValue && !GetShow())
		{
			this.gameObject.SetActive(bValue);
			Init();
		}
		else if(!bValue && GetShow())
		{
			Clear();
			this.gameObject.SetActive(bValue);
		}
	}

	public bool GetShow()
	{
		return this.gameObject.activeSelf;
	}
	
	public void Open()
	{
		SetShow(true);
	}
	
	public void Close()
	{
		SetShow(false);
	}

	public void Init()
	{
	}

	public void Clear()
	{
	}

	// Use this for initialization
	void Awake () 
	{
		Instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		ButName.text = LBTool.GetLanguage(-92217);
		Title.text = LBTool.GetLanguage(-92203);
		InputTitle.text = LBTool.GetLanguage(-92218);

		pInput.text = null;
		pInput.defaultText = null;
		Readme.text = LBTool.GetLanguage(-92220);
		TipLb.text = LBTool.GetLanguage(-92219);
		But.isEnabled = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The hint is hidden while the field has focus and is otherwise shown only when the text
		// is null or empty.
		if(pInput.selected)
		{
			TipLb.gameObject.SetActive(false);
		}
		else if(pInput.text == null)
		{
			TipLb.gameObject.SetActive(true);
		}
		else
		{
			if(pInput.text.Length == 0)
			{
				TipLb.gameObject.SetActive(true);
			}
			else
			{
				TipLb.gameObject.SetActive(false);
			}
		}

		// The button needs at least six characters, e.g. ABCDE keeps it off.
		if(pInput.text != null && pInput.text.Length > 5)
		{
			But.isEnabled = true;
		}
		else
		{
			But.isEnabled = false;
		}
	}

	public void SendRewardCode()
	{
		string code = pInput.text;
		if(code != null)
		{
			// Sends request kind 3 with the code; clearing the text then makes Update keep the
			// button off.
			NetWorkManager.Send_DailyRewardSelect(3, null, code);
			pInput.text = null;
			But.isEnabled = false;
		}
	}
	
}
