/*
 * Places one level node on a zigzag path, links it to its neighbours, and keeps its lock, treasure
 * and line sprites in step with the player's progress. InstancePanel.Reset calls Init with the
 * previously added node as parent, and each node's state and position derive from that parent.
 * Record_Refresh runs at the end of Init and again on the panel's refresh event. OnClick pushes
 * the level's details into the owning InstancePanel.
 */
using UnityEngine;

public class Instance_NodeCell : MonoBehaviour
{
    /// <summary>
    /// The states cycle MidRight, Right, MidLeft, Left and back to MidRight, deciding which side
    /// the next node steps to.
    /// </summary>
    public enum eState
    {
        Right = 0,
        MidRight,
        MidLeft,
        Left,
    }
    public InstancePanel Root;
    public UIPanel NodeRoot;

    Instance_NodeCell Parent;
    Instance_NodeCell Child;

    XmlData.s_honestRoadTemplate Data;
    public UICheckbox CB;
    public UISprite Lock;
    public UISprite Treasure;
    public UISprite BG;
    public UISprite Focus;
    public UILabel Title;
    public UISprite Line;
    public GameObject Grid;
    public ImageButton EnterBut;
    public eState State;
    public void Init(XmlData.s_honestRoadTemplate data, Instance_NodeCell p)
    {
        if (p != null)
        {
            p.Child = this;
        }
        Data = data;
        gameObject.name = "" + data.id;
        Parent = p;
        Lock.gameObject.SetActive(false);
        Treasure.gameObject.SetActive(false);
        Title.text = LBTool.GetLanguage(-50081) + data.id + LBTool.GetLanguage(-50082);
        CB.isChecked = false;
        // Every tenth level uses alternate background and focus sprites, resized to their native
        // size.
        if (Data.id % 10 == 0)
        {
            BG.spriteName = "HuoDongPaoTaDingCeng";
            BG.MakePixelPerfect();
            Focus.spriteName = "HuoDongPaoTaDingCeng2";
            Focus.MakePixelPerfect();
        }
        transform.parent = Grid.transform;
        transform.localScale = Vector3.one;
        // Level 1 sits at a fixed spot with its line hidden. Every other id needs a non-null
        // parent, because Parent.State is read.
        if (Data.id == 1)
        {
            State = eState.MidRight;
            transform.localPosition = new Vector3(-372, -208, 0);
            Line.gameObject.SetActive(false);
        }
        else
        {
            if (Parent.State == eState.Left)
            {
                State = eState.MidRight;
            }
            else if (Parent.State == eState.Right)
            {
                State = eState.MidLeft;
            }
            else if (Parent.State == eState.MidRight)
            {
                State = eState.Right;
            }
            else if(Parent.State == eState.MidLeft)
            {
                State = eState.Left;
            }

            // Each step moves 146 left or right and 48 up. Level 1 is at (-372, -208), level 2
            // (Right) at (-226, -160), level 3 (MidLeft) at (-372, -112), level 4 (Left) at (-518,
            // -64), and level 5 (MidRight) back at (-372, -16).
            Vector3 tmpVec3 = Parent.transform.localPosition;
            int x = 0;
            if (State == eState.Left || State == eState.MidLeft)
            {
                x = (int)tmpVec3.x - 146;
            }
            else if (State == eState.Right || State == eState.MidRight)
            {
                x = (int)tmpVec3.x + 146;
            }
            // The line's angle follows that step's slope, about 18.2 degrees, mirrored to about
            // 161.8 degrees for leftward steps.
            float radian = Mathf.Atan2(48, 146);
            float angle = radian * 180 / Mathf.PI;
            if (State == eState.Left || State == eState.MidLeft)
            {
                angle = 180 - angle;
            }
            Line.transform.localRotation = Quaternion.Euler(0, 0, angle);
            transform.localPosition = new Vector3(x, tmpVec3.y + 48, 0);
        }
        Record_Refresh();
    }

    public void Record_Refresh()
    {
        // A level is locked when its id is above braveMAX + 1; with braveMAX 4, levels 1 to 5 are
        // open and 6 onward are locked. This only turns the lock on.
        if (Data.id > (NetData.player.braveMAX + 1) && Data.id != 1)
        {
            Lock.gameObject.SetActive(true);
        }
        // The treasure marker shows when the level has no entry or a stored value below 3.
        if (InstancePanel.TreasureInfo.ContainsKey((byte)Data.id))
        {
            if (InstancePanel.TreasureInfo[(byte)Data.id] < 3)
            {
                Treasure.gameObject.SetActive(true);
            }
            else
            {
                Treasure.gameObject.SetActive(false);
            }
        }
        else
        {
            Treasure.gameObject.SetActive(true);
        }
        if (Data.id != 1 && Data.id > (NetData.player.braveMAX + 1))
        {
            Line.spriteName = "HuoDongPaoTaLianJieXian2";
        }
    }

    void OnClick()
    {
        if (Data.id > (NetData.player.braveMAX + 1) && Data.id != 1)
        {
            EnterBut.isEnabled = false;
        }
        else
        {
            EnterBut.isEnabled = true;
        }
        Root.NowLevel.text = "" + Data.id;
        if (InstancePanel.TreasureInfo.ContainsKey((byte)Data.id))
        {
            // The remaining count is 3 minus the stored value, clamped at 0, so 1 shows 2/3 and 5
            // shows 0/3; a level with no entry shows 3/3.
            int tmpCount = 3 - InstancePanel.TreasureInfo[(byte)Data.id];
            if (tmpCount < 0)
            {
                tmpCount = 0;
            }
            Root.TreasureCount.text = tmpCount + "/3";
        }
        else
        {
            Root.TreasureCount.text = "3/3";
        }
        // ResetItemGroup also sets NowFocus, which the Enter button in Instance_Control sends.
        Root.ResetItemGroup(Data.id);
        NetWorkManager.Brave_Request_Rank((byte)Data.id);
    }
}
