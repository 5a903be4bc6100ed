/*
 * Handles the three buttons of the instance HUD group. Hide toggles MainView_InstanceGroup's
 * slide-out, Next asks the server to enter the following honestRoadTemplate stage on a Brave-type
 * map, and Leave requests leaving.
 */
using UnityEngine;

public class MainView_InstanceControl : MonoBehaviour
{
	public enum eType
	{
		Hide,
		Next,
		Leave,
	}
	public eType Type;

	void OnClick ()
	{
		switch( Type )
		{
		case eType.Hide:
			MainView_InstanceGroup.Instance.Hide();
			break;
		case eType.Next:
            // Next does anything only when the current scene's map type is Brave.
            if ( XmlData.mapTemplate[NetData.player.sceneID].type == StateData.MapType.Brave )
            {
                foreach ( int id in XmlData.honestRoadTemplate.Keys )
                {
                    // Needs the stage whose mapId is the current scene and a stage with id+1. On
                    // stage 4's map with stage 5 defined, it sends 5; on the last stage nothing is
                    // sent.
                    if ( XmlData.honestRoadTemplate[id].mapId == NetData.player.sceneID && XmlData.honestRoadTemplate.ContainsKey( id + 1 ) )
                    {
                        NetWorkManager.Brave_Enter( (byte)( id + 1 ) );
                        return;
                    }
                }
            }
			break;
		case eType.Leave:
			NetWorkManager.Brave_Leave();
			break;
		}
	}
}
