/*
 * Plays short effect prefabs for events such as a level-up. AddSuprise only queues the effect
 * downloads. DoSuprise later shows the panel and spawns the downloaded effect; after DestroyTime
 * seconds both the effect and the panel go away.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SurprisePanel : MonoBehaviour {
	
    public enum supriseType 
    { 
        LevelUp = 1,  
    };
    const string LevelUpUI = "efC1_024";
    const string LevelUp = "efC1_017";
	
	const float DestroyTime = 5;
	
	private static SurprisePanel mInstance  ;
	
	
	static Dictionary<string,int> jr;
	
    /// <summary>
    /// 基础UI的成员函数
    /// </summary>
    public static SurprisePanel Instance
    {
        get { return mInstance; }
    }
    public void SetShow(bool bValue)
    {  
        this.gameObject.SetActive(bValue);
    }
	public void Awake() 
	{
		mInstance = this;
        UIManager.AddEvent(UIManager.UIEvent.Suprise, new UIManager.eventHandler(AddSuprise)); 
        SetShow(false);
	}
	public bool GetShow()
	{
		return (this.gameObject.activeSelf);
	}
	
	public void DoSuprise(string name)
	{
        SetShow(true);
		Transform obj = DownloadManager.GetDownloaded( StateData.gameType.EFFECT, name );
        var go = (Instantiate(obj)) as Transform;
		LBTool.SetLayer(go , 11 );            
		// The UI effect is placed at this panel and the other at the player model; any other name
		// keeps the position it was instantiated at.
		switch( name )
		{
		case  LevelUpUI:
			go.position = this.transform.position;
			break;
		case LevelUp:
			go.position = NetData.player.mod.position;
			break;
		}             
		Destroy( go.gameObject , DestroyTime  );
		// The effect is destroyed and the panel hidden on the same 5-second delay.
		StartCoroutine(Destroy());
	}
    IEnumerator Destroy()
    {
        yield return new WaitForSeconds(DestroyTime);
        SetShow(false);
    }
	public void AddSuprise(Message m)
	{
		supriseType t = (supriseType)(m.obj);
		switch( t )
		{
			case supriseType.LevelUp:
			{
				 DownloadManager.AddDown( LevelUpUI , StateData.gameType.EFFECT , StateData.instanceState.GUI ) ; 
				 DownloadManager.AddDown(LevelUp, StateData.gameType.EFFECT, StateData.instanceState.GUI);
			}
			break;		
		}
	}
}
