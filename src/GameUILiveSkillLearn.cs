/*
 * Drives the life-skill learning panel, a singleton that hides itself on Start and rebuilds its
 * contents on every SetShow(true). Init fills three fixed grid cells: a static one, then the
 * player's production skill and collection skill, each showing either its learned template or a
 * learn prompt. The start buttons slide the root aside and open the production or collection info
 * pane, and checkbox handlers store the chosen subtype in pTarget or cTarget. ButtonLearn reads
 * the target for whichever pane is active. Forget buttons go through a yes/no box whose callback
 * sends the request, and Production events with arg1 2, 3 or 4 redraw the open panel.
 */
using UnityEngine;

public class GameUILiveSkillLearn : MonoBehaviour
{
	static GameUILiveSkillLearn mInstance;
	public static GameUILiveSkillLearn Instance{get{return mInstance;}}
	public GameObject root;
	public GameObject cInfoRoot;
	public GameObject pInfoRoot;
	public ImageButton buttonStartProduction;
	public ImageButton buttonStartCollection;
	void Awake()
	{
		mInstance=this;
		// Registered in Awake rather than Start, so the handler exists even while the panel starts
		// hidden.
		UIManager.AddEvent(UIManager.UIEvent.Production,ColectEvent);
	}
	void Start () 
	{
		SetShow(false);
	}
	
