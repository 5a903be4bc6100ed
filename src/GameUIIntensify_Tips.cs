/*
 * Tooltip panel that fills itself with an item's details through LBTool.ShowInlineTips, either
 * from a bag entry or from an item id, and then makes itself visible.
 */
using UnityEngine;

public class GameUIIntensify_Tips : MonoBehaviour
{

    private static GameUIIntensify_Tips mInstance;
    public static GameUIIntensify_Tips Instance
    {
        get {return mInstance;}
    }
	
	void Awake () 
	{
		mInstance = this;
    }
	
	void Start () 
	{

    }
    public void SetShow(bool bValue)
    {
		if(bValue)
		{

		}
		gameObject.SetActive (bValue);
    }
	public bool GetShow()
	{
		return gameObject.activeSelf;
	}
    /// <summary>
    /// The details are filled in before the panel is activated, so it does not show with old
    /// contents.
    /// </summary>
    public void ShowTips(StateData.pBag item)
    {
        LBTool.ShowInlineTips(item,gameObject);
        SetShow(true);
    }
    public void ShowTips(int itemID)
    {
        LBTool.ShowInlineTips(itemID, gameObject);
        SetShow(true);
    }
}
