using UnityEngine;

/// <summary>
/// A pet's head: the icon of its kind in the frame of its quality. It shows a pet (data) or a kind
/// by its monster template id (itemID, in the white frame; 0 leaves the head empty). isParts marks a
/// head that stands for fragments of that kind rather than for a pet.
/// </summary>
public class MyPetHead : MonoBehaviour
{
	public UISprite icon;
	public UISprite quality;
	public bool isParts;
	private MonsterData mData;

	public MonsterData data
	{
		get { return mData; }
		set
		{
			mData = value;
			Show(value.rid, XmlData.petQuaTemplate[value.qualityID].quality);
		}
	}

	public int itemID
	{
		set
		{
			mData = null;
			Show(value, StateData.Quality.WHITE);
		}
	}

	void Show(int rid, StateData.Quality q)
	{
		icon.gameObject.SetActive(rid != 0);
		quality.gameObject.SetActive(rid != 0);
		if (rid != 0)
		{
			icon.spriteName = XmlData.monsterTemplate[rid].icon;
			LBTool.SetQuality(quality, q);
		}
	}
}
