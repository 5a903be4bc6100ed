/*
 * Shows a reward screen: the player's name and portrait, eight reward item slots from RewardData,
 * and a two-column grid of teammate cards or empty cards. Opening runs Init and Reset, which clear
 * and rebuild both grids; closing clears them and shows MainViewPanel. The static CountDown is
 * counted down in Update, and together with NetData.player.teamPoint it decides when the Next
 * button unlocks. Teammate cards are named after role ids so UpdateTeamReward can find one by name
 * when the team-reward event arrives.
 */
using UnityEngine;
using System.Collections.Generic;

public class InstanceRewardPanel : MonoBehaviour 
{
    /// <summary>
    /// Parallel lists: ItemNum[i] is the count for ItemId[i], so ItemNum must be at least as long
    /// as ItemId. ItemQuality is not read in this class.
    /// </summary>
    public struct s_Reward
    {
        public List<int> ItemId;
        public List<int> ItemNum;
        public List<StateData.Quality> ItemQuality;
    }
    //==Logic==//

    public static InstanceRewardPanel Instance;
    /// <summary>
    /// Keyed by role id; Reset looks up NetData.player.roleID and builds no item slots when it is
    /// missing.
    /// </summary>
    public static Dictionary<int, s_Reward> RewardData;
    /// <summary>
    /// Seconds left before Next can unlock for team players. It is static, so the value outlives
    /// the panel being hidden and shown.
    /// </summary>
    public static float CountDown;

    public GameObject PlayerRoot;
    public GameObject PlayerCell;

    public UIGrid ItemRoot;
    public GameObject ItemCell;

    public UILabel PlayerName;
    public UISprite Ava;

    public ImageButton NextBut;
    public ImageButton ExitBut;
    public UILabel CountDownText;

    public void SetShow(bool bValue)
    {
        if (bValue && !GetShow())
        {
            gameObject.SetActive(bValue);
            Init();
        }
        else if (!bValue && GetShow())
        {
            Clear();
            gameObject.SetActive(bValue);
        }
    }
    public bool GetShow()
    {
        return gameObject.activeSelf;
    }
    public void Open()
    {
        SetShow(true);
    }
    public void Close()
    {
        SetShow(false);
        // Closing this panel always brings back the main view panel as well.
        MainViewPanel.Instance.SetShow(true);
    }
    public void Init()
    {
        Reset();
    }
    public void Clear()
    {
        // Children are copied out first because DestroyImmediate removes them at once and would
        // shift GetChild indices mid-loop.
        if (PlayerRoot.transform.childCount > 0)
        {
            List<Transform> tmpList = new List<Transform>();
            for (int i = 0; i < PlayerRoot.transform.childCount; ++i)
            {
                tmpList.Add(PlayerRoot.transform.GetChild(i));
            }
            for (int i = 0; i < tmpList.Count; ++i)
            {
                GameObject.DestroyImmediate(tmpList[i].gameObject);
            }
            tmpList.Clear();
            tmpList = null;
        }
        if (ItemRoot.transform.childCount > 0)
        {
            List<Transform> tmpList = new List<Transform>();
            for (int i = 0; i < ItemRoot.transform.childCount; ++i)
            {
                tmpList.Add(ItemRoot.transform.GetChild(i));
            }
            for (int i = 0; i < tmpList.Count; ++i)
            {
                GameObject.DestroyImmediate(tmpList[i].gameObject);
            }
            tmpList.Clear();
            tmpList = null;
        }
    }

