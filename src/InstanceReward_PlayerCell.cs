/*
 * Shows one player's instance rewards as three item cells under ItemRoot. Reset looks up the
 * player's reward record and profile, sets the avatar and name, and clones ItemCell three times.
 * It fills cells from the parallel ItemId and ItemNum lists and marks the rest Empty. An unknown
 * profile falls back to SetEmpty, which hides the avatar and name and creates three Empty cells.
 * UpdateReward later puts the newest reward pair into the first Empty cell.
 */
using UnityEngine;

public class InstanceReward_PlayerCell : MonoBehaviour
{
    public GameObject ItemCell;// 创建渲染UItem  

    public UIGrid   ItemRoot;     //current 奖励根节点
    public UISprite Ava;          //Player头像
    public UILabel  Name;         //Player昵称
    public int      PlayerId;

    public void SetEmpty()
    {
        // Creates three placeholder cells, each reset with id -1 and count 0 and named Empty so
        // UpdateReward can find them.
        for (int i = 0; i < 3; ++i)
        {
            GameObject box = Instantiate(ItemCell) as GameObject;
            if (box != null)
            {
                InstanceReward_ItemCell _cell_ = box.GetComponent<InstanceReward_ItemCell>();
                if (_cell_ != null)
                {
                    Ava.gameObject.SetActive(false);
                    Name.gameObject.SetActive(false);

                    box.name = "Empty";
                    _cell_.Reset(-1, 0);

                    box.transform.parent        = ItemRoot.transform;
                    box.transform.localPosition = new Vector3(0, 0f, 0f);
                    box.transform.localScale    = Vector3.one;
                }
            }
        }

        // repositionNow makes the UIGrid lay out the new children; the zero localPosition is only
        // a starting value.
        ItemRoot.repositionNow = true;
    }

    public void Reset(int playerId)
    {
        // RewardData is indexed before the profile check, so playerId must be a key there even
        // when the profile is unknown.
        PlayerId = playerId;
        //1。npc与player list数据 参考
        InstanceRewardPanel.s_Reward _cell = InstanceRewardPanel.RewardData[playerId];
        //2。Load 头像和昵称
        if (NetData.PD.ContainsKey(playerId))
        {   
            LBTool.SetIcon(Ava, XmlData.roleTemplate[NetData.PD[playerId].oc].icon);
            Name.text = NetData.PD[PlayerId].name;

            for (int i = 0; i < 3; ++i)
            {
                GameObject box = Instantiate(ItemCell) as GameObject;
                if (box != null)
                {
                    InstanceReward_ItemCell _cell_ = box.GetComponent<InstanceReward_ItemCell>();
                    if (_cell_ != null)
                    {
                        // Items fill cells in order. With two rewards, cells 0 and 1 get ItemId
                        // and ItemNum at the same index, and cell 2 becomes an Empty placeholder.
                        // ItemNum needs at least as many entries as are read from ItemId.
                        if (i < _cell.ItemId.Count)
                        {
                            box.name = "" + _cell.ItemId[i];
                            _cell_.Reset(_cell.ItemId[i], _cell.ItemNum[i]);
                        }
                        else
                        {
                            box.name = "Empty";
                            _cell_.Reset(-1, 0);
                        }

                        box.transform.parent        = ItemRoot.transform;
                        box.transform.localPosition = new Vector3(0f, 0f, 0f);
                        box.transform.localScale    = Vector3.one;
                    }
                }
            }
        }
        else
        {
            SetEmpty();
        }
    }

    public void UpdateReward()
    {
        //1。npc与player list数据 参考
        if (false == InstanceRewardPanel.RewardData.ContainsKey(PlayerId))
        {
            return;
        }

        InstanceRewardPanel.s_Reward _cell = InstanceRewardPanel.RewardData[PlayerId];

        //2。update data with list
        if (_cell.ItemId.Count > 0 && _cell.ItemNum.Count > 0)
        {
            // Only the last pair of each list is read. With ItemId [5, 9], the cell gets 9 and the
            // last count.
            int _iId = _cell.ItemId[_cell.ItemId.Count - 1]; int _iNum = _cell.ItemNum[_cell.ItemNum.Count - 1];

            //2。遍历
            for (int i = 0; i < ItemRoot.transform.childCount; ++i)
            {
                GameObject _obj = ItemRoot.transform.GetChild(i).gameObject;
                // Only the first child still named Empty receives the reward; if none is left,
                // nothing is filled.
                if (_obj.name.Equals("Empty"))
                {
                    InstanceReward_ItemCell Item = _obj.GetComponent<InstanceReward_ItemCell>();
                    if (Item != null)
                    {
                        Item.Reset(_iId, _iNum);
                        break;
                    }
                }
            }

            ItemRoot.repositionNow = true;
        }
    }
}