	public void SetShow(bool bValue)
	{
		// Init runs before activation, so the panel never shows a frame with stale skill data.
		if(bValue)
		{
			Init();
		}
		gameObject.SetActive(bValue);
	}
	public bool GetShow()
	{
		return gameObject.activeSelf;
	}
	public void Init()
	{
		// Init undoes the shift that the start buttons apply and closes both info panes, so every
		// reopen starts from the centred overview.
		root.transform.localPosition=Vector3.zero;
		cInfoRoot.SetActive(false);
		pInfoRoot.SetActive(false);
		
		buttonStartProduction.isEnabled=true;
		buttonStartCollection.isEnabled=true;
		
		Transform tc=root.transform;
		Transform grid=tc.FindChild("Grid");
		
		//产出为合成
		Transform cell=grid.FindChild("0");
		UILabel info=cell.FindChild("Info").GetComponent<UILabel>();
		info.text="用于合成各等级的宝石。";
		Transform title=cell.FindChild("Name");
		UISprite icon=title.FindChild("Icon").GetComponent<UISprite>();
		UILabel name=title.FindChild("Name").GetComponent<UILabel>();
		name.text="合成";
		icon.spriteName="ICON9211";
		cell=grid.FindChild("1");
		info=cell.FindChild("Info").GetComponent<UILabel>();
		title=cell.FindChild("Name");
		icon=title.FindChild("Icon").GetComponent<UISprite>();
		name=title.FindChild("Name").GetComponent<UILabel>();
		UILabel lv=title.FindChild("Lv").GetComponent<UILabel>();
		Transform ButtonForget=cell.FindChild("ButtonForget");
		Transform ButtonMake=cell.FindChild("ButtonMake");
		Transform ButtonStudy=cell.FindChild("ButtonStudy");
		StateData.pLiveSkill skill=NetData.player.produceSkill;
		// Level 0 means no production skill is learned. A learned skill's title comes from index
		// level-1, so level 1 reads title[0].
		if(skill.level!=0)
		{
			ButtonForget.gameObject.SetActive(true);
			ButtonMake.gameObject.SetActive(true);
			ButtonStudy.gameObject.SetActive(false);
			
			XmlData.s_liveSkillTemplate temple=XmlData.liveSkillTemplate[skill.type];
			info.text=LBTool.GetLanguage(temple.ps);
			name.text=LBTool.GetLanguage(temple.name);
			lv.text=LBTool.GetLanguage(temple.title[skill.level-1]);
			icon.spriteName=temple.icon;
		}
		else
		{
			ButtonForget.gameObject.SetActive(false);
			ButtonMake.gameObject.SetActive(false);
			ButtonStudy.gameObject.SetActive(true);
			
			info.text="可以学习制造技能。";
			icon.spriteName="ICON9213";
			name.text="生产系";
			lv.text=string.Empty;
		}

		
		
		
		cell=grid.FindChild("2");
		info=cell.FindChild("Info").GetComponent<UILabel>();
		title=cell.FindChild("Name");
		icon=title.FindChild("Icon").GetComponent<UISprite>();
		name=title.FindChild("Name").GetComponent<UILabel>();
		lv=title.FindChild("Lv").GetComponent<UILabel>();
		ButtonForget=cell.FindChild("ButtonForget");
		ButtonMake=cell.FindChild("ButtonMake");
		ButtonStudy=cell.FindChild("ButtonStudy");
		skill=NetData.player.collectSkill;
		// The same cell logic as cell 1, applied to the collection skill in cell 2.
		if(skill.level!=0)
		{
			ButtonForget.gameObject.SetActive(true);
			ButtonMake.gameObject.SetActive(true);
			ButtonStudy.gameObject.SetActive(false);
			
			XmlData.s_liveSkillTemplate temple=XmlData.liveSkillTemplate[skill.type];
			info.text=LBTool.GetLanguage(temple.ps);
			name.text=LBTool.GetLanguage(temple.name);
			lv.text=LBTool.GetLanguage(temple.title[skill.level-1]);
			icon.spriteName=temple.icon;
		}
		else
		{
			ButtonForget.gameObject.SetActive(false);
			ButtonMake.gameObject.SetActive(false);
			ButtonStudy.gameObject.SetActive(true);
			
			info.text="可以学习采集技能。";
			icon.spriteName="ICON9212";
			name.text="采集系";
			lv.text=string.Empty;
		}

		
	}
	public void ButtonMake()
	{
		SetShow(false);
		GameUIProduction.Instance.Open(1);
	}
	public void ButtonForgetProduction()
	{
		StateData.pLiveSkill skill=NetData.player.produceSkill;
		XmlData.s_liveSkillTemplate temple=XmlData.liveSkillTemplate[skill.type];
		// The confirmation text combines a language entry with the skill's name and current level
		// title; the title uses the same level-1 indexing as Init.
		string msg=LBTool.GetLanguage(-92024)+"[00FF00]<"+
			LBTool.GetLanguage(temple.name)+"> "+
				LBTool.GetLanguage(temple.title[skill.level-1]);
		// The box calls pForgetResult with the player's answer, and the forget request is sent
		// only on a yes.
		GameUIMessageBox.Instance.ShowYesNoBox(msg,pForgetResult);
	}
	void pForgetResult(GameUIYesNoBox box,bool bForget)
	{
		if(bForget)
		{
			StateData.pLiveSkill skill=NetData.player.produceSkill;
			// The skill is read again at answer time, so the request uses the current produce
			// skill type.
			NetWorkManager.Send_Player_ForgetLiveSkill((byte)skill.type,22);
		}
	}
	public void ButtonForgetCollection()
	{
		StateData.pLiveSkill skill=NetData.player.collectSkill;
		XmlData.s_liveSkillTemplate temple=XmlData.liveSkillTemplate[skill.type];
		string msg=LBTool.GetLanguage(-92024)+"[00FF00]<"+
			LBTool.GetLanguage(temple.name)+"> "+
				LBTool.GetLanguage(temple.title[skill.level-1]);
		GameUIMessageBox.Instance.ShowYesNoBox(msg,cForgetResult);
	}
	
	void cForgetResult(GameUIYesNoBox box,bool bForget)
	{
		if(bForget)
		{
			StateData.pLiveSkill skill=NetData.player.collectSkill;
			NetWorkManager.Send_Player_ForgetLiveSkill((byte)skill.type,22);
		}
	}
	
