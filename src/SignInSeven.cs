/*
 * One day cell of a seven-day sign-in view. Init shows that day's reward from the check-in table,
 * then sets the claim button and the signed marker by comparing the cell's day with the player's
 * current sign-in day.
 */
using UnityEngine;

public class SignInSeven : MonoBehaviour 
{

    public MyBagItem item;
    public UISprite moneySprite;
    public UILabel moneyLabel;
    public ImageButton buttonGet;
    public GameObject signObj;

    public void Init( byte day) 
    {
        // Genre 1 and 2 show a currency sprite with the amount taken from parameter. Genre 3 shows
        // an item whose ID is awardid and whose count is parameter. Any other genre leaves the
        // reward display unchanged.
        XmlData.s_checkin checkin = XmlData.checkin[day];
        if (checkin.genre == 1)
        {
            moneySprite.spriteName = "YuanBao";
            moneySprite.gameObject.SetActive(true);
            moneyLabel.text = checkin.parameter.ToString();
            item.isEnable = false;
        }
        else if (checkin.genre == 2)
        {
            moneySprite.spriteName = "Gold";
            moneySprite.gameObject.SetActive(true);
            moneyLabel.text = checkin.parameter.ToString();
            item.isEnable = false;
        }
        else if (checkin.genre == 3)
        {
            moneySprite.gameObject.SetActive(false);
            moneyLabel.text = string.Empty;
            item.isEnable = true;
            item.itemID = checkin.awardid;
            item.itemNum = checkin.parameter;
        }

        //处理状态
        if (day < NetData.player.signInDay)
        {
            signObj.gameObject.SetActive(true);
            buttonGet.isEnabled = false;
            buttonGet.gameObject.SetActive(true);
        }
        else if (day == NetData.player.signInDay)
        {
            if (NetData.player.isPTGet)
            {
                signObj.gameObject.SetActive(true);
                buttonGet.isEnabled = false;
            }
            else
            {
                signObj.gameObject.SetActive(false);
                buttonGet.isEnabled = true;
            }
            buttonGet.gameObject.SetActive(true);
        }
        else
        {
            signObj.gameObject.SetActive(false);
            buttonGet.isEnabled = false;
            buttonGet.gameObject.SetActive(false);
        }
    }

    public void InitVIP()
    {
        item.itemID = 100137;
        buttonGet.isEnabled = false;
    }

    public void ButtonGet()
    {
        NetWorkManager.Send_SignIn_Get(1);
        // Flags the sign-in UI that this claim request came from a user click.
        GameUISignIn.Instance.isUserClick = true;
    }

    public void ButtonOpen()
    {}

    public void ButtonTips()
    {
        // An itemID of 0 means the cell holds no item, so no tooltip opens.
        if (item.itemID != 0)
            GameUITips.Instance.ShowTips(item.itemID, new System.Collections.Generic.List<StateData.TipsButtonType> { StateData.TipsButtonType.Exit });
    }
}
