/*
 * Renders one bag item as a row in the battle item list. Its object name is a bag index, not an
 * item id: Reset keeps the index in id and the bag entry's item id in Mid for the template lookup.
 * Update reports the index to NewBattlePanel_RoleItemGroup while the row is in the focus band, and
 * places the row on the same curve as the skill rows.
 */
using UnityEngine;
using Wnd_Interface;

public class NewBattlePanel_RoleItemCell : MonoBehaviour
{
    public UILabel ItemName;
    public UISprite Icon;
    public int id;
    public int Mid;
    public UIPanel Panel;
    public UIGrid Grid;
    public UIImageButton BG;
    public UIPanel ScrollPanel;
    //滚动参数
    public static float r = 200.0f;
    //一个Cell的table位置
    private float ch;
    void Start()
    {
        ch = Grid.cellHeight;
    }
 
    public void Reset()
    {
        int num = int.Parse(gameObject.name);
        // An index at or past the bag size leaves id, Mid and the labels unchanged.
        if (num < Battle.battleData.bag.Count)
        {
            id = num;
            Mid = Battle.battleData.bag[num].itemid;
            if (XmlData.itemTemplate.ContainsKey(Mid))
            {
                string name = LBTool.GetLanguage(XmlData.itemTemplate[Mid].name);
                string icon = XmlData.itemTemplate[Mid].icon;
                Icon.spriteName = icon;
                ItemName.text = name;
            }
        }
    }

    void Update()
    {
        float mi = -ch * 2.0f;
        float y = ScrollPanel.transform.localPosition.y + transform.localPosition.y;
        if (y < mi + 1f && y > mi - ch * 0.5)
        {
            NewBattlePanel_RoleItemGroup.Instance.SetDetailGroup(id);
            BG.isEnabled = true;
        }
        else
        {
            BG.isEnabled = false;
        }
        y += r;
        y = Mathf.Abs(y);
        float x = r - y * Mathf.Sin(y / r);
        Panel.transform.localPosition = new Vector3(x, Panel.transform.localPosition.y, 0);
        // Alpha falls linearly with distance: 150 gives 0.5, and from 300 on it is forced to 0,
        // while scale never goes below 0.7.
        float d = 1.0f - y / (r * 1.5f);
        float s = d;
        if (s < 0.7f)
        {
            s = 0.7f;
        }
        if (y >= r * 1.5f)
        {
            d = 0.0f;
        }
        Panel.alpha = d;
        Panel.transform.localScale = new Vector3(s, s, s);

    }
}