	public void ButtonStartProduction()
	{
		// The two start buttons are mutually exclusive: the pane being opened disables its own
		// button and re-enables the other.
		buttonStartProduction.isEnabled=false;
		buttonStartCollection.isEnabled=true;
		
		// Shifts the list left by 218 so the info pane has room beside it; Init moves it back to
		// zero.
		root.transform.localPosition=new Vector3(-218,0,0);
		pInfoRoot.SetActive(true);
		cInfoRoot.SetActive(false);
		UICheckbox choose=pInfoRoot.transform.FindChild("Choose").FindChild("Grid").FindChild("0").GetComponent<UICheckbox>();
		// Checks the first option and calls Production0 directly, so pTarget and the detail text
		// are set even if the checkbox is already checked.
		choose.isChecked=true;
		Production0(true);
	}
	
	public void ButtonStartCollection()
	{
		buttonStartProduction.isEnabled=true;
		buttonStartCollection.isEnabled=false;
		
		root.transform.localPosition=new Vector3(-218,0,0);
		cInfoRoot.SetActive(true);
		pInfoRoot.SetActive(false);
		UICheckbox choose=cInfoRoot.transform.FindChild("Choose").FindChild("Grid").FindChild("0").GetComponent<UICheckbox>();
		choose.isChecked=true;
		Collect0(true);
	}
	/// <summary>
	/// These hold the last subtype chosen in each pane; ButtonLearn sends one of them.
	/// </summary>
	StateData.liveSKillSubType pTarget;
	StateData.liveSKillSubType cTarget;
	public void ButtonLearn()
	{
		// The active pane decides which target is learned. The request is sent only when
		// limitLevel[0] is at or below the player level; otherwise a head message is shown.
		if(pInfoRoot.activeSelf)
		{
			if(XmlData.liveSkillTemplate[pTarget].limitLevel[0]<=NetData.player.level)
			{
				NetWorkManager.Send_Player_LearnLiveSkill((byte)pTarget,22);
			}
			else
			{
				LBTool.ShowHeadInfo(LBTool.GetLanguage(-92062),false);
			}
		}
		else
		{
			if(XmlData.liveSkillTemplate[cTarget].limitLevel[0]<=NetData.player.level)
			{
				NetWorkManager.Send_Player_LearnLiveSkill((byte)cTarget,22);
			}
			else
			{
				LBTool.ShowHeadInfo(LBTool.GetLanguage(-92062),false);
			}
		}
	}
	/// <summary>
	/// Shows pTarget's description, its level requirement (green when met, red otherwise) and
	/// current gold against cost, then highlights cell index among the five production options.
	/// </summary>
	void pChoose(int index)
	{
		Transform tc=pInfoRoot.transform;
		Transform grid=tc.FindChild("Info");
		UILabel info=grid.FindChild("Info").GetComponent<UILabel>();
		UILabel lv=grid.FindChild("Lv").FindChild("Label").GetComponent<UILabel>();
		UILabel cost=grid.FindChild("Money").FindChild("Num").GetComponent<UILabel>();
		XmlData.s_liveSkillTemplate temple=XmlData.liveSkillTemplate[pTarget];
		info.text=LBTool.GetLanguage(temple.ps);
		// The colour tag is chosen by the same level test that ButtonLearn uses, so a red
		// requirement means Learn will refuse.
		lv.text="等级需求:"+(temple.limitLevel[0]<=NetData.player.level?("[00FF00]"):("[FF0000]"))+"Lv."+temple.limitLevel[0];
		cost.text=((LBTool.IsGoldEnough(temple.cost)?("[00FF00]"):("[FF0000]"))+LBTool.GetAllGold()+"[-]/"+temple.cost);
		
		grid=tc.FindChild("Choose").FindChild("Grid");
		// Five cells match Production0 to Production4; cChoose loops over three for Collect0 to
		// Collect2.
		for(int i=0;i<5;++i)
		{
			Transform cell=grid.FindChild(i.ToString());
			UILabel name=cell.FindChild("Name").GetComponent<UILabel>();
			UISprite icon=cell.FindChild("Icon").GetComponent<UISprite>();
			if(index==i)
			{
				name.color=new Color32(255,210,8,255);
				icon.color=new Color32(255,0,255 ,255);
			}
			else
			{
				name.color=new Color32(0,255,0,255);
				icon.color=new Color32(255,255,255,255);
			}
		}
	}
	/// <summary>
	/// Each ProductionN and CollectN acts only when value is true, so a call with false leaves the
	/// stored target unchanged.
	/// </summary>
	void Production0(bool value)
	{
		if(value)
		{
			pTarget=StateData.liveSKillSubType.forge;
			pChoose(0);
		}
	}
	void Production1(bool value)
	{
		if(value)
		{
			pTarget=StateData.liveSKillSubType.alchemy;
			pChoose(1);
		}
	}
	void Production2(bool value)
	{
		if(value)
		{
			pTarget=StateData.liveSKillSubType.gem;
			pChoose(2);
		}
	}
	void Production3(bool value)
	{
		if(value)
		{
			pTarget=StateData.liveSKillSubType.clothes;
			pChoose(3);
		}
	}
	void Production4(bool value)
	{
		if(value)
		{
			pTarget=StateData.liveSKillSubType.shoe;
			pChoose(4);
		}
	}
	/// <summary>
	/// Same as pChoose, but for cTarget and the collection pane's three cells.
	/// </summary>
	void cChoose(int index)
	{
		Transform tc=cInfoRoot.transform;
		Transform grid=tc.FindChild("Info");
		UILabel info=grid.FindChild("Info").GetComponent<UILabel>();
		UILabel lv=grid.FindChild("Lv").FindChild("Label").GetComponent<UILabel>();
		UILabel cost=grid.FindChild("Money").FindChild("Num").GetComponent<UILabel>();
		XmlData.s_liveSkillTemplate temple=XmlData.liveSkillTemplate[cTarget];
		info.text=LBTool.GetLanguage(temple.ps);
		lv.text="等级需求:"+(temple.limitLevel[0]<=NetData.player.level?("[00FF00]"):("[FF0000]"))+"Lv."+temple.limitLevel[0];
		cost.text=((LBTool.IsGoldEnough(temple.cost)?("[00FF00]"):("[FF0000]"))+LBTool.GetAllGold()+"[-]/"+temple.cost);
		
		grid=tc.FindChild("Choose").FindChild("Grid");
		for(int i=0;i<3;++i)
		{
			Transform cell=grid.FindChild(i.ToString());
			UILabel name=cell.FindChild("Name").GetComponent<UILabel>();
			UISprite icon=cell.FindChild("Icon").GetComponent<UISprite>();
			if(index==i)
			{
				name.color=new Color32(255,210,8,255);
				icon.color=new Color32(255,0,255 ,255);
			}
			else
			{
				name.color=new Color32(0,255,0,255);
				icon.color=new Color32(255,255,255,255);
			}
		}
	}
	void Collect0(bool value)
	{
		if(value)
		{
			cTarget=StateData.liveSKillSubType.herb;
			cChoose(0);
		}
	}
	void Collect1(bool value)
	{
		if(value)
		{
			cTarget=StateData.liveSKillSubType.ore;
			cChoose(1);
		}
	}
	void Collect2(bool value)
	{
		if(value)
		{
			cTarget=StateData.liveSKillSubType.wood;
			cChoose(2);
		}
	}
	
	/// <summary>
	/// Redraws only while the panel is visible, and only for arg1 values 2, 3 or 4; other
	/// Production messages are ignored.
	/// </summary>
	void ColectEvent(Message msg)
	{
		if(Instance!=null && GetShow())
		{
			if(msg.arg1==2 || msg.arg1==3 || msg.arg1==4)
			{
				Init();
			}
		}
	}
}
