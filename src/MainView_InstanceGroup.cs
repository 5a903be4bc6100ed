/*
 * Shows the current stage title and the remaining-count label for the instance HUD. Update finds
 * the honestRoadTemplate entry whose map is the current scene, caches its id in NowLv and sets the
 * title. RecordLevelRefresh, run on Start and on Instance_RecordLevel_Refresh, turns
 * InstancePanel.TreasureInfo for that stage into an "n/3" count. Hide slides OtherGroup off screen
 * and back.
 */
using UnityEngine;

public class MainView_InstanceGroup : MonoBehaviour
{
	static public MainView_InstanceGroup Instance;
	
	public UILabel Title;
	public UILabel Count;

	public GameObject OtherGroup;
	public UISprite HideBut;


	void Awake ()
	{
		Instance = this;
		UIManager.AddEvent( UIManager.UIEvent.Instance_RecordLevel_Refresh , RecordLevelRefresh );
	}

	void Start ()
	{
		RecordLevelRefresh();
	}

	/// <summary>
	/// -1 means no stage has been resolved yet; Update resets it when the scene no longer matches.
	/// </summary>
	public int NowLv = -1;
	void Update ()
	{
		if( !gameObject.activeSelf )
		{
			return;
		}

		// A stage id of 0 counts as unresolved, so the scan below would then run every frame.
		if( NowLv > 0 )
		{
			if( XmlData.honestRoadTemplate[ NowLv].mapId != NetData.player.sceneID )
			{
				NowLv = -1;
			}
		}
		else
		{
			// When several stages share the map, the last match in key order wins.
			foreach( int key in XmlData.honestRoadTemplate.Keys )
			{
				if( XmlData.honestRoadTemplate[ key ].mapId == NetData.player.sceneID )
				{
					NowLv = XmlData.honestRoadTemplate[ key ].id;
					Title.text = LBTool.GetLanguage( -50090 ) + NowLv + LBTool.GetLanguage( -50082 );
				}
			}
		}
	}

	void RecordLevelRefresh( Message msg = null )
	{
		if( !gameObject.activeSelf )
		{
			return;
		}

		// Value 1 gives "2/3", 5 is clamped to "0/3", and a missing key gives "3/3". At Start
		// NowLv is still -1, which the byte cast turns into key 255.
		if( InstancePanel.TreasureInfo.ContainsKey( (byte)NowLv ) )
		{
			int temp = 3 - InstancePanel.TreasureInfo[ (byte)NowLv ];
			if( temp < 0 )
			{
				temp = 0;
			}
			Count.text = temp + "/3";
		}
		else
		{
			Count.text = "3/3";
		}
	}

	public void Hide()
	{
		// An x above 100 means the group is off screen at 2000, so it moves back to 0 and the
		// button turns 180 degrees around Y; the else branch reverses both.
		if( OtherGroup.transform.localPosition.x > 100f )
		{
			OtherGroup.transform.localPosition = new Vector3( 0,0,0 );
			HideBut.transform.localRotation = Quaternion.Euler( 0 , 180 , 0 );
		}
		else
		{
			OtherGroup.transform.localPosition = new Vector3( 2000 , 0 , 0 );
			HideBut.transform.localRotation = Quaternion.Euler( 0 , 0 , 0 );
		}
	}
}
