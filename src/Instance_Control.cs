/*
 * Routes clicks on the level panel's buttons by Type: Exit closes InstancePanel, and Enter sends
 * Brave_Enter for InstancePanel.NowFocus.
 */
using UnityEngine;

public class Instance_Control : MonoBehaviour
{
    public enum eType
    {
        Exit = 0,
        Enter,
    }
    public eType Type;

    void OnClick()
    {
        switch (Type)
        {
            case eType.Exit:
                InstancePanel.Instance.Close();
                break;
            case eType.Enter:
                // A team member cannot enter while teamPoint is nonzero.
                if (NetData.player.teamID > 0 && NetData.player.teamPoint != 0)
                {
                    return;
                }
                NetWorkManager.Brave_Enter((byte)InstancePanel.Instance.NowFocus);
                break;
        }
    }
}
