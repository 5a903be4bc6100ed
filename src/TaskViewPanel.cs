/*
 * Drives the task window as a small state machine over eState. ChangeState records the previous
 * state, applies the new one and, for the transient states ListFadeIn, DetailFadeIn and
 * DetailFadeOut, chains straight into the matching steady state, which places ListPanel and
 * DetailPanel by position. Opening the list also opens TaskView_TaskList, which builds the rows,
 * and a network event registered in Awake refreshes several task panels at once. The coroutines
 * animate the panels and call ChangeState(NextState) when they finish, so NextState must be set
 * before one starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TaskViewPanel : MonoBehaviour
{
	public static TaskViewPanel Instance;
	private struct sTask
	{
		public int id;
		public bool bTrack;
		public StateData.questState State;
		public int Lv;
		public string Name;
        public bool CanGiveup;
        public StateData.questState Type;
    }
	
	public UILabel Title;
	public UILabel ToolBar1;
	public UILabel ToolBar2;
	
	public GameObject MainViewTraceGroup;
	public UIPanel ListPanel;
	public UIPanel DetailPanel;

	
	public enum eState
	{
		None,
		ListFadeIn,
		ListView,
		ListFadeOut,
		
		DetailFadeIn,
		DetailView,
		DetailFadeOut,
		
		Exit,
	};
	
    public GameObject buttonExit; 
    
	public eState State=eState.None;
	
	/// <summary>
	/// Holds the state before the last ChangeState; after a chained change it holds the transient
	/// state, for example ListFadeIn, and not the one before it.
	/// </summary>
	private eState BackupState=eState.None;
	private eState NextState=eState.None;


    void Start()
    {
		Instance=this;
		// Start keeps running after the object is deactivated, so the labels and the initial state
		// below are still set.
		SetShow(false);
		
		Title.text=LBTool.GetLanguage(-91017);
		ToolBar1.text=LBTool.GetLanguage(-91032);
		ToolBar2.text=LBTool.GetLanguage(-91033);
		
		// State is set directly, without ChangeState, so the list is not opened here; a later
		// ChangeState(ListFadeIn) does that.
		State=eState.ListFadeIn;
		BackupState=eState.None; 

        TaskView_TaskList.Instance.RefreshTaskList(1);
        gameObject.transform.localPosition = new Vector3(0, 0, gameObject.transform.localPosition.z);
    }
    void Awake()
    {
        Instance = this;
        // NetRefresh runs on each TaskView_RefreshList event and reloads the mercenary, wanted and
        // task lists.
        UIManager.AddEvent(UIManager.UIEvent.TaskView_RefreshList, NetRefresh);
    }
    
    public void NetRefresh(Message msg)
    {
        MercenaryQuestPanel.Instance.NetRefresh(null);
        WantedTaskPanel.Instance.Reset();
        TaskView_TaskList.Instance.RefreshTaskList(1);
        TaskView_TaskList.Instance.RefreshCapableList();
    }
    
    public void SetShow(bool bValue)
    {
        if(bValue)
        {
            TaskView_TaskList.Instance.RefreshCapableList();            
        }
        gameObject.SetActive(bValue); 
    }
    
    public bool GetShow()
    {
        return gameObject.activeSelf;
    }

    
   public void ChangeState(eState ste)
    {
		BackupState=State;
		State=ste;
		
		// Exit is tested before the if-else chain and only hides the panel.
		if(State==eState.Exit)
		{
			SetShow(false);
		}
		
		// The chained change to ListView lays out the panels before TaskView_TaskList.Open builds
		// the rows, so State ends as ListView.
		if(State==eState.ListFadeIn)
		{
            buttonExit.SetActive(true);
            SetShow(true);
			ChangeState(eState.ListView);
			TaskView_TaskList.Instance.Open();
		}
		else if(State==eState.ListView)
		{
			ListPanel.transform.localPosition=new Vector3(0,0,-10);
			// An x of 5000 moves the detail panel out of view without deactivating it.
			DetailPanel.transform.localPosition=new Vector3(5000,0,0);
		}
		else if(State==eState.ListFadeOut)
		{
			ChangeState(eState.Exit);
		}
		else if(State==eState.DetailFadeIn)
		{
            buttonExit.SetActive(false);
            DetailPanel.gameObject.SetActive(true);
			NextState=eState.DetailView;
			ChangeState(eState.DetailView);
		}
		else if(State==eState.DetailView)
		{
			// In the detail view the list is shifted 280 units left and the detail panel sits at
			// the origin with z -5, so both show side by side.
			ListPanel.transform.localPosition=new Vector3(-280,0,-10);
			DetailPanel.transform.localPosition=new Vector3(0,0,-5);
		}
		else if(State==eState.DetailFadeOut)
		{
            buttonExit.SetActive(true);
			NextState=eState.ListView;
			ChangeState(eState.ListView);
		}
    }
    
     public void SetTraceChecked(bool b)
    {
		TaskTracePanel.Instance.SetVisable(b);
	}
    public bool bShowTaskTrackWindow = false;
	
	IEnumerator GroupScaleIn(GameObject o,float time)
	{
		o.transform.localPosition=new Vector3(0,0,0);
		float t=0;
		// With rate = 1/time, t reaches 1 after about time seconds; for example time 0.25 gives
		// rate 4, so at 60 fps t grows by about 0.067 per frame and the loop lasts about 15
		// frames.
		float rate=1f/time;
		while(t<1)
		{
			t+=Time.deltaTime*rate;
			float f=Mathf.Lerp(0,1,t);
			o.transform.localScale=new Vector3(f,f,1);
            yield return null;
		}
		o.transform.localScale=Vector3.one;
		ChangeState(NextState);
	}
	
	IEnumerator GroupScaleOut(GameObject o,float time)
	{
		float t=0;
		float rate=1f/time;
		while(t<1)
		{
			t+=Time.deltaTime*rate;
			float f=Mathf.Lerp(1,0,t);
			o.transform.localScale=new Vector3(f,f,1);	
            yield return null;		
		}
		o.transform.localScale=Vector3.zero;
		ChangeState(NextState);
		o.transform.localPosition=new Vector3(0,0,0);
	}
	
	
	IEnumerator DetailGroupFadeIn(float time)
	{
		ListPanel.transform.localScale=Vector3.one;
		

		ListPanel.transform.localPosition=Vector3.zero;
		DetailPanel.transform.localPosition=Vector3.zero;
		DetailPanel.alpha=0;

		
		float t=0;
		float rate=1f/time;
		while(t<1)
		{
			t+=Time.deltaTime*rate;
            // The list slides left and the detail panel right by up to 291 units while the detail
            // fades in, so they end 582 units apart.
            float f = Mathf.Lerp(0, 291, t);
            float fa = Mathf.Lerp(0, 1, t);
            ListPanel.transform.localPosition = new Vector3(-f, 0, -1);
            DetailPanel.transform.localPosition = new Vector3(f, 0, 0);
            DetailPanel.alpha = fa;
            yield return null;
	
		}
	
		ListPanel.transform.localPosition=new Vector3(-291,0,-1);
		DetailPanel.transform.localPosition=new Vector3(291,0,0);
		DetailPanel.alpha=1;
		
		ChangeState(NextState);
	}
	
	
	
	IEnumerator DetailGroupFadeOut(float time)
	{
		DetailPanel.alpha=1;
		
		float t=0;
		float rate=1f/time;
		while(t<1)
		{
			t+=Time.deltaTime*rate;
            float f = Mathf.Lerp(291, 0, t);
            float fa = Mathf.Lerp(1, 0, t);
            ListPanel.transform.localPosition = new Vector3(-f, 0, -1);
            DetailPanel.transform.localPosition = new Vector3(f, 0, 0);
            DetailPanel.alpha = fa;
            yield return null;
		}
        // After sliding back, the detail panel is parked at x 5000 with alpha 0, matching the
        // ListView layout, and is left active.
        ListPanel.transform.localPosition = new Vector3(0, 0, 0);
        DetailPanel.transform.localPosition = new Vector3(5000, 0, 0);        
        DetailPanel.alpha = 0;
        DetailPanel.gameObject.SetActive(true);
        ChangeState(NextState);                
	}
}
