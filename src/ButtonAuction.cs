/*
 * Routes clicks from auction-screen buttons by the STYLE value set on each button. Most styles
 * call the matching method on the GameUIAuction singleton, so that instance must exist before any
 * click. Buy, Look and CanelBuy instead call the SearchList_One component on the button's parent,
 * so those buttons must sit directly under a list row carrying that component. ChooseGold and
 * ChooseMoney are accepted but do nothing.
 */
using UnityEngine;

public class ButtonAuction : MonoBehaviour {
    /// <summary>
    /// Picks which branch OnClick takes; one script serves every auction button.
    /// </summary>
    public STYLE style;
    public enum STYLE
    {
        Exit,
        Search,
        Buy,
        Look,
        ChooseGold,
        ChooseMoney,
        ButtonTypeB,// 装备,物品大标签
        ButtonQuality,
        ButtonOC,// 可直接获得过,这只有在装备下会显示
        ButtonTypeS, // 各类装备小标签
        ChooseName,// 装备名
        ChooseUseLv,// 使用等级
        ChoosePrice,// 装备价格
        ButtonReset,
        PageUp,
        PageDown,
        CanelBuy,
        Sell,
    }

    public void OnClick()
    {
        switch (style)
        {
            case STYLE.Exit:
                GameUIAuction.Instance.ButtonExit();
                break;

            case STYLE.Search:
                GameUIAuction.Instance.ButtonSearch();
                break;

            case STYLE.Buy:
                // GetComponent returns null if the parent has no SearchList_One, and the call then
                // throws.
                transform.parent.GetComponent<SearchList_One>().ButtonBuy();
                break;

            case STYLE.Look:
                transform.parent.GetComponent<SearchList_One>().ButtonLook();
                break;

            // These two styles have no handler, so clicking them has no effect.
            case STYLE.ChooseGold:
                break;

            case STYLE.ChooseMoney:
                break;

            case STYLE.ButtonTypeB:
                GameUIAuction.Instance.ButtonTypeB();
                break;

            case STYLE.ButtonQuality:
                GameUIAuction.Instance.ButtonQuality();
                break;

            case STYLE.ButtonOC:
                GameUIAuction.Instance.ButtonOC();
                break;

            case STYLE.ButtonTypeS:
                GameUIAuction.Instance.ButtonTypeS();
                break;

            case STYLE.ChooseName:
                // The name choice is routed to the quality up/down handler, not to a name-specific
                // one.
                GameUIAuction.Instance.ButtonUpDownQuality();
                break;

            case STYLE.ChooseUseLv:
                GameUIAuction.Instance.ButtonUpDownUseLevel();
                break;

            case STYLE.ChoosePrice:
                GameUIAuction.Instance.ButtonUpDownPrice();
                break;

            case STYLE.ButtonReset:
                GameUIAuction.Instance.ButtonReset();
                break;

            case STYLE.PageUp:
                GameUIAuction.Instance.ButtonPageUp();
                break;

            case STYLE.PageDown:
                GameUIAuction.Instance.ButtonPageDown();
                break;

            case STYLE.CanelBuy:
                // Like Buy and Look, this acts on the row that holds the button.
                transform.parent.GetComponent<SearchList_One>().ButtonCanelBuy();
                break;

            case STYLE.Sell:
                GameUIAuction.Instance.ButtonSell();
                break;



        }

    }
}