    void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
        // A value of -1 means no countdown; the first Update clamps it to 0, which with teamPoint
        // 0 lets Next unlock.
        CountDown = -1;
        UIManager.AddEvent(UIManager.UIEvent.InstanceReward_UpdateTeamReward, UpdateTeamReward);
    }

    void Start()
    {

    }

    void Update()
    {
        // With 0.01 s left and a 0.016 s frame, CountDown drops to -0.006 and is clamped to 0. The
        // else-if then skips the unlock, so Next is enabled on the following frame if teamPoint is
        // 0. Update only runs while the panel is active, so the countdown pauses while it is
        // hidden.
        if (CountDown > 0)
        {
            CountDown -= Time.deltaTime;
        }
        if (CountDown < 0)
        {
            CountDown = 0;
        }
        else if (CountDown == 0 && NetData.player.teamPoint == 0 && !NextBut.isEnabled)
        {
            NextBut.isEnabled = true;
        }
        if (CountDownText.gameObject.activeSelf)
        {
            // The cast truncates, so 4.7 seconds shows as 4.
            CountDownText.text = LBTool.GetLanguage(-50094) + ((int)CountDown);
        }
    }

    void LateUpdate() 
    {
        
    }

    public void Reset()
    {
        Clear();
        // Solo players (teamID below 1) can always continue or exit and see no countdown. Team
        // players start with Next locked unless teamPoint is already 0 and the countdown has run
        // out.
        if (NetData.player.teamID < 1)
        {
            NextBut.isEnabled = true;
            ExitBut.isEnabled = true;
            CountDownText.gameObject.SetActive(false);
        }
        else
        {
            NextBut.isEnabled = false;
            ExitBut.isEnabled = true;
            if (NetData.player.teamPoint == 0 && CountDown <= 0)
            {
                NextBut.isEnabled = true;
            }
        }
        PlayerName.text = NetData.player.name;
        LBTool.SetIcon(Ava, XmlData.roleTemplate[NetData.player.oc].icon);
        if (RewardData.ContainsKey(NetData.player.roleID))
        {
            s_Reward tmpData = RewardData[NetData.player.roleID];
            // Always builds eight item slots. With three rewards, slots 0 to 2 show items and
            // slots 3 to 7 are named Empty and reset with id -1, which InstanceReward_ItemCell
            // shows as a disabled empty slot.
            for (int i = 0; i < 8; ++i)
            {
                GameObject cloneObj = GameObject.Instantiate(ItemCell) as GameObject;
                if (cloneObj != null)
                {
                    InstanceReward_ItemCell tmpCell = cloneObj.GetComponent<InstanceReward_ItemCell>();
                    if (tmpCell != null)
                    {
                        if (i < tmpData.ItemId.Count)
                        {
                            // InstanceReward_ItemCell.Reset replaces this index name with the item
                            // id when the item template exists.
                            cloneObj.name = "" + i;
                            tmpCell.Reset(tmpData.ItemId[i], tmpData.ItemNum[i]);
                        }
                        else
                        {
                            cloneObj.name = "Empty";
                            tmpCell.Reset(-1, 0);
                        }
                        cloneObj.transform.parent = ItemRoot.transform;
                        cloneObj.transform.localPosition = new Vector3(0, 0, 0);
                        cloneObj.transform.localScale = Vector3.one;
                    }
                    else
                    {
                        GameObject.DestroyImmediate(cloneObj);
                    }
                }
            }
            ItemRoot.repositionNow = true;
        }

        // Cards sit two per row from (0, -268): index % 2 picks x 0 or 420, and index / 2 gives
        // the row, stepping y down by 225. Index 3 lands at (420, -493).
        int ox = 0, oy = -268;
        if (NetData.player.teamID > 0)
        {
            List<int> tmpData = NetData.TD[NetData.player.teamID];
            int f = 0;
            int index = 0;
            // Walks five team slots. The player's own role id is skipped without taking a
            // position, so a five-member list that includes the player yields a two by two grid.
            // Slots past the list's end become empty cards.
            for (; f < 5; ++f)
            {
                if (f < tmpData.Count)
                {
                    if (tmpData[f] == NetData.player.roleID)
                    {
                        continue;
                    }
                    GameObject cloneObj = GameObject.Instantiate(PlayerCell) as GameObject;
                    if (cloneObj!= null)
                    {
                        InstanceReward_PlayerCell cell = cloneObj.GetComponent<InstanceReward_PlayerCell>();
                        if (cell != null)
                        {
                            cell.Reset(tmpData[f]);
                            // The name is the teammate's role id, which UpdateTeamReward matches
                            // against msg.arg1.
                            cell.name = "" + tmpData[f];
                            cell.transform.parent = PlayerRoot.transform;
                            cell.transform.localScale = Vector3.one;
                            int x = ox + (index % 2)* 420;
                            int y = oy - ((index - (index % 2)) / 2) * 225;
                            cell.transform.localPosition = new Vector3(x, y, 0);
                        }
                        else
                        {
                            GameObject.DestroyImmediate(cloneObj);
                        }
                    }
                    ++index;
                }
                else
                {
                    GameObject cloneObj = GameObject.Instantiate(PlayerCell) as GameObject;
                    if (cloneObj!= null)
                    {
                        InstanceReward_PlayerCell cell = cloneObj.GetComponent<InstanceReward_PlayerCell>();
                        if (cell != null)
                        {
                            cell.SetEmpty();  
                            cell.name = "Empty";                          
                            cell.transform.parent = PlayerRoot.transform;
                            cell.transform.localScale = Vector3.one;
                            int x = ox + (index % 2)* 420;
                            int y = oy - ((index - (index % 2)) / 2) * 225;
                            cell.transform.localPosition = new Vector3(x, y, 0);
                        }
                        else
                        {
                            GameObject.DestroyImmediate(cloneObj);
                        }
                    }
                    ++index;
                }
            }
        }
        else
        {
            // Without a team, four empty cards fill the same two by two layout.
            for (int i = 0; i < 4; ++i)
            {
                GameObject cloneObj = GameObject.Instantiate(PlayerCell) as GameObject;
                if (cloneObj!= null)
                {
                    InstanceReward_PlayerCell cell = cloneObj.GetComponent<InstanceReward_PlayerCell>();
                    if (cell != null)
                    {
                        cell.SetEmpty();
                        cell.name = "Empty";
                        cell.transform.parent = PlayerRoot.transform;
                        cell.transform.localScale = Vector3.one;
                        int x = ox + (i % 2)* 420;
                        int y = oy - ((i - (i % 2)) / 2) * 225;
                        cell.transform.localPosition = new Vector3(x, y, 0);
                    }
                    else
                    {
                        GameObject.DestroyImmediate(cloneObj);
                    }
                }
            }
        }
    }

    public void UpdateTeamReward(Message msg = null)
    {
        // msg is dereferenced, so this handler needs a non-null message despite the default. Every
        // child whose name equals the role id in msg.arg1 gets its reward refreshed.
        if (PlayerRoot.transform.childCount > 0)
        {
            for (int i = 0; i < PlayerRoot.transform.childCount; ++i)
            {
                GameObject tmpChild = PlayerRoot.transform.GetChild(i).gameObject;
                if (tmpChild.name.Equals(msg.arg1.ToString()))
                {
                    InstanceReward_PlayerCell tmpCell = tmpChild.GetComponent<InstanceReward_PlayerCell>();
                    if (tmpCell != null)
                    {
                        tmpCell.UpdateReward();
                    }
                }
            }
        }
    }
}
