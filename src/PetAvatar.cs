/*
 * Displays the player's current pet: name, level, icon and HP, MP and experience bars, read from
 * NetData.MD by NetData.player.petID. Awake registers Refresh for Pet_State, and Start loads the
 * icon for the current pet and then calls Refresh. Refresh hides the avatar when petID is 0 or
 * less, fills the bars, and reloads the icon only when the id differs from NowPetID, which it then
 * stores.
 */
using UnityEngine;

public class PetAvatar : MonoBehaviour
{
	public UIPanel PetAvatarGroup;
	public UILabel PetrName;
	public UILabel PetLv;
    public UISprite Ava;
	public UISprite Hp;
	public UISprite Mp;
	public UISprite Exp;

	/// <summary>
	/// Id of the pet whose icon is loaded; Refresh compares against it to avoid reloading.
	/// </summary>
	private int NowPetID;

	static public PetAvatar Instance;

	void Start ()
	{
		PetrName.text = string.Empty;
		PetLv.text = string.Empty;
		if( NetData.player.petID > 0 )
		{
			foreach( int id in XmlData.monsterTemplate.Keys )
			{
				// Only the template whose key equals the pet's rid sets the icon; with no match
				// the icon is left unchanged.
				if( NetData.MD[ NetData.player.petID ].rid == id )
				{
					LBTool.SetIcon( Ava , XmlData.monsterTemplate[ id ].icon );
                    Ava.MakePixelPerfect();
                    // Fixes the icon at 65 by 65 after MakePixelPerfect, whatever the sprite's
                    // size.
                    Ava.transform.localScale = new Vector3( 65f, 65f, 1f );
				}
			}
			// Recorded here so the Refresh call below does not load the same icon again.
			NowPetID = NetData.player.petID;
		}

		Refresh();
	}

	public void SetShow( bool bValue )
	{
		gameObject.SetActive( bValue );
	}
	
	void Awake ()
	{
		Instance = this;
		UIManager.AddEvent( UIManager.UIEvent.Pet_State , Refresh );
	}

	public void Refresh( Message msg = null )
	{
		int petID = NetData.player.petID;

		if( petID <= 0 )
		{
			SetShow( false );
			return;
		}
		else
		{
			SetShow( true );
		}

		PetrName.text = LBTool.GetLanguage( XmlData.monsterTemplate[ NetData.MD[ petID ].rid ].name );
		PetLv.text = NetData.MD[ petID ].level + string.Empty;

		// Example: hp 300 with a base HP of 1200 gives a fill of 0.25.
		float per = (float)NetData.MD[ petID ].hp / NetData.MD[ petID ].basicAttribute[  StateData.pAttribute.HP ];
		Hp.fillAmount = per;
		
		per = (float)NetData.MD[ petID ].mp / NetData.MD[ petID ].basicAttribute[ StateData.pAttribute.MP ];
		Mp.fillAmount = per;

		// The table is indexed by level minus 1, so a level 1 pet uses entry 0; exp 50 against 200
		// fills 0.25.
		per = NetData.MD[ petID ].exp / (float)XmlData.petExp[ NetData.MD[ petID ].level - 1 ];
		Exp.fillAmount = per;
		
		if( NowPetID != petID )
		{
			foreach( int id in XmlData.monsterTemplate.Keys )
			{
				if( NetData.MD[ petID ].rid == id )
				{
                    LBTool.SetIcon( Ava, XmlData.monsterTemplate[ id ].icon );
                    Ava.MakePixelPerfect();
                    Ava.transform.localScale = new Vector3( 65f, 65f, 1f );
                }
			}
		}
		NowPetID = petID;
	}
}
