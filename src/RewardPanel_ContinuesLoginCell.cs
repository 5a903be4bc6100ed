/*
 * Fills one consecutive-login reward cell from the award table, using its own GameObject name as
 * the day index, which the login group sets before calling Reset. The reward shows as a single
 * item, or else as bound gold or bound money. The claim button is enabled only for the current
 * day's cell while it is unclaimed.
 */
using UnityEngine;

public class RewardPanel_ContinuesLoginCell : MonoBehaviour 
{
	public UILabel Title;
	public UILabel Name;
	public UISprite IconBG;
	public UISprite Icon;
	public ImageButton But;

	void Awake () 
	{
	}

	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public enum RewardType
	{
		None,
		ItemOnly,
		GoldOnly,
		MoneyOnly,
		ExpOnly,
		Error
	}

	public void Reset()
	{
		string sCellName = this.gameObject.name;

		// A name not starting with a digit marks a cell the group never named; it logs and stops.
		char c = sCellName.ToCharArray()[0];

		if(c < '0' || c > '9')
		{
			Debug.Log("RewardPanel_ContinuesLoginCell Cell Hasn't been initinalized");
			return;
		}

		int idx = int.Parse(sCellName);
		 
		if(XmlData.continuousLoginAward.ContainsKey(idx))
		{
			RewardType Type = RewardType.None;

			XmlData.s_Award Data = XmlData.continuousLoginAward[idx];
			Title.text = LBTool.GetLanguage(-92212) + idx + LBTool.GetLanguage(-92213);

			bool bdeterminReward = false;

			if(Data.itemId != null)
			{
				// Exactly one item shows its icon and name, with an x count when more than one,
				// e.g. name plus x3; two or more items are logged as an error and show nothing.
				if(Data.itemId.Count == 1)
				{
					Type = RewardType.ItemOnly;
					if(XmlData.itemTemplate.ContainsKey(Data.itemId[0]))
					{
						Icon.spriteName = XmlData.itemTemplate[Data.itemId[0]].icon;
						if(Data.itemNum[0] > 1)
						{
							Name.text = LBTool.GetLanguage(XmlData.itemTemplate[Data.itemId[0]].name) + "x" + Data.itemNum[0];
						}
						else if(Data.itemNum[0] == 1)
						{
							Name.text = LBTool.GetLanguage(XmlData.itemTemplate[Data.itemId[0]].name);
						}
					}
				}
				else if(Data.itemId.Count > 1)
				{
					Type = RewardType.Error;
					Debug.Log("Error: Reward has more than 1 item");
				}
				else
				{
					bdeterminReward = true;
				}
			}
			else
			{
				bdeterminReward = true;
			}

			// With no items, gold and then money are tried; both set is logged as an error, and
			// neither set leaves icon and name unchanged.
			if(bdeterminReward)
			{
				if(Data.bindGold > 0 && Data.bindMoney > 0)
				{
					Type = RewardType.Error;
					Debug.Log("Error: Reward has both gold & money");
				}
				else if(Data.bindGold > 0)
				{
					Type = RewardType.GoldOnly;
					Name.text = Data.bindGold + LBTool.GetLanguage(-92215);
					Icon.spriteName = "GoldWeiBangDing";
				}
				else if(Data.bindMoney > 0)
				{
					Type = RewardType.MoneyOnly;
					Name.text = Data.bindMoney + LBTool.GetLanguage(-92216);
					Icon.spriteName = "YuanBaoWeiBangDing";
				}
			}

			// E.g. with RealContinuousLogCount 3 only cell 3 is enabled, and only while its
			// bRecived flag is false.
			if(idx == MainViewPanel.RealContinuousLogCount && !Data.bRecived)
			{
				But.isEnabled = true;
			}
			else
			{
				But.isEnabled = false;
			}
		}
	}
}
