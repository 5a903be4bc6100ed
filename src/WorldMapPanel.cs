/*
 * Shows or hides the world map UI and switches between the world and area views. SetShow(true)
 * runs WorldMapBG.Init, switches to the world view, then opens the player's area map if it has a
 * node. Hiding the panel clears MiniMapControl. ChangeState moves, shows or hides the area UI,
 * exit button, shadow, drag target and tab checkboxes.
 */
using UnityEngine;

public class WorldMapPanel : MonoBehaviour 
{
	public enum eState
	{
		None = 0,
		WorldMap = 1,		//世界地图
		AreaMap = 2,		//区域地图
	}

	public static WorldMapPanel Instance = null;
	public eState State = eState.None;
	public eState BackupState = eState.None;

	//退出世界地图的按钮
	public GameObject WorldExitBut;
	//区域地图的UI
	public GameObject AreaUI;
	//世界地图的UI
	public GameObject WorldUI;
	//退出按钮的阴影
	public GameObject Shadow;
	//滞留面板
	public GameObject MapPanel;
	//拖动窗口
	public UIDragObject Drag;


	//世界地图 & 区域地图的切换选择框
	public UICheckbox Worldcb;
	public UICheckbox Areacb;
	// Use this for initialization
	void Start () 
	{
		Instance = this;

		SetShow(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void Awake()
	{
		Instance = this;
		Refresh();
	}

	public void SetShow( bool bValue )
	{
		this.gameObject.SetActive(bValue);
		if( bValue ) 
		{
			Refresh();
			WorldMapBG.Instance.Init();

			//进入后定位到世界地图阶段
			this.ChangeState( eState.WorldMap );

			WorldMapBG.Instance.GoToPlayerAreaMap();
		}
		else
		{
			MiniMapControl.Instance.Clear();
		}
	}


	public void Refresh()
	{
	}

	public void ChangeState(eState ste )
	{
		// The previous state is saved even when the early return below skips all UI changes.
		this.BackupState = this.State;
		this.State = ste;

		if( WorldUIControl.Instance == null ) return;

		if( ste == eState.WorldMap)
		{
			// The area UI is hidden by moving it far off screen instead of deactivating it.
			AreaUI.transform.localPosition = new Vector3( 5000, 5000, -200 );

			WorldExitBut.SetActive(true);

			AreaUIControl.Instance.FocusSceneID = -1;
			AreaUIControl.Instance.FocusID = -1;

			Shadow.transform.localScale = Vector3.zero;

			Drag.target = MapPanel.transform;

			this.Worldcb.isChecked = true;
		}
		
		if( ste == eState.AreaMap )
		{
			AreaUI.transform.localPosition = new Vector3(0, 0, -200 );
			
			WorldExitBut.SetActive(false);

			this.Shadow.transform.localScale = new Vector3( 2000, 1000 , 1);

			// Dragging the map is turned off while the area view is shown.
			Drag.target = null;

			this.Areacb.isChecked = true;
		}
	}
}
