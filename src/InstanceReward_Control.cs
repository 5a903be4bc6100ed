/*
 * Handles a reward-panel button by the Type set on the component: Next enters the level after the
 * current one, Exit calls NetWorkManager.Brave_Leave, and Close hides InstanceRewardPanel.
 */
using UnityEngine;

public class InstanceReward_Control : MonoBehaviour
{
    public enum eType
    {
        Next = 0,
        Exit,
        Close,
    }
    public eType Type;

    void OnClick()
    {
        switch (Type)
        {
            case eType.Next:
                {
                    // Acts only on Brave maps. It finds the template entry whose mapId is the
                    // current scene and enters key + 1 if that key exists; for example, key 4
                    // enters level 5. On the last level nothing is sent.
                    if (XmlData.mapTemplate[NetData.player.sceneID].type == StateData.MapType.Brave)
                    {
                        foreach (int Key in XmlData.honestRoadTemplate.Keys)
                        {
                            if (XmlData.honestRoadTemplate[Key].mapId == NetData.player.sceneID
                                && XmlData.honestRoadTemplate.ContainsKey(Key + 1))
                            {
                                NetWorkManager.Brave_Enter((byte)(Key + 1));
                                return;
                            }
                        }
                    }
                }
                break;
            case eType.Exit:
                NetWorkManager.Brave_Leave();
                break;
            case eType.Close:
                InstanceRewardPanel.Instance.Close();
                break;
        }
    }
}
