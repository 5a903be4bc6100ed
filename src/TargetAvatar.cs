/*
 * Holds the target avatar widgets and a static instance. Start hides it, and SetShow refuses to
 * show it while MainViewPanel has components hidden, shown by a non-null ComponentActiveList.
 */
using UnityEngine;

public class TargetAvatar : MonoBehaviour
{
	public UILabel Name;
	public UILabel Lv;
    public UISprite Ava;
	public UISprite Hp;
	public UISprite Mp;
    public int LastFocusID = -2;
    public GameObject LvGroup;

	private int MaxHp;
	private int MaxMp;

	static public TargetAvatar Instance;

	void Start ()
	{
        LastFocusID = -2;
		SetShow( false );
	}
	
	void Awake ()
	{
		Instance = this;
	}

	public void SetShow( bool bValue )
	{
		// Only showing is blocked in that mode; hiding is always allowed.
		if( bValue && MainViewPanel.Instance.ComponentActiveList != null )
		{
			return;
		}
		gameObject.SetActive( bValue );
	}

    void Update()
    {
    }

    public void Close()
    {
        SetShow( false );
    }

    public void Refresh( Message msg = null ) 
    {
    }

    public bool Refresh2()
    {
        return false;
    }
}
