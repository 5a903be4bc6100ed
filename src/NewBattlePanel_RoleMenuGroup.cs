/*
 * Controls the player's battle command menu panel. SetShow(true) activates it and runs Init, which
 * calls Reset to load the player's avatar from the role template and then SetBeGuide. SetBeGuide
 * hides every command button except attack and skill while NewBattlePanel.Instance.bGuide is set.
 * Other scripts reach the panel through the static Instance set in Awake.
 */
using UnityEngine;
using Wnd_Interface;

public class NewBattlePanel_RoleMenuGroup : MonoBehaviour 
{
	public static NewBattlePanel_RoleMenuGroup Instance;
	public static BattleData  battleData;
	//主角头像
	public UISprite				Icon;
	
    public float CloseTime;
	public UIImageButton CatchBut;
	public UIImageButton AtkBut;
    public UIImageButton DefBut;
    public ImageButton SummonBut;
    public UIImageButton SkillBut;
    public UIImageButton ItemBut;
    public UIImageButton RunBut;
    public UIImageButton ChangePosBut;
    public UIImageButton AutoBut;
	#region 功能
	public void SetShow(bool  bValue)
	{
		// Acts only when visibility really changes, so Reset and SetBeGuide rerun once per
		// opening.
		if (bValue == true && this.GetShow() == false)
		{
			this.gameObject.SetActive(bValue);
			Init();
		}
		else if (bValue == false && this.GetShow() == true)
		{
			Clear();
			this.gameObject.SetActive(bValue);
		}
	}
	
	public bool GetShow()
	{
		return (this.gameObject.activeSelf);
	}
	
	public void Open(float OpenTime = 0.0f)
	{
		new WaitForSeconds (OpenTime);
		SetShow(true);
	}
	
	public float Close()
	{
		SetShow(false);
		return CloseTime;
	}
	
	public void Init()
	{
		Reset();
	}
	
	public void Clear()
	{
		
	}
	
	void Awake()
	{
		Instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void LateUpdate()
	{
	}
	#endregion

	public void Reset()
	{
		battleData = Battle.battleData;
        string icon = XmlData.roleTemplate[NetData.player.oc].icon;
        LBTool.SetIcon(Icon, icon);
        //图片归一化大小
        Icon.MakePixelPerfect();
        // After MakePixelPerfect, the scale is overwritten with 100 x 100 x 1.
        Icon.transform.localScale = new Vector3(100.0f, 100.0f, 1.0f);
        SetBeGuide();
	}

    public void SetBeGuide()
    {
        // Guide mode is read at every opening. AutoBut is hidden in guide mode, but the other
        // branch does not reactivate it, so it stays as it was.
        if (NewBattlePanel.Instance.bGuide)
        {
            DefBut.gameObject.SetActive(false);
            CatchBut.gameObject.SetActive(false);
            SummonBut.gameObject.SetActive(false);
            ItemBut.gameObject.SetActive(false);
            RunBut.gameObject.SetActive(false);
            ChangePosBut.gameObject.SetActive(false);
            AutoBut.gameObject.SetActive(false);
        }
        else
        {
            DefBut.gameObject.SetActive(true);
            CatchBut.gameObject.SetActive(true);
            SummonBut.gameObject.SetActive(true);
            ItemBut.gameObject.SetActive(true);
            RunBut.gameObject.SetActive(true);
            ChangePosBut.gameObject.SetActive(true);
        }
    }
}
