/*
 * Holds the items picked for decomposition and sends them. Equip_Contents.OnChoose adds and
 * removes entries in list, GameUIDecompose.SetShow clears it, and ButtonDecomposeMake sends their
 * fids through NetWorkManager.
 */
using UnityEngine;
using System.Collections.Generic;
public class GameUIDecompose_Fun : MonoBehaviour  {
	private static GameUIDecompose_Fun mInstance = null;
    public static GameUIDecompose_Fun Instance
    {
        get { return mInstance; }
    }

    void Awake(){
		mInstance = this;
	}
	public List<StateData.pBag> list = new List<StateData.pBag>();
	
	// Use this for initialization
	void Start () {
	}
	
	public void SetShow(bool bValue)
	{
		if (bValue)
		{
		}
		gameObject.SetActive(bValue);
	}
	
	public bool GetShow()
	{
		return gameObject.activeSelf;
	}
	
    public void ButtonDecomposeMake()
    {
        // An empty selection only shows a localized notice and sends nothing.
        if (list.Count <= 0)
        {
            LBTool.ShowHeadInfo(LBTool.GetLanguage(-135050), false);
            return;
        }
        else
        {
            List<int> _fids = new List<int>();
            foreach (StateData.pBag _cell in list)
            {
                _fids.Add(_cell.fid);
            }
            NetWorkManager.Send_Equip_Decompose(_fids);
            // The list is emptied before ButtonChooseAll flips the row checks, so any
            // Choose(false) it triggers removes nothing.
            list.Clear();
            GameUIDecompose_Equip.Instance.ButtonChooseAll();
        }
    }
}
