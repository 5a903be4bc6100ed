/*
 * Runs the server-selection screen. A server-list message is grouped by area into ServerList, and
 * that drives paged area buttons (four per page) and server buttons (six per page, two columns).
 * The chosen server is held in nowLogin and the remembered one in lastLogin, which is kept in
 * PlayerPrefs with the username. Connecting goes through NetWorkManager. The role-list reply then
 * opens character creation or starts play. LateUpdate shows or hides the page arrows from the clip
 * offsets, and PanelMove animates paging while the arrows are locked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ServerPanel : MonoBehaviour
{
	#region CONST
	//游戏服务器端口
	public const int port = 7777;

	/// <summary>
	/// Parsed by casting the numeric "sstate" field, so the order fixes the values: Maintain=0,
	/// New=1, Hot=2, Smooth=3.
	/// </summary>
	public enum ServerState:byte
	{
		Maintain,
		New,
		Hot,
		Smooth,
	}
	#endregion

	public static ServerPanel Instance;
	public Transform AreaPrefab;
	/// <summary>
	/// Number of area pages last built; LateUpdate uses it to hide the right arrow on the last
	/// pages.
	/// </summary>
	int AreaPrefab_Count;
	public Transform AreaButton;
	public Transform ServerPrefab;
	/// <summary>
	/// Number of server pages last built; LateUpdate uses it the same way for the down arrow.
	/// </summary>
	int ServerPrefab_Count;
	public Transform ServerButton;
	public UIPanel AreaListPanel;
	public UIPanel ServerListPanel;
	/// <summary>
	/// AL/AR page the area list left and right and SU/SD flag the server list up and down;
	/// LateUpdate toggles them and PanelMove disables their colliders.
	/// </summary>
	public GameObject AL;
	public GameObject AR;
	public GameObject SU;
	public GameObject SD;
	public Transform QuickArea;
	public Transform EnterButton;
	public GameUIWaitBox gb;
	/// <summary>
	/// Decides in SetShow whether the Normal or the Active (activation code) object is shown; false
	/// shows Active.
	/// </summary>
	public bool isActive;
	public GameObject Active;
	public GameObject Normal;
	public UILabel ActiveNum;
	
	#region Data
	/// <summary>
	/// One entry per server row; oc and level keep their defaults unless the row carries "plevel",
	/// and an oc of 0 means the server shows as Empty.
	/// </summary>
	public class ServerBasic
	{
		public byte areaID;
		public string name;
		public string host;
		public int port;
		public ServerState state;
		public StateData.ocType oc;
		public int level;
		public Transform button;
	}

	//区，服商列表
	public Dictionary<byte, List<ServerBasic>> ServerList;

	//上次登陆的服务器
	public ServerBasic lastLogin;
	//当前服务器
	public ServerBasic nowLogin;
	#endregion

	/// <summary>
	/// The templates are deactivated here because BuildServerButtom and Back destroy only active
	/// children of their parents, so inactive templates survive and can be cloned again.
	/// </summary>
	void Awake()
	{
		Instance = this;
		UIManager.AddEvent(UIManager.UIEvent.ServerList, RefreshServerList);
		UIManager.AddEvent(UIManager.UIEvent.Create_RoleList,EnterGame);

		ServerPrefab.gameObject.SetActive(false);
		ServerButton.gameObject.SetActive(false);
		AreaButton.gameObject.SetActive(false);
		AreaPrefab.gameObject.SetActive(false);
		SetShow(false);
	}

	/// <summary>
	/// Sends the activation code with cmd 9 and the account id only when the label has text;
	/// otherwise it shows a head notice and sends nothing.
	/// </summary>
	void ActiveID()
	{
		if (ActiveNum.text != string.Empty)
		{
			Dictionary<string, string> par = new Dictionary<string, string>();
			par.Add("cmd", "9");
			par.Add("accountId", SendPackaging.AccountID.ToString());
			par.Add("activation", ActiveNum.text);
			NetWorkManager.Instance.Active(par);
		}
		else
		{
			LBTool.ShowHeadInfo("不能为空", false);
		}
	}

	
	/// <summary>
	/// Ignored while the panel is hidden. m.obj must be a Dictionary&lt;int,PlayerSData&gt;: if
	/// empty, the creation screen opens, with a wait box only if it is not loaded yet; otherwise
	/// the server is saved and play starts.
	/// </summary>
	void EnterGame(Message m)
	{
		if(gameObject.activeSelf)
		{
			Dictionary<int,PlayerSData> sendData = (Dictionary<int,PlayerSData>)m.obj;
			if(sendData.Count == 0)
			{
				if(!CreatePanel.Instance.IsLoad)
				{
					gb = GameUIMessageBox.Instance.ShowWaitBox("加载创角界面...",3f);
				}
				CreatePanel.Instance.SetShow(true);
				SetShow(false);
			}
			else 
			{
				// The queue count comes from the clock, not the server: at 75 s, 75%60=15 and
				// 100-15=85, so the value always lies between 40 and 100.
				gb = GameUIMessageBox.Instance.ShowWaitBox("正在连接服务器...  \n前面还有"+(int)Math.Abs(100-Time.realtimeSinceStartup%60)+"个玩家",2f);
				SaveLast();
				
				NetWorkManager.Sever_Play(NetData.player.roleID);
			}
		}
	}
	/// <summary>
	/// clipRange x/z are the horizontal offset and width, y/w the vertical offset and height. With
	/// width 1100 and 3 area pages, AL hides below x=550 and AR hides above x=1100, which is on the
	/// last page at 2200.
	/// </summary>
	void LateUpdate()
	{
		if((int)AreaListPanel.clipRange.x < AreaListPanel.clipRange.z*0.5f)
		{
			AL.SetActive(false);
		}
		else
		{
			AL.SetActive(true);
		}

		if((int)AreaListPanel.clipRange.x > (AreaPrefab_Count-2)*AreaListPanel.clipRange.z)
		{
			AR.SetActive(false);
		}
		else
		{
			AR.SetActive(true);
		}

		if(-(int)ServerListPanel.clipRange.y < ServerListPanel.clipRange.w*0.5f)
		{
			SU.SetActive(false);
		}
		else
		{
			SU.SetActive(true);
		}
		
		if(-(int)ServerListPanel.clipRange.y > (ServerPrefab_Count-2)*ServerListPanel.clipRange.w)
		{
			SD.SetActive(false);
		}
		else
		{
			SD.SetActive(true);
		}
	}

	/// <summary>
	/// Reads "username|areaID|name" as written by SaveLast. It restores lastLogin only if the
	/// username matches and that server is still in the freshly built ServerList; otherwise
	/// QuickArea is hidden.
	/// </summary>
	void LoadLast()
	{
		string lastData = PlayerPrefs.GetString("Server");
		if(lastData != string.Empty)
		{
			string[] ss = lastData.Split('|');
			
			if(LoginPanel.username == ss[0])
			{
				byte areaID = byte.Parse(ss[1]);
				string sName = ss[2];
				if(ServerList.ContainsKey(areaID))
				{
					for(int i=0;i<ServerList[areaID].Count;i++)
					{
						if(ServerList[areaID][i].name == sName)
						{
							lastLogin = ServerList[areaID][i];
							QuickArea.gameObject.SetActive(true);
							QuickArea.Find("Server").GetComponent<UILabel>().text = "【"+areaID+"区】"+sName;
							return;
						}
					}
				}
			}
		}
		QuickArea.gameObject.SetActive(false);
	}
	/// <summary>
	/// Needs nowLogin set; the stored format must stay in step with the split in LoadLast.
	/// </summary>
	public void SaveLast()
	{
		
		string lastData = LoginPanel.username+"|"+nowLogin.areaID+"|"+nowLogin.name;
		PlayerPrefs.SetString("Server",lastData);
	}

	public void SetShow(bool bValue)
	{
		gameObject.SetActive(bValue);
		if(bValue)
		{
			//===激活码
			if(isActive)
			{
				Normal.SetActive(true);
				Active.SetActive(false);
			}
			else
			{
				Normal.SetActive(false);
				Active.SetActive(true);
			}
		}
	}


	/// <summary>
	/// Each row needs sname, sarea, sip, sport and sstate, and pclass is read only when plevel
	/// exists. Rows with areas 2,1,2 give allArea [2,1], so area 2 forms the first button and is
	/// built first.
	/// </summary>
	void RefreshServerList(Message m)
	{
		List<Dictionary<string,string>> sList =(List<Dictionary<string,string>>)m.obj;

		ServerList = new Dictionary<byte, List<ServerBasic>>();
		List<byte> allArea = new List<byte>();
		for(int i=0;i<sList.Count;i++)
		{
			ServerBasic s = new ServerBasic();
			s.name = sList[i]["sname"];
			s.areaID = byte.Parse(sList[i]["sarea"]);
			s.host = sList[i]["sip"];
			s.port = int.Parse(sList[i]["sport"]);
			s.state = (ServerState)(byte.Parse(sList[i]["sstate"]));
			if(sList[i].ContainsKey("plevel"))
			{
				s.level = int.Parse(sList[i]["plevel"]);
				s.oc = (StateData.ocType)(byte.Parse(sList[i]["pclass"]));
			}

			if(ServerList.ContainsKey(s.areaID))
			{
				ServerList[s.areaID].Add(s);
			}
			else
			{
				List<ServerBasic> list = new List<ServerPanel.ServerBasic>();
				list.Add(s);
				allArea.Add(s.areaID);
				ServerList.Add(s.areaID,list);
			}
		}
		
		// Buttons are built before the panel is shown, and LoadLast runs last because it searches
		// the new ServerList.
		BuildAreaButtom(allArea);

		SetShow(true);
		LoginPanel.Instance.SetShow(false);

		LoadLast();
	}


	/// <summary>
	/// Resets scrolling to x=0 and builds ceil(count/4) pages. For example, 9 areas give 3 pages at
	/// x=550, 1650 and 2750, with buttons at -405, -135, 135 and 405 and one button on the last
	/// page.
	/// </summary>
	void BuildAreaButtom(List<byte> AllArea)
	{
		AreaListPanel.clipRange = new Vector4(0,AreaListPanel.clipRange.y,AreaListPanel.clipRange.z,AreaListPanel.clipRange.w);
		AreaListPanel.transform.localPosition = new Vector3(0,AreaListPanel.transform.localPosition.y,AreaListPanel.transform.localPosition.z);

		AreaPrefab_Count=0;
		if(AllArea.Count!=0)
		{
			if(AllArea.Count%4==0)
			{
				AreaPrefab_Count = AllArea.Count/4;
			}
			else
			{
				AreaPrefab_Count = AllArea.Count/4+1;			
			}
		}
		
		for(int i=0;i<AreaPrefab_Count;i++)
		{
			Transform t = Instantiate(AreaPrefab) as Transform;
			t.parent = AreaPrefab.parent;
			t.localScale = Vector3.one;
			t.localPosition = new Vector3(550+i*550*2,0,0);
			int end = (i+1)*4;
			if(AllArea.Count<end)
			{
				end = AllArea.Count;
			}
			for(int j=i*4;j<end;j++)
			{
				Transform s = Instantiate(AreaButton) as Transform;
				s.parent = t;
				s.localScale = Vector3.one;
				s.localPosition = new Vector3(-405+(j-i*4)*270,0,-10);
				//添加按钮
				s.name = AllArea[j].ToString();
				s.Find("Label").GetComponent<UILabel>().text = "第 "+AllArea[j].ToString()+" 大区";
				// Every button on the first page gets isChecked set, not only the first.
				if(i==0)
				{
					s.GetComponent<UICheckbox>().isChecked = true;
				}
				s.gameObject.SetActive(true);
			}
			t.gameObject.SetActive(true);
		}
		// Only the first area's servers are built; other areas wait for AreaSelect.
		if(AllArea.Count!=0)
		{
			BuildServerButtom(AllArea[0]);
		}
		
	}
	/// <summary>
	/// Disables Enter until a server is picked and destroys the previous active pages. It builds
	/// ceil(count/6) pages 420 apart; local indexes 0..5 map to rows 0,0,1,1,2,2 at y 135, 0 and
	/// -135, with even j on the left.
	/// </summary>
	void BuildServerButtom(byte areaID)
	{
		EnterButton.GetComponent<ImageButton>().isEnabled = false;
		foreach(Transform t in ServerPrefab.parent)
		{
			if(t.gameObject.activeSelf)
				Destroy(t.gameObject);
		}
		ServerListPanel.clipRange = new Vector4(0,ServerListPanel.clipRange.y,ServerListPanel.clipRange.z,ServerListPanel.clipRange.w);
		ServerListPanel.transform.localPosition = new Vector3(0,ServerListPanel.transform.localPosition.y,ServerListPanel.transform.localPosition.z); 
		ServerPrefab_Count=0;
		int AllCount = ServerList[areaID].Count;
		if(AllCount!=0)
		{

			if(AllCount%6==0)
			{
				ServerPrefab_Count = AllCount/6;
			}
			else
			{
				ServerPrefab_Count = AllCount/6+1;
			}
		}
		
		for(int i=0;i<ServerPrefab_Count;i++)
		{
			Transform p = Instantiate(ServerPrefab) as Transform;
			p.parent = ServerPrefab.parent;
			p.localScale = Vector3.one;
			p.localPosition = new Vector3(600,i*-420,0);
			int end = (i+1)*6;
			if(AllCount<end)
			{
				end = AllCount;
			}
			for(int j=i*6;j<end;j++)
			{
				Transform s = Instantiate(ServerButton) as Transform;
				s.parent = p;
				s.localScale = Vector3.one;
				if(j%2==0)
				{
					s.localPosition = new Vector3(-290,135-((j-i*6)/2)*135,-2);
				}
				else
				{
					s.localPosition = new Vector3(290,135-((j-i*6)/2)*135,-2);
				}
				//添加按钮
				s.name = areaID.ToString()+"|"+j;
				s.Find("Server").GetComponent<UILabel>().text = ServerList[areaID][j].name;
				s.gameObject.SetActive(true);

				// Maintain and New keep the template's sprite.
				switch(ServerList[areaID][j].state)
				{
					case ServerState.Hot:
						s.Find("State").GetComponent<UISprite>().spriteName = "HuoBaoZi";
						break;
					case ServerState.Smooth:
						s.Find("State").GetComponent<UISprite>().spriteName = "LiuChangZi";
						break;
				}
				s.Find("State").GetComponent<UISprite>().MakePixelPerfect();

				// An oc of 0 hides all character parts and shows Empty.
				if((byte)ServerList[areaID][j].oc == 0)
				{
					s.Find("oc_b").gameObject.SetActive(false);
					s.Find("oc_h").gameObject.SetActive(false);
					s.Find("oc_i").gameObject.SetActive(false);
					s.Find("oc_lv").gameObject.SetActive(false);
					s.Find("oc_n").gameObject.SetActive(false);
					s.Find("Empty").gameObject.SetActive(true);
				}
				else
				{
					s.Find("oc_b").GetComponent<UISprite>().spriteName = LBTool.GetOCBannerSpriteName(ServerList[areaID][j].oc);
					s.Find("oc_h").GetComponent<UISprite>().spriteName = LBTool.GetOCHeadSpriteName(ServerList[areaID][j].oc);
					s.Find("oc_i").GetComponent<UISprite>().spriteName = LBTool.GetOCIconSpriteName(ServerList[areaID][j].oc);
					s.Find("oc_n").GetComponent<UISprite>().spriteName = LBTool.GetOCNameSpriteName(ServerList[areaID][j].oc);
					s.Find("oc_n").GetComponent<UISprite>().MakePixelPerfect();
					s.Find("oc_lv").GetComponent<UILabel>().text = "LV."+ServerList[areaID][j].level.ToString();
					s.Find("Empty").gameObject.SetActive(false);
				}




			}
			p.gameObject.SetActive(true);
		}
	}

	//快速进入按钮
	public void Quick()
	{
		// Requires lastLogin. It also sets nowLogin so SaveLast records this server after the role
		// list arrives.
		NetWorkManager.Instance.Connect_Socket(lastLogin.host,lastLogin.port);
		nowLogin = lastLogin;
	}

	public void Enter()
	{
		// Requires nowLogin, which ServerSelect sets before the Enter button becomes enabled.
		NetWorkManager.Instance.Connect_Socket(nowLogin.host,nowLogin.port);
	}

	#region//---选择页
	/// <summary>
	/// The button name is the area id given in BuildAreaButtom, and the old selection is cleared
	/// because it belonged to another area.
	/// </summary>
	public void AreaSelect(GameObject g)
	{
		nowLogin = null;
		BuildServerButtom(byte.Parse(g.name));
		EnterButton.GetComponent<ImageButton>().isEnabled = false;
	}

	
	/// <summary>
	/// Moves by one clip width; with panel x 0, clip x 0 and width 1100, AR animates the panel to
	/// -1100 and the clip to 1100, and AL does the reverse.
	/// </summary>
	public void AreaChange(GameObject g)
	{
		int panelStart = (int)AreaListPanel.transform.localPosition.x;
		int renderStart = (int)AreaListPanel.clipRange.x;
		int dis = (int)AreaListPanel.clipRange.z;
		
		if(g.name == "AL")
		{
			StartCoroutine(PanelMove(AreaListPanel,panelStart,panelStart+dis,renderStart,renderStart-dis));
		}
		else
		{
			StartCoroutine(PanelMove(AreaListPanel,panelStart,panelStart-dis,renderStart,renderStart+dis));
		}
	}
	#endregion
	#region//---进入页
	/// <summary>
	/// A first click selects a server. Clicking the same one again connects, but at most once every
	/// 3 seconds; a repeat inside that window only reselects it.
	/// </summary>
	public void ServerSelect(GameObject g)
	{
		
		string[] bName = g.name.Split('|');
		ServerBasic newLogin = ServerList[byte.Parse(bName[0])][int.Parse(bName[1])];
		//如果当前选择和上次一样
		if(newLogin == nowLogin && SaveTime < Time.realtimeSinceStartup)
		{
			SaveTime = Time.realtimeSinceStartup + 3;
			NetWorkManager.Instance.Connect_Socket(nowLogin.host,nowLogin.port);
		}
		else
		{
			nowLogin = ServerList[byte.Parse(bName[0])][int.Parse(bName[1])];	
		}
		EnterButton.GetComponent<ImageButton>().isEnabled = true;
		EnterButton.Find("Label").GetComponent<UILabel>().text = "进入游戏";
	}


	/// <summary>
	/// Real time before which a repeat click will not connect again; it starts at 0, so the first
	/// repeat always connects.
	/// </summary>
	float SaveTime;

	#endregion
	/// <summary>
	/// Drops all server data and destroys the built area and server pages; the inactive templates
	/// remain.
	/// </summary>
	public void Back()
	{
		ServerList = null;
		lastLogin = null;
		nowLogin = null;
		LoginPanel.Instance.SetShow(true);
		foreach(Transform t in AreaPrefab.parent)
		{
			if(t.gameObject.activeSelf)
				Destroy(t.gameObject);

		}
		foreach(Transform t in ServerPrefab.parent)
		{
			if(t.gameObject.activeSelf)
				Destroy(t.gameObject);

		}
		SetShow(false);
	}
	//移动动画
	IEnumerator PanelMove(UIPanel p,float ps,float pe,float cs,float ce)
	{
		AR.collider.enabled = false;
		SU.collider.enabled = false;
		AL.collider.enabled = false;
		SD.collider.enabled = false;
		float rate = 2.0f;
		float t = 0;
		while(t<1.0f)
		{
			t+= Time.deltaTime*rate;
			if(p!=null)
			{
					p.transform.localPosition = new Vector3(Mathf.Lerp(ps,pe,t),p.transform.localPosition.y,p.transform.localPosition.z);
					p.clipRange = new Vector4(Mathf.Lerp(cs,ce,t),p.clipRange.y,p.clipRange.z,p.clipRange.w);
			}
			yield return null;
		}
		if(p!=null)
		{
			p.transform.localPosition = new Vector3(pe,p.transform.localPosition.y,p.transform.localPosition.z);
			p.clipRange = new Vector4(ce,p.clipRange.y,p.clipRange.z,p.clipRange.w);
		}
		AR.collider.enabled = true;
		SU.collider.enabled = true;
		AL.collider.enabled = true;
		SD.collider.enabled = true;
	}

}
