/*
 * Animates one lottery card and handles picking it. Reset loads the card's item from this player's
 * reward data and starts a chain of coroutines: after a delay the card plays its close animation,
 * swings on a half circle to a shared gathering point, then slides back to its start and becomes
 * clickable. A click asks the server for an award, and Open later records the item and plays the
 * open animation. LotteryPanel's OpenCount, shared by all cards, limits asking to one card.
 */
using UnityEngine;
using System.Collections;

public class Lottery_Cell : MonoBehaviour
{
	
	public int id;
	public int tempid;
	public GameObject ItemGroup;
	public UISprite Icon;
	public UISprite TreasureIcon;
	public UISprite Quality;
	public UILabel Count;
	public UILabel Name;
	public UISprite BG;
	public UISprite BGIcon;
	public LotteryPanel Root;
	public Animation Ani;
	public BoxCollider collider;
	
	public enum eState
	{
		Prepare ,
		Closing ,
		MovingIn ,
		MovingOut ,
		Prepared , 
		Opening ,
		Opened ,
	}
	
	int ItemId;
	int ItemCount;
	Vector3 OriPos;
	Vector2 ori;
	InstanceRewardPanel.s_Reward Data;
	public eState State;
	
	
	public void Reset(int tid, int realid)
	{
		BGIcon.gameObject.SetActive(false);
		collider.enabled = false;
		
		// The object name starts as tid and is changed to realid in MovingOut; OnClick parses it
		// and sends it plus one.
		name = "" + tid;
		id = realid;
		tempid = tid;
		
		State = eState.Prepare;
		// Without reward data for this role, ItemId stays at its previous value, and the template
		// lookup decides whether anything is drawn.
		if(InstanceRewardPanel.RewardData.ContainsKey(NetData.player.roleID))
		{
			Data = InstanceRewardPanel.RewardData[NetData.player.roleID];
			ItemId = Data.ItemId[realid];
			ItemCount = Data.ItemNum[realid];
			UIDataShare.SetQuality(Quality, Data.ItemQuality[realid]);
		}
		
		if(XmlData.itemTemplate.ContainsKey(ItemId))
		{
			XmlData.s_itemTemplate temple = XmlData.itemTemplate[ItemId];
			
			LBTool.SetIcon(Icon,temple.icon);
			Name.text = LBTool.GetLanguage(temple.name); 
			// A count of one or less hides the count label instead of showing x1.
			if(ItemCount>1)
				Count.text = "x"+ItemCount;
			else 
				Count.gameObject.SetActive(false);
		}
		StartCoroutine(CardClose(1));
		
		
		// The gathering point is the negated parent position in this card's local space.
		ori = new Vector2(-transform.parent.transform.localPosition.x, -transform.parent.transform.localPosition.y);
	}
	
	void Update()
	{
	}
	
	
	IEnumerator CardClose(float waittime)
	{
		yield return new WaitForSeconds(waittime);
		Ani.enabled = true;
		Ani.Play("close");
		State = eState.Closing;
		yield return new WaitForSeconds(1);
		yield return StartCoroutine(MovingIn(0.6f));
	}
	
	IEnumerator MovingIn(float time)
	{
		State = eState.MovingIn;
		float t = 0;
		float rate = 1f/time;
		
		Vector2 pos = new Vector2(transform.localPosition.x,transform.localPosition.y);
		// The arc's centre is ori+o, the midpoint between ori and the start, with radius half
		// their distance. For example, with ori (0,0) and start (100,0), o is (50,0), r is 50 and
		// ang is 0; sweeping the angle from 0 to 180 moves the card from (100,0) to (0,0).
		Vector2 o = new Vector2( ( pos.x - ori.x )/2,( pos.y - ori.y )/2 );
		float r = UIDataShare.V2Distance(ori,pos)/2;
		float ang = Mathf.Atan2(pos.y - ori.y,pos.x - ori.x)*180/Mathf.PI;
		
		OriPos = new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z);
		
		while(t<1f)
		{
			t += Time.deltaTime*rate;
			float nowang = Mathf.Lerp(ang,ang+180,t);
			transform.localPosition = new Vector3(ori.x + o.x + r*Mathf.Cos(nowang*Mathf.PI/180),ori.y + o.y + r*Mathf.Sin(nowang*Mathf.PI/180),transform.localPosition.z);
			yield return null;
		}
		
		// t can pass 1 on the last frame, so the card is snapped exactly to ori.
		transform.localPosition = new Vector3(ori.x,ori.y,transform.localPosition.z);
		
		yield return new WaitForSeconds(0.3f);
		yield return StartCoroutine(MovingOut( 0.3f)); 
		
	}
	
	IEnumerator MovingOut(float time)
	{
		State = eState.MovingOut;
		
		name = "" + id;

		float t = 0;
		float rate = 1f/time;
		
		
		while(t<1f)
		{
			t+=Time.deltaTime*rate; 
			// Starts from ori with z 0, not the card's current z, and ends at the position saved
			// in MovingIn.
			transform.localPosition = Vector3.Lerp(new Vector3(ori.x,ori.y,0),OriPos,t);
			yield return null;
		} 
		
		// Only the card whose id is CardCount-1 asks the grid to reposition, once its slide has
		// finished.
		if(id == LotteryPanel.Instance.CardCount - 1)
		{
			LotteryPanel.Instance.CellRoot.repositionNow = true;
		}

		// The collider stays off from Reset until here, so a card can't be clicked mid-animation.
		collider.enabled = true;
	}
	
	void OnClick()
	{
		Root.FocusCell = this;
		// 确保一次就一个人扭
		if(Root.OpenCount<1)
			NetWorkManager.Brave_Ask_Award((byte)(int.Parse(name)+1));
	}
	
	public void Open(int iid ,int num)
	{
		ItemId = iid;
		ItemCount = num ;
		// Raising OpenCount here blocks award requests from every card that shares this Root.
		Root.OpenCount++;
		
		//设置奖品 ， 播动画
		ShowResult();
	}
	void ShowResult()
	{
		Ani.enabled = true;
		Ani.Play("open");
		collider.enabled = false;
	}
}
