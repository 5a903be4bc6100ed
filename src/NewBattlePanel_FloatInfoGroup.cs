/*
 * Shows floating combat numbers or result sprites over fighters, and fading skill-name text. Each
 * one runs as a coroutine that creates its object under this transform, animates it and destroys
 * it. AddFloatNum and AddSkillName start the coroutines, and the objects are tracked in
 * FloatNumList and FloatSkillNameList so Close can destroy them. Awake calls Close, which also
 * creates both lists, so they exist before the first add.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NewBattlePanel_FloatInfoGroup : MonoBehaviour 
{
	public static NewBattlePanel_FloatInfoGroup Instance;
	public BattleData battleData;
	
	public List<GameObject> FloatNumList;
	
	public List<GameObject> FloatSkillNameList;
	
	public GameObject Prefab;
	
	public GameObject SkillName;
	
	void Start()
	{
		Instance = this;
	}
	
	void Awake()
	{
		Instance = this;
		Close();
		
		battleData = Battle.battleData;
	}
	
	/// <summary>
	/// Destroys the tracked objects, creates any missing list, then removes every remaining child
	/// of this transform immediately.
	/// </summary>
	public void Close()
	{
		StopCoroutine("ShowFloatNum");
		StopCoroutine("ShowSkillName");
		if(FloatNumList != null)
		{
			if(FloatNumList.Count > 0)
			{
				for(int i = 0; i < FloatNumList.Count; i ++)
				{
					Destroy(FloatNumList[i]);
				}
				FloatNumList.Clear();
			}
		}
		else
			FloatNumList = new List<GameObject>();
		
		
		if(FloatSkillNameList != null)
		{
			if(FloatSkillNameList.Count > 0)
			{
				for(int i = 0; i < FloatSkillNameList.Count; i ++)
				{
					Destroy(FloatSkillNameList[i]);
				}
				FloatSkillNameList.Clear();
			}
		}
		else
			FloatSkillNameList = new List<GameObject>();
		
		
		
		if(transform.childCount > 0)
		{
			List<GameObject> ToClear = new List<GameObject>();
			
			// Children are collected first because DestroyImmediate lowers childCount, and an
			// index loop would skip children.
			for(int i = 0; i < transform.childCount; i ++)
			{
				ToClear.Add(transform.GetChild(i).gameObject);
			}
			
			for(int i = 0; i < ToClear.Count; i ++)
			{
				DestroyImmediate(ToClear[i]);
			}
			
			ToClear.Clear();
			ToClear = null;
		}
	}
	void Update()
	{
		if(battleData == null)
			return;
	}

	void LateUpdate ()
	{
	}
	
	public void AddFloatNum(Battle.hurtType HurtType, int num , Battle.hurtResult type, Transform Trans)
	{
		// Every floating number lives 1.2 seconds.
		StartCoroutine(ShowFloatNum(1.2f, num,Trans,type,HurtType) );
	}
	
	/// <summary>
	/// time is the lifetime in seconds; t runs from 0 to 1 at a rate of 1/time per second.
	/// </summary>
	IEnumerator ShowFloatNum(float time, int nNum, Transform Trans, Battle.hurtResult type, Battle.hurtType HurtType )
	{
		float t = 0;
		float rate = 1f / time;
		float alpha = 0;
		
		Vector2 rc;
		rc = Camera.main.WorldToScreenPoint(Trans.position);
		// WorldToScreenPoint measures y from the bottom; this flips it to measure from the top.
		rc = new Vector2(rc.x, Screen.height - rc.y);
		// Converts to a 1280x720 reference space centred on the screen, raised 80 screen pixels
		// above the target. For example, on a 1920x1080 screen a target at the centre gives x 0
		// and y 80/1.5 = 53.3.
		rc = new Vector2((rc.x - Screen.width / 2) / (Screen.width / 1280f), (Screen.height / 2 - rc.y + 80) / (Screen.height / 720f));
		
		// The result type picks the sprite. For SUCCESS and CRIT, the sign of nNum and the hurt
		// type pick it, and a zero ends the coroutine with nothing shown. A negative value with a
		// hurt type other than HP or MP leaves the name empty.
		string SprName = string.Empty;
		if(type == Battle.hurtResult.AVOID)
		{
			SprName = "ShanBiZiTi";
		}
		else if(type == Battle.hurtResult.MISS)
		{
			SprName = "WeiMingZhongZiTi";
		}
		else if(type == Battle.hurtResult.IMMUNE)
		{
			SprName = "MianYiZiT";
		}
		else if(type == Battle.hurtResult.ABSORB)
		{
			SprName = "XiShouZiTi";
		}
		else if(type == Battle.hurtResult.REFLECT)
		{
			SprName = "FanJiZiTi";
		}
		else if(type == Battle.hurtResult.SUCCESS)
		{
			
			if(nNum < 0)
			{
				if(HurtType == Battle.hurtType.HP)
				{
					SprName = "ShangHaiZiTiHong";
				}
				else if(HurtType == Battle.hurtType.MP)
				{
					SprName = "HuiLanZiTi";
				}
			}
			else if(nNum > 0)
			{
				SprName = "ShangHaiZiTiLv";
			}
			else
				yield break;
		}
		else if(type == Battle.hurtResult.CRIT)
		{
			if(nNum < 0)
			{
				if(HurtType == Battle.hurtType.HP)
				{
					SprName = "ShangHaiZiTiHuang";
				}
				else if(HurtType == Battle.hurtType.MP)
				{
					SprName = "HuiLanZiTi";
				}
			}
			else if(nNum > 0)
			{
				SprName = "ShangHaiZiTiLv";
			}
			else
				yield break;
		}
		
		int BitCount = 0;
		List<int> BitArray = new List<int>();
		
		GameObject obj = null ;
		
		// Nonzero values for any result except IMMUNE, ABSORB, REFLECT and MISS are built as digit
		// sprites. The others show only the result sprite, shifted 100 units left inside an empty
		// parent.
		if((nNum != 0 && type != Battle.hurtResult.IMMUNE 
			&& type != Battle.hurtResult.ABSORB
			&& type != Battle.hurtResult.REFLECT
			&& type != Battle.hurtResult.MISS) )
		{
			obj = UIDataShare.CreatTexNum(nNum,Prefab,SprName,ref BitCount, ref BitArray);
		}
		else
		{
			obj = new GameObject();
			
			GameObject p = (GameObject)GameObject.Instantiate(Prefab);
			
			UISprite spr = p.GetComponentInChildren<UISprite>();
			spr.spriteName = SprName;
			spr.MakePixelPerfect();
			p.transform.parent = obj.transform;
			p.transform.localPosition = new Vector3(- 100,0,0);
		}
		
		
		obj.transform.parent = transform;
		// Starts at zero scale so the first phase of the loop can grow it.
		obj.transform.localScale = new Vector3(0,0,1);
		obj.transform.localPosition = new Vector3(rc.x,rc.y,-100);
		
		FloatNumList.Add(obj);
		
		// With a time of 1.2 these are 0.084, 0.168 and 0.9 on the t scale. The scale grows from 0
		// to 1.85 until t1, eases back to 1 by t2, holds at 1 until t3, and shrinks after that.
		float t1 = time * 0.07f;
		float t2 = time * 0.14f;
		float t3 = time * 0.75f;
		while(t < 1)
		{
			
			// If the target transform is gone, the loop ends and the object is removed at once.
			if(Trans == null)
			{
				t = 2;
				break;
			}
			
			t += Time.deltaTime * rate;
			
			// The position is recomputed every frame so the number follows a moving target.
			rc = Camera.main.WorldToScreenPoint(Trans.position);
			rc = new Vector2(rc.x, Screen.height - rc.y);
			rc = new Vector2((rc.x - Screen.width / 2) / (Screen.width / 1280f), (Screen.height / 2 - rc.y + 80) / (Screen.height / 720f));
			
			
			obj.transform.localPosition = new Vector3(rc.x,rc.y,-100);
			
			if(t < t1)
			{
				float tmpScale = Mathf.Lerp(0,1.85f,t/t1);
				obj.transform.localScale = new Vector3(tmpScale,tmpScale,1);
			}
			else if(t < t2)
			{
				float tmpScale = Mathf.Lerp(1.85f,1,(t - t1)/(t2 - t1));
				obj.transform.localScale = new Vector3(tmpScale,tmpScale,1);
			}
			else if(t < t3)
			{
				obj.transform.localScale = new Vector3(1,1,1);
			}
			else
			{
				float tmpScale = Mathf.Lerp(1,0,(t - t3)/(time - t3));
				obj.transform.localScale = new Vector3(tmpScale,tmpScale,1);
			}
			
			yield return null;
		}
		
		FloatNumList.Remove(obj);
		
		Destroy(obj);
	}
	
	public void AddSkillName (int nTextID)
	{
		StartCoroutine(ShowSkillName (nTextID));
	}
	
	/// <summary>
	/// Lasts 0.8 seconds: the label fades from alpha 1 to 0 while it rises from 0 to 50
	/// reference-height units, which is 75 on a screen 1080 pixels high.
	/// </summary>
	IEnumerator ShowSkillName(int nTextID)
	{
		float time = 0.8f;
		float t = 0;
		float rate = 1f / time;
		float alpha = 0;
		float h = 10;
		
		GameObject obj = new GameObject();
		GameObject p = (GameObject)GameObject.Instantiate(SkillName);
		
		UILabel lb = p.GetComponentInChildren<UILabel>();
		lb.text = LBTool.GetLanguage(nTextID);
		
		p.transform.parent = obj.transform;
		p.transform.localScale = new Vector3(80,80,1);
		p.transform.localPosition = Vector3.zero;
		
		obj.transform.parent = transform;
		// The z of -500 is kept through the whole rise.
		obj.transform.localPosition = new Vector3(0,0,-500);
		obj.transform.localScale = new Vector3(1,1,1);
		
		
		
		float sy = 50 * (Screen.height / 720f);
		
		FloatSkillNameList.Add(obj);
		
		while(t < 1)
		{
			t += Time.deltaTime * rate;
			
			alpha = Mathf.Lerp(1,0,t);
			
			h = Mathf.Lerp(0,sy,t);
			
			lb.color = new Color(lb.color.r,lb.color.g, lb.color.b, alpha);
			obj.transform.localPosition = new Vector3(0,h,-500);
			yield return null;
		}
		
		Destroy(obj);
	}
	
}
