/*
 * Runs the game client's traffic with its servers. HTTP form posts to LoginPanel.loginHost run as
 * coroutines and read JSON replies for the server list, activation and notices. Connect_Socket
 * opens one shared TCP socket and starts a background thread that cuts the byte stream into
 * packets with ReceiveParse. Analyse then sends each packet, by protocol number, to a handler that
 * updates static state such as NetData.player and posts events to UIManager or GControl. The
 * static Send methods build a SendPackaging from a protocol number and typed fields and write it
 * to that socket, so Connect_Socket must succeed before any of them is used.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Awake stores the component in Instance, so one NetWorkManager is expected in the scene. The
/// socket, the connection state and the receive thread are static, and they are shared between the
/// Unity main thread and the receive thread, where every packet handler below runs.
/// </summary>
public class NetWorkManager : MonoBehaviour {
	
	/// <summary>
	/// Signature of the listeners held in onConnectEvent; ConnectOver passes them the bool carried
	/// in its message.
	/// </summary>
	public delegate void ConnectResultHandler(bool value);
	
	/// <summary>
	/// Values of the static state field: SocketResult sets Connecting, then Connected or NoConnect,
	/// and DisConnect sets NoConnect again.
	/// </summary>
	public enum ConnectState
	{
		NoConnect = 0,
		Connecting = 1,
		Connected = 2,
		Failed = 3,
	}
	
	/// <summary>
	/// Set in Awake, so it points at whichever NetWorkManager woke last.
	/// </summary>
	public static NetWorkManager Instance;
	
	/// <summary>
	/// The one TCP socket used by the receive thread and by every static Send method; each
	/// Connect_Socket call replaces it with a new socket.
	/// </summary>
	public static Socket client;
	
	//socket连接地址
	private string host = string.Empty;
	/// <summary>
	/// Wait box that ConnectOver closes before it reports the result to the listener.
	/// </summary>
	private GameUIWaitBox box;
	/// <summary>
	/// Port for the next socket connect; Connect_Socket sets it together with host.
	/// </summary>
	private int port;
	
	/// <summary>
	/// Thread running ServerReceive; a new thread is created after each successful connect.
	/// </summary>
	private static Thread receiveThread;
	//连接状态
	public static ConnectState state;
	private static Dictionary<string,int> gt;
	
	
	private static bool RM = false;
	
	/// <summary>
	/// One-shot listener: ConnectOver invokes it once and then clears it, so later results reach no
	/// one until a listener is attached again.
	/// </summary>
	private event ConnectResultHandler onConnectEvent;
	
	void Awake()
	{
		Instance = this;
	}
	
	/// <summary>
	/// Stores the endpoint in the fields first, because SocketResult reads host and port instead of
	/// taking them as arguments.
	/// </summary>
	public void Connect_Socket(string host, int port)
	{
		this.host = host;
		this.port = port;
		StartCoroutine(SocketResult());
	}
	
	/// <summary>
	/// Each HTTP entry point overwrites host, the same field Connect_Socket fills, with
	/// LoginPanel.loginHost and then starts a coroutine. This one asks for the server list, which
	/// HttpResult parses.
	/// </summary>
	public void Connect_Http(Dictionary<string,string> parameters)
	{
		host = LoginPanel.loginHost;
		StartCoroutine(HttpResult(parameters));
	}
	/// <summary>
	/// Posts through HttpResult2, which sends the form and ignores the reply.
	/// </summary>
	public void Connect_Active(Dictionary<string,string> parameters)
	{
		host = LoginPanel.loginHost;
		StartCoroutine(HttpResult2(parameters));
	}
	/// <summary>
	/// Posts the activation form; HttpResult3 acts on the result field of the reply.
	/// </summary>
	public void Active(Dictionary<string,string> parameters)
	{
		host = LoginPanel.loginHost;
		StartCoroutine(HttpResult3(parameters));
	}
	/// <summary>
	/// HttpResult4 takes title and content from the reply and passes them to
	/// Logo.Instance.OpenNotice.
	/// </summary>
	public void RequestNotice(Dictionary<string,string> parameters)
	{
		host = LoginPanel.loginHost;
		StartCoroutine(HttpResult4(parameters));
	}
	
	/// <summary>
	/// Closes the wait box, then reports msg.obj, which must be a boxed bool, to the pending
	/// listener. The listener is cleared afterwards so that it fires only once.
	/// </summary>
	private void ConnectOver(Message msg)
	{
		box.ButtonExit();
		if(onConnectEvent != null)
		{
			onConnectEvent((bool)msg.obj);
			onConnectEvent = null;
		}
	}
	
	/// <summary>
	/// Runs as a coroutine, but Connect is a blocking call, so the main thread waits here until the
	/// socket connects or throws.
	/// </summary>
	private IEnumerator SocketResult()
	{
		state = ConnectState.Connecting;
		// host must be a literal IPv4 address, because the socket is InterNetwork and
		// IPAddress.Parse throws on anything else; this call also sits outside the try below.
		IPAddress ip = IPAddress.Parse(host);
		IPEndPoint ipe = new IPEndPoint(ip, port);
		client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		
		
		try
		{
			// Fetches the socket policy from port 843 of the same host before connecting. Any
			// exception from these two calls is logged and shows a message box, and the socket
			// stays unconnected.
			Security.PrefetchSocketPolicy(host, 843);
			client.Connect(ipe);
		}catch(Exception e)
		{
			Debug.Log(e);
			GameUIMessageBox.Instance.ShowOKBox("连接失败", null);
			// Failed lasts only until the Connected check below, whose else branch sets NoConnect.
			state = ConnectState.Failed;
		}
		
		// After a successful connect the receive thread is started first. Then the login packet is
		// sent (account ID as text, device info and a third byte of 0), followed by a server time
		// request, in that order.
		if (client.Connected)
		{
			state = ConnectState.Connected;
			ThreadStart threadDelegate = new ThreadStart(ServerReceive);
			receiveThread = new Thread(threadDelegate);
			receiveThread.Start();
			receiveThread.IsBackground = true;
			Sever_LoginSever(SendPackaging.AccountID.ToString(), GameData.DeviceInfo, 0);
			Require_System_Time();
			yield return null;
		}
		else
		{
			state = ConnectState.NoConnect;
		}
	}
	
	/// <summary>
	/// LitJson's JsonReader returns property names and values as one flat stream of tokens.
	/// lastValue keeps the previous non-null token, so a value is taken when the token before it
	/// was the name content or title. Example: {"title":"A","content":"B"} sets title to A and
	/// content to B; a missing field stays an empty string.
	/// </summary>
	private IEnumerator HttpResult4(Dictionary<string,string> parameters)
	{
		WWWForm wf = new WWWForm();
		if(parameters != null && parameters.Count != 0)
		{
			foreach(string key in parameters.Keys)
			{
				wf.AddField(key,parameters[key]);
			}
		}
		WWW www = new WWW(host,wf);
		yield return www;
		string lastValue = string.Empty;
		string content = string.Empty;
		string title = string.Empty;
		JsonReader reader = new JsonReader(new StringReader(www.text));
		while(reader.Read())
		{
			if(lastValue == "content")
			{
				content = reader.Value.ToString();
			}
			else if(lastValue == "title")
			{
				title = reader.Value.ToString();
			}
			if(reader.Value != null)lastValue = reader.Value.ToString();
		}   
		Logo.Instance.OpenNotice(title,content);
	}
	
	/// <summary>
	/// A result value of "0" shows an error line. Any other value marks ServerPanel active and
	/// shows the panel. A reply without a result field changes nothing.
	/// </summary>
	private IEnumerator HttpResult3(Dictionary<string,string> parameters)
	{
		WWWForm wf = new WWWForm();
		if(parameters != null && parameters.Count != 0)
		{
			foreach(string key in parameters.Keys)
			{
				wf.AddField(key,parameters[key]);
			}
		}
		WWW www = new WWW(host,wf);
		yield return www;
		string lastValue = string.Empty;
		JsonReader reader = new JsonReader(new StringReader(www.text));
		while(reader.Read())
		{
			if(lastValue == "result")
			{
				if(reader.Value.ToString() == "0")
				{
					LBTool.ShowHeadInfo("激活码输入错误!", false);
				}else
				{
					ServerPanel.Instance.isActive = true;
					ServerPanel.Instance.SetShow(true);
				}
			}
			if(reader.Value != null)lastValue = reader.Value.ToString();
		}   
	}
	
	/// <summary>
	/// Only posts the form; the response is awaited and then dropped.
	/// </summary>
	private IEnumerator HttpResult2(Dictionary<string,string> parameters)
	{
		WWWForm wf = new WWWForm();
		if(parameters != null && parameters.Count != 0)
		{
			foreach(string key in parameters.Keys)
			{
				wf.AddField(key,parameters[key]);
			}
		}
		WWW www = new WWW(host,wf);
		yield return www;	
	}
	
	/// <summary>
	/// Builds the server list from the JSON reply. Each ObjectStart raises ignore, and from the
	/// third object on a new dictionary is appended, so the first two objects collect no fields.
	/// Each scalar value is matched against the property name read just before it. result sets
	/// ServerPanel.Instance.isActive (false only for 2), accountId sets SendPackaging.AccountID,
	/// and the listed server fields go into the newest dictionary as strings.
	/// </summary>
	private IEnumerator HttpResult(Dictionary<string,string> parameters)
	{
		WWWForm wf = new WWWForm();
		if(parameters != null && parameters.Count != 0)
		{
			foreach(string key in parameters.Keys)
			{
				wf.AddField(key,parameters[key]);
			}
		}
		WWW www = new WWW(host,wf);
		yield return www;
		List<Dictionary<string,string>> allServer = new List<Dictionary<string, string>>();
		string lastValue = string.Empty;
		JsonReader reader = new JsonReader(new StringReader(www.text));
		int ignore = 0;
		while(reader.Read())
		{
			if(reader.Token.ToString() == "ObjectStart")
			{
				ignore ++;
				if(ignore > 2)
				{
					Dictionary<string,string> dictionary = new Dictionary<string,string>();
					allServer.Add(dictionary);
				}
			}
			else  if(reader.Value != null)
			{
				switch(lastValue)
				{
				case "result":
					// The (int) cast unboxes reader.Value, so result and accountId must arrive as
					// JSON integers that LitJson reports as int.
					int r = (int)reader.Value;
					if(r == 2)
					{
						ServerPanel.Instance.isActive = false;
					}else
					{
						ServerPanel.Instance.isActive = true;
					}
					break;
				case "accountId":
					SendPackaging.AccountID = (int)reader.Value;
					break;
				case "sip":
				case "sstate":
				case "sport":
				case "sname":
				case "recommend":
				case "sarea":
				case "plevel":
				case "pclass":
					// Server fields go into the last dictionary, so they must follow at least a
					// third ObjectStart. A field before that, or a name repeated inside one
					// object, makes the indexer or Add throw.
					allServer[allServer.Count - 1].Add(lastValue,reader.Value.ToString());
					break;
					
				}
				// lastValue changes only on non-null tokens that are not object starts, so the
				// next value is looked up by this token.
				lastValue = reader.Value.ToString();
			}
		}
		// The list is posted only when at least one server object was found.
		if(allServer.Count != 0)UIManager.AddMessage(UIManager.UIEvent.ServerList, 0, 0, allServer);
	}
	
	
	/// <summary>
	/// Does nothing when no socket has been created; otherwise it sets NoConnect before closing the
	/// socket.
	/// </summary>
	public void DisConnect()
	{
		if(client != null)
		{
			state = ConnectState.NoConnect;
			client.Close();
		}
	}
	
	/// <summary>
	/// Loops forever on the background thread. Each read is joined to the unfinished bytes kept
	/// from the previous read, and every complete packet goes to Analyse, which returns that
	/// packet's length.
	/// </summary>
	private void ServerReceive()
	{
		// The start of a packet whose end has not been read yet.
		byte[] received = new byte[0];
		while(true)
		{
			// One read holds at most 4096 bytes; every whole packet found in it, after the bytes
			// kept from the last read, is parsed before the next Receive.
			byte[] recvBytes = new byte[4096];
			int bytes = 0;
			// When client is null nothing is read and bytes stays 0, so the loop goes round again
			// without parsing anything.
			if (client != null)
				bytes = client.Receive(recvBytes, recvBytes.Length, 0);
			if (bytes > 0)
			{
				// The kept tail goes first, then the new bytes. received is emptied so that it
				// only holds what this pass cannot finish. Example: 20 kept bytes and a 100-byte
				// read give a 120-byte buffer.
				byte[] read = new byte[received.Length + bytes];
				received.CopyTo(read, 0);
				Array.Copy(recvBytes, 0, read, received.Length, bytes);
				recvBytes = read;
				bytes = read.Length;
				received = new byte[0];
				try
				{
					int count = 0;
					
					// count is the offset of the next unparsed packet. Example: 120 bytes holding
					// one 50-byte packet and the first 70 bytes of an 80-byte packet. The first
					// pass parses 50 bytes and count becomes 50. The second pass sees 70 bytes
					// against a length of 80 and keeps them for the next read.
					while (bytes > count)
					{
						byte[] analyseBytes = new byte[bytes - count];
						for (int i = 0; i < bytes - count; i++)
						{
							analyseBytes[i] = recvBytes[count + i];
						}
						// Fewer than 6 bytes, or fewer bytes than the length ReceiveParse reads
						// from the header, means the packet is incomplete. The remainder is kept
						// and parsing stops for this read.
						if (analyseBytes.Length < 6 || new ReceiveParse(analyseBytes).length > analyseBytes.Length)
						{
							received = analyseBytes;
							break;
						}
						
						// The offset advances by the length from the header, not by what the
						// handler read. This keeps the stream aligned even when a handler reads
						// only part of its packet.
						count += Analyse(analyseBytes);
						
					}
				}
				catch (Exception e)
				{
					// An exception from any handler is logged to the console and to the Unity log.
					// The remaining bytes of this read are dropped, because received was already
					// emptied above.
					ConsoleManager.AddMessage("Receive Wrong!!!!!!!!!!");
					ConsoleManager.AddMessage(e.ToString());
					Debug.Log(e.ToString());
				}
			}
		}
	}
	/// <summary>
	/// Runs on the receive thread. It wraps the bytes that start at the current packet in a
	/// ReceiveParse, calls the handler for its protocol number and returns rp.length; packets with
	/// an unknown number are skipped whole. Handlers read fields in a fixed order with getByte,
	/// getShort, getInt, getLong and getString, and that order must match the layout the server
	/// writes.
	/// </summary>
	private int Analyse(byte[] recvBytes)
	{	
		ReceiveParse rp = new ReceiveParse(recvBytes);
		switch(rp.protocolNumber)
		{
		case 2001: Server_Error(rp); break;
		case 10801: Target_Info(rp);break;
		case 1701: CheckIn_Refresh(rp);break;
		case 10402: Question_Answer(rp);break;
		case 10401: Question_Info(rp);break;
		case 10201: MoneyTree_State(rp);break;
		case 10202: MoneyTree_Result(rp);break;
		case 32001: Exchange_Refresh(rp);break;
		case 24001: Lansquenet_List(rp);break;
		// Some protocol numbers are handled inline. 404 and 10005 only post an event, 2060 passes
		// the whole ReceiveParse to GControl, and the arena numbers pass it to UIManager so the
		// panel reads the fields itself.
		case 404: UIManager.AddMessage(UIManager.UIEvent.Account_DownLine, 0, 0, null);break;
		case 2002: Server_PlayerList(rp);break;
		case 2004: Attribute_Player(rp); break;
		case 2009: Logic_Map(rp);break;
		case 2010: Logic_RoleEnter(rp);break;
		case 2011: Logic_RoleMove(rp);break;
		case 2012: Logic_RoleLeave(rp);break;
		case 2020: Item_Bag(rp);break;
		case 2005: Attribute_Limit(rp);break;
		case 2015: Player_State(rp);break;
		case 4001: Pet_List(rp);break;
		case 4002: Update_PetStat(rp); break;
		case 4005: Pet_UpTrainBag(rp); break;
		case 4006: Pet_SkillUpdate(rp); break;
		case 4010: Pet_FragmentRefresh(rp); break;
		case 4008: Receive_Open_Grid(rp); break;
		case 2006: Attribute_ShowInfo(rp);break;
		case 2050: Attribute_Money(rp); break;
		case 6004: Battle_Start(rp);break;
		case 6002: Battle_Round(rp);break;
		case 6003: Battle_Flow(rp);break;
		case 6005: Battle_End(rp);break;
		case 6008: Battle_Change(rp);break;
		case 6009: Battle_InfinityEnd(rp);break;
		case 6007: Battle_Talk(rp);break;
		case 2003: Attribute_Change(rp); break;
        case 20001: Receive_AuctionList(rp); break;
        case 2201: Receive_Team_Invite(rp);break;
        case 2202: Set_Team_Info(rp);break;
        case 2209: Set_Team_OtherInfo(rp);break; 
        case 2210: Set_Team_ChooseList_Result(rp);break;
        case 2211: Set_Team_State_Change(rp);break;
        case 2206: Team_ChangeLeaderInfo(rp);break;
        case 2208: Team_Move(rp);break;
        case 2204: Team_Seach_Result(rp);break;
        case 2205: Team_Seach_Detail(rp);break;
        case 2203: Team_Apply_Add(rp);break;
        case 2207: Team_Leave(rp);break;
        case 2212: Team_AskBack(rp);break;
        case 2213: Team_RefuseBack(rp);break;
        case 2301: Set_Collect(rp); break; 
        case 2100: Receive_ChatMessage(rp); break;
        case 2018: Recive_SellSucceed(); break;
        case 2060: GControl.AddMessage(GControl.GEvent.Task, 0, rp); break; 
        case 2061: Set_Quest_Live(rp);break;
        case 2062:Set_WantedQuest_Rank(rp);break;
        // 6006 stores the ID of the requesting player first, then posts the room request event.
        case 6006: Request_NormalPVPRoom(rp); UIManager.AddMessage(UIManager.UIEvent.MainView_Request_Normal_PVP_Room, 0, 0, null); break;
        case 6501: Set_Player_SkillList(rp);break;
        case 2300: Set_Player_LiveSkill(rp);break;
        case 6502: Set_Pet_SkillList(rp); break;
        case 10002: Set_Mail_List(rp); break; 
        case 10003: Set_Mail_View(rp); break; 
        case 10004: Set_Mail_Rec(rp); UIManager.AddMessage(UIManager.UIEvent.Refresh_PackageInfo, 0, 0, null); break; 
        case 12001: Set_Friend_Request(rp); break;
        case 12003: Set_Friend_Info(rp); break; 
        // 10001 sets the new-mail flag and posts MailSmall only when the flag was not set already,
        // so repeated notices post once.
        case 10001: if(!NetData.player.haveNewMail){ NetData.player.haveNewMail = true; UIManager.AddMessage(UIManager.UIEvent.MailSmall,0,0,null); } break;
        case 10005: UIManager.AddMessage(UIManager.UIEvent.Mail_Send, 0, 0, null); break; 
        case 16001: Set_Guild_View(rp); break; 
        case 16002: Set_Guild_Notice(rp); break; 
        case 16003: Set_Guild_List(rp);break;
        case 16005: Set_Guild_Request_List(rp);break;
        case 16012: Set_Guild_Event_List(rp);break;
        case 16014: Set_Guild_Invite_Broadcast(rp); break;
        case 16016: Set_Guild_Member_List(rp); break; 
        case 2021: Set_Equipment_Broad(rp); break; 
        case 2014: Server_Notice(rp); break;
        case 12002: SetFriendLineState(rp); break; 
        case 2017: AddTotalExp(rp);break;
        case 2402: Receive_EquipEnhance(rp);break;
        case 18001: Receive_DailyReward(rp); break;
        case 2022: Player_Buff(rp); break;  
        case 22001: Brave_List(rp);break;
        case 22002: Brave_Award(rp);break; 
        case 22003: Brave_Award_Result(rp); break; 
        case 22004: Brave_Rank_Result(rp);break;
        case 28001: Server_Time(rp);break;
        case 26001: Treasure_State(rp);break;
        case 30001: ActivityList_Recive(rp);break;
        case 10601: HangInfo(rp);break;
        case 11001: PrizeDrawPanelInfo(rp); break;
        case 11002: PrizeDrawPanelRewardInfo(rp); break;
        case 2150: UIManager.AddMessage(UIManager.UIEvent.ArenaMyRefresh, 0, 0, rp);break;
        case 2151: UIManager.AddMessage(UIManager.UIEvent.ArenaRankRefresh, 0, 0, rp);break;
        case 2152: UIManager.AddMessage(UIManager.UIEvent.ArenaInfoRefresh, 0, 0, rp);break;
		}
		return rp.length;
	}
	
	
	#region 答题
	
	/// <summary>
	/// The question ID is present only while questionIndex is not past questionMaxNum. Once it is,
	/// for example index 11 with a maximum of 10, the packet ends after the help count and
	/// questionID keeps its old value.
	/// </summary>
	public void Question_Info(ReceiveParse rd)
	{
		NetData.player.questionIndex = rd.getByte();
		NetData.player.questionMaxNum = rd.getByte();
		NetData.player.questionRightNum = rd.getByte();
		NetData.player.questionAllExp = rd.getInt();
		NetData.player.questionAllGold = rd.getInt();
		NetData.player.questionHelpNum = rd.getByte();
		if(NetData.player.questionIndex <= NetData.player.questionMaxNum)
		{
			NetData.player.questionID = rd.getInt();
		}
		UIManager.AddMessage(UIManager.UIEvent.QuestionRefresh, 0, 0, null);
	}
	
	/// <summary>
	/// Stores the result byte; the panel reads it when QuestionAnswerRefresh arrives.
	/// </summary>
	public void Question_Answer(ReceiveParse rd)
	{
		NetData.player.questionAnswerResult = rd.getByte();
		UIManager.AddMessage(UIManager.UIEvent.QuestionAnswerRefresh, 0, 0, null);
	}
	
	#endregion
	
	
	#region 签到
	/// <summary>
	/// Any nonzero byte counts as true for both claim flags.
	/// </summary>
	public void CheckIn_Refresh(ReceiveParse rd)
	{
		NetData.player.signInDay = rd.getByte();
		NetData.player.isPTGet = rd.getByte() == 0 ? false : true;
		NetData.player.isVIPGet = rd.getByte() == 0 ? false : true;
		UIManager.AddMessage(UIManager.UIEvent.CheckInRefresh, 0, 0, null);
	}
	#endregion
	
	#region 目标系统
	/// <summary>
	/// Applies changes to targetSystemList. Entries in state OVER or PART carry a progress int and
	/// are updated or added; any other state removes the entry and carries no int. Example: the
	/// record (7, OVER, 3) sets entry 7 to OVER with count 3, while (7, another state) removes
	/// entry 7.
	/// </summary>
	public void Target_Info(ReceiveParse rd)
	{
		int count = rd.getInt();
		
		for(int i = 0;i < count;i++)
		{
			int param = 0;
			int itemID = rd.getInt();
			byte state = rd.getByte();
			if(state == (int)StateData.TargetSystemState.OVER ||
			   state == (int)StateData.TargetSystemState.PART)
			{
				param = rd.getInt();
				if(NetData.player.targetSystemList.ContainsKey(itemID))
				{
					StateData.pTargetSystem target = NetData.player.targetSystemList[itemID];
					target.state = (StateData.TargetSystemState)state;
					target.count = param;
				}
				else
				{
					StateData.pTargetSystem target = new StateData.pTargetSystem();
					target.state = (StateData.TargetSystemState)state;
					target.count = param;
					NetData.player.targetSystemList.Add(itemID,target);
				}
			}
			else
			{
				if(NetData.player.targetSystemList.ContainsKey(itemID))
				{
					NetData.player.targetSystemList.Remove(itemID);
				}
			}
		}
		
		UIManager.AddMessage(UIManager.UIEvent.TargetSystemRefresh, 0, 0, null);
	}
	#endregion
	
	#region 摇钱树
	/// <summary>
	/// Replaces moneyTree completely: each record maps an ID to a pair of its count int and a long
	/// time value.
	/// </summary>
	public void MoneyTree_State(ReceiveParse rd)
	{
		NetData.player.moneyTree.Clear();
		int count = rd.getByte();
		for(int i = 0;i < count;i++)
		{
			int ID = rd.getInt();
			int count2 = rd.getInt();
			long time = rd.getLong();
			NetData.player.moneyTree.Add(ID,new KeyValuePair<int, long>(count2,time));
		}
		UIManager.AddMessage(UIManager.UIEvent.MoneyTreeState, 0, 0, null);
	}
	/// <summary>
	/// Only forwards the rewards, each a type byte with an item ID; no player state changes.
	/// </summary>
	public void  MoneyTree_Result(ReceiveParse rd)
	{
		List<KeyValuePair<byte,int>> rewardList = new List<KeyValuePair<byte, int>>();
		byte count = rd.getByte();
		for(int i = 0;i < count;i++)
		{
			byte TypeID = rd.getByte();
			int itemID = rd.getInt();
			rewardList.Add(new KeyValuePair<byte, int>(TypeID,itemID));
		}
		UIManager.AddMessage(UIManager.UIEvent.MoneyTreeResult, 0, 0, rewardList);
	}
	#endregion
	
	#region 兑换码
	/// <summary>
	/// The first int goes in the event's first argument and the list of reward template IDs in its
	/// object argument.
	/// </summary>
	public void Exchange_Refresh(ReceiveParse rd)
	{
		int tempID = rd.getInt();
		List<int> rewardList = new List<int>();
		int count = rd.getByte();
		for(int i = 0;i < count;i++)
		{
			int templateID = rd.getInt();
			rewardList.Add(templateID);
		}
		UIManager.AddMessage(UIManager.UIEvent.ExchangeRefresh, tempID, 0, rewardList);
	}
	#endregion
	
	#region 雇佣兵系统
	/// <summary>
	/// Type 1 replaces lansquenetList and posts the times count and refresh time read before the
	/// records. Type 2 replaces lansquenetMyList using longer records. Any other type reads nothing
	/// more and posts nothing.
	/// </summary>
	public void Lansquenet_List(ReceiveParse rd)
	{
		
		byte type = rd.getByte();
		if(type == 1)//可招募
		{
			NetData.player.lansquenetList.Clear();
			byte count = rd.getByte();
			int Times = rd.getInt();
			long refreshTime = rd.getLong();
			for(int i = 0;i < count;i++)
			{
				int attID = rd.getInt();
				bool isCan = rd.getByte() == 0 ? false : true;
				int petTempID = rd.getInt();
				StateData.Quality quality = (StateData.Quality)rd.getByte();
				
				StateData.LansquenetListItem Lansquenet = new StateData.LansquenetListItem();
				Lansquenet.tempID = attID;
				Lansquenet.isCan = isCan;
				Lansquenet.petTempID = petTempID;
				Lansquenet.petQuality = quality;
				
				NetData.player.lansquenetList.Add(Lansquenet);
			}
			
			UIManager.AddMessage(UIManager.UIEvent.Lansquenet_GetList, Times, 0, refreshTime);
		}
		else if(type == 2)//招募完成
		{
			NetData.player.lansquenetMyList.Clear();
			byte count = rd.getByte();
			for(int i = 0;i < count;i++)
			{
				int attID = rd.getInt();
				byte outFight = rd.getByte();
				long overTime = rd.getLong();
				int petID = rd.getInt();
				StateData.Quality quality = (StateData.Quality)rd.getByte();
				
				// The four bytes after quality are stored as tu, shui, huo and qi in that order,
				// so the byte read as feng lands in qi.
				byte tu = rd.getByte();
				byte shui = rd.getByte();
				byte huo = rd.getByte();
				byte feng = rd.getByte();
				int cishu = rd.getInt();
				
				StateData.LansquenetListItem My_lansquenet = new StateData.LansquenetListItem();
				My_lansquenet.tempID = attID;
				My_lansquenet.time = overTime;
				My_lansquenet.petTempID = petID;
				My_lansquenet.petQuality = quality;
				My_lansquenet.tu = tu;
				My_lansquenet.shui = shui;
				My_lansquenet.huo = huo;
				My_lansquenet.qi = feng;
				My_lansquenet.buyTimes = cishu;
				My_lansquenet.isFight = outFight == 0 ? false : true;
				
				NetData.player.lansquenetMyList.Add(My_lansquenet);
			}
			
			UIManager.AddMessage(UIManager.UIEvent.Lansquenet_GetMyList, 0, 0, null);
		}
	}
	#endregion
	
	#region 装备强化
	
	/// <summary>
	/// For each slot the current strengthen entry is copied to strengthenHistoryList before it is
	/// replaced, so the history holds the value from before this packet. strengthenList must
	/// already contain that slot, because the indexer read throws otherwise.
	/// </summary>
	public void Receive_EquipEnhance(ReceiveParse rd)
	{
		byte nCount = rd.getByte();
		for(int i = 0;i < nCount;i++)
		{
			short nPosition = rd.getShort();
			int nLevel = rd.getInt();
			int nExp = rd.getInt();
			byte nLucky = rd.getByte();
			
			StateData.pStrengthenDate date;
			date = new StateData.pStrengthenDate();
			date.level = nLevel;
			date.exp = nExp;
			
			// The short position is narrowed through byte before the enum cast, so only its low 8
			// bits select the slot.
			NetData.player.strengthenHistoryList[(StateData.equipType)(byte)nPosition] = NetData.player.strengthenList[(StateData.equipType)(byte)nPosition];
			NetData.player.strengthenList[(StateData.equipType)(byte)nPosition] = date;
		}
		// Attributes are recomputed once, after all slots have changed.
		LBTool.RefreshAttribute();
		UIManager.AddMessage(UIManager.UIEvent.Role_Refresh, 0, 0, null);
	}
	#endregion
	
	#region 服务器通知
	/// <summary>
	/// Builds notice text from a template and argument groups. The template comes from a language
	/// ID, or is "{0}" when the ID is 0. Group n is built from typed items and replaces "{n}".
	/// Example: template "{0} found {1}", where group 0 holds a Normal item X and group 1 a Num
	/// item 5, gives "X found 5".
	/// </summary>
	public void Server_Notice(ReceiveParse rd)
	{
		StateData.noticeType type = (StateData.noticeType)rd.getByte();
		int mainText = rd.getInt();
		string sMain = string.Empty;
		if(mainText != 0)
		{
			sMain = LBTool.GetLanguage(mainText);
		}
		else
		{
			sMain = "{0}";
		}
		int subCount = rd.getByte();
		
		for(int n = 0; n < subCount; n++)
		{
			string sSub = string.Empty;
			
			int itemCount = rd.getByte();
			for(int i = 0;i < itemCount;i++)
			{
				
				byte itemType = rd.getByte();
				// The item type decides which fields follow. A type none of these branches matches
				// reads nothing, so its payload would be read as the next item.
				if(itemType == (int)StateData.noticeLink.Normal)
				{
					string temp = rd.getString();
					sSub += temp;
				}
				if(itemType == (int)StateData.noticeLink.Color)
				{
					string temp = rd.getString();
					// Color items are wrapped in a fixed color tag and closed with [-].
					sSub += "[00A0EE]" +temp + "[-]";
				}
				if(itemType == (int)StateData.noticeLink.Location)
				{
					// A location is written as <X|Z|MapID|Y>, with Z before the map ID and Y last;
					// the raw ints are not scaled.
					int MapID = rd.getInt();
					int X = rd.getInt();
					int Y = rd.getInt();
					int Z = rd.getInt();
					sSub += "<";
					sSub += X.ToString();
					sSub += "|";
					sSub += Z;
					sSub += "|";
					sSub += MapID;
					sSub += "|";
					sSub += Y;
					sSub += ">";
					
				}
				if(itemType == (int)StateData.noticeLink.NPC)
				{
					int NpcID = rd.getInt();
					// NPC, Map and Treasure items add no text when their template ID is unknown,
					// but their ID is still read so the stream stays in place.
					if(XmlData.npcTemplate.ContainsKey(NpcID))
					{
						string temp = LBTool.GetLanguage(XmlData.npcTemplate[NpcID].name);
						sSub += temp;
					}
				}
				if(itemType == (int)StateData.noticeLink.Num)
				{
					int num = rd.getInt();
					string temp = num.ToString();
					sSub += temp;
				}
				if(itemType == (int)StateData.noticeLink.Map)
				{
					int MapId = rd.getInt();
					
					if(XmlData.mapTemplate.ContainsKey(MapId))
					{
						string temp = LBTool.GetLanguage(XmlData.mapTemplate[MapId].name);
						sSub += temp;
					}
				}
				if(itemType == (int)StateData.noticeLink.AutoMap)
				{
					
					int sMapID = rd.getInt();
					int sPosX = rd.getInt();
					int sPosY = rd.getInt();
					int sPosZ = rd.getInt();
					
					string sMapName = string.Empty;
					if(XmlData.mapTemplate.ContainsKey(sMapID))
					{
						XmlData.s_mapTemplate mapData = XmlData.mapTemplate[sMapID];
						sMapName = LBTool.GetLanguage(mapData.name);
					}
					
					
					// mapIndex is post-incremented, so this link gets the current index and the
					// next link a new one. The saved PasteAutoMap keeps the full coordinates,
					// while the visible text divides X and Z by 100 with integer division; for
					// example 12345 shows as 123.
					int temp = NetData.player.chatBarManager.mapIndex++;
					ChatBarManager.PasteAutoMap temp2 = new ChatBarManager.PasteAutoMap();
					temp2.index = temp;
					temp2.mapID = sMapID;
					temp2.x = sPosX;
					temp2.y = sPosY;
					temp2.z = sPosZ;
					NetData.player.chatBarManager.SaveAutoMap(temp2);
					
					sSub += string.Format("[00ff00][p" + NetData.player.chatBarManager.IntToString(temp) +"]地图:{0},位置:({1},{2})[-][-]",sMapName,sPosX/100,sPosZ/100);
					
				}
				// Item type 7 is matched by its raw number and reads a language ID.
				if(itemType == 7)
				{
					int textID = rd.getInt();
					sSub += LBTool.GetLanguage(textID);
				}

				if(itemType == (int)StateData.noticeLink.Treasure)
				{
					int TreasureID = rd.getInt();
					if(XmlData.treasureTemplate.ContainsKey(TreasureID))
					{
						string temp = LBTool.GetLanguage(XmlData.treasureTemplate[TreasureID].name);
						sSub += temp;
					}
				}
			}
			
			// A group that produced an empty string leaves its placeholder in the text.
			if(!sSub.Equals(string.Empty))sMain = sMain.Replace("{" + n + "}", sSub);
		}
		
		// Chat goes to the system channel, Message to the head line and System to the notice
		// event; any other type builds the text but shows nothing.
		switch(type)
		{
		case StateData.noticeType.Chat : LBTool.ShowSystemInfo(StateData.ChannelType.System,sMain); break;
		case StateData.noticeType.Message : LBTool.ShowHeadInfo(sMain,false); break;
		case StateData.noticeType.System : UIManager.AddMessage(UIManager.UIEvent.SystemNotice,0,0,sMain); break;
		}
	}
	#endregion
	
	#region 采集
	/// <summary>
	/// npcID and time travel in the two int arguments, and the result byte isOK is boxed as the
	/// object.
	/// </summary>
	public void Set_Collect(ReceiveParse rd)
	{
		int npcID = rd.getInt();
		byte isOK = rd.getByte();
		int time = rd.getInt();
		
		UIManager.AddMessage(UIManager.UIEvent.Collect_Start,npcID, time, isOK);
	}
	#endregion
	
	#region 装备广播
	/// <summary>
	/// Only WEAPON and COAT positions change what is shown: a nonzero item queues a download of
	/// that avatar part, and 0 clears the part.
	/// </summary>
	public void Set_Equipment_Broad(ReceiveParse rd)
	{
		int id = rd.getInt();
		byte pos = rd.getByte();
		int NewItemid = rd.getInt();

		switch((StateData.equipType)pos)
		{
		case StateData.equipType.WEAPON:
		case StateData.equipType.COAT:
			{
				if(NewItemid != 0)
				{
					DownloadManager.AddDown(id, NewItemid, StateData.gameType.AVATAR, (StateData.equipType)pos);
				}
				else
				{
					AvatarManager.AddAvatar(id,0,null,(StateData.equipType)pos, DownloadData.Type.prefab);
				}
			}
			break;
		}
	}
	#endregion
	
	#region 属性变化 and 滚血
	/// <summary>
	/// Each record is an attribute type byte followed by an int. For a PLAYER, values about the
	/// local player update NetData.player, and values about team members update teamDetails and
	/// flag one Team_RefreshList at the end. For a PET, only pets in NetData.MD change. Records of
	/// unlisted attribute types are read and skipped. The four refresh events at the end are posted
	/// for every packet.
	/// </summary>
	public void Attribute_Change(ReceiveParse rd)
	{
		byte type = rd.getByte();
		StateData.fighterType fy = (StateData.fighterType)type;
		int id = rd.getInt();
		byte count = rd.getByte();
		bool isTeamUpdate = false;
		switch(fy)
		{
		case StateData.fighterType.PLAYER:
		{
			for(int i  = 0;i < count;i++)
			{
				byte attType = rd.getByte();
				int param = rd.getInt();
				switch((StateData.attType)attType)
				{
				case StateData.attType.HP:
				{
					// A team member who is the local player is updated in both places.
					if(id == NetData.player.roleID)
					{
						NetData.player.hp = param;
					}
					if(NetData.player.teamMember.Contains(id))
					{
						NetData.player.teamDetails[id].hp = param;
						isTeamUpdate = true;
					}
				}break;
				case StateData.attType.HPMAX:
				{
					if(NetData.player.teamMember.Contains(id))
					{
						NetData.player.teamDetails[id].hpMax = param;
						isTeamUpdate = true;
					}
				}break;
				case StateData.attType.MP:
				{
					if(id == NetData.player.roleID)
					{
						NetData.player.mp = param;
					}
					if(NetData.player.teamMember.Contains(id))
					{
						NetData.player.teamDetails[id].mp = param;
						isTeamUpdate = true;
					}
				}break;
				case StateData.attType.MPMAX:
				{
					if(NetData.player.teamMember.Contains(id))
					{
						NetData.player.teamDetails[id].mpMax = param;
						isTeamUpdate = true;
					}
				}break;
				case StateData.attType.HPPOOL:
				{
					NetData.player.hpPool = param;
				}break;
				case StateData.attType.MPPOOL:
				{
					NetData.player.mpPool = param;
				}break;
				case StateData.attType.BRAVEROAD:
				{
					// braveMAX and InfinityCount are bytes, so values over 255 keep only their low
					// 8 bits.
					NetData.player.braveMAX = (byte)param;
				}break;
				case StateData.attType.INFINITY:
				{
					NetData.player.InfinityCount = (byte)param;
				}break;
				case StateData.attType.EXP:
				{
					if(id == NetData.player.roleID)
					{
						NetData.player.exp = param;
						UIManager.AddMessage(UIManager.UIEvent.CanDoMsg_Check, 0, 0, null);
					}
				}break;
				// For the local player a level up shows a formatted notice, stores the level,
				// recomputes attributes and posts the level events; reaching level 4 also sets
				// Story4.Continue. For another known player only the level is stored.
				case StateData.attType.LEVEL:
				{
					if(id == NetData.player.roleID)
					{
						string str = string.Format(LBTool.GetLanguage(-900003),param);
						LBTool.ShowHeadInfo(str,true);
						NetData.player.level = (byte)param;
						if(NetData.player.level == 4)
						{
							Story4.Continue = true;
						}
						LBTool.RefreshAttribute();
						UIManager.AddMessage(UIManager.UIEvent.Suprise, 0, 0, SurprisePanel.supriseType.LevelUp);
						UIManager.AddMessage(UIManager.UIEvent.Guide_Judge,NetData.player.level,0,GuidePanel.guideTriggle.Level);
						UIManager.AddMessage(UIManager.UIEvent.FastUse_Refresh, 1, 0, null);
						UIManager.AddMessage(UIManager.UIEvent.CanDoMsg_Check, 0, 0, null);
						UIManager.AddMessage(UIManager.UIEvent.PlayerLevelChange, 0, 0, null);
						UIManager.AddMessage(UIManager.UIEvent.MainView_LevelupRecheck, 0, 0, null);
					}
					else if(NetData.PD.ContainsKey(id))
					{
						NetData.PD[id].level = (byte)param;
					}
					if(NetData.player.teamMember.Contains(id))
					{
						NetData.player.teamDetails[id].level = (byte)param;
						isTeamUpdate = true;
					}
				}break;
                // A class change of the local player queues a new main model and, when a weapon is
                // equipped, a new weapon avatar. For another team member it asks the server to
                // resend that player's details.
                case StateData.attType.OC:
                {
                    if(id == NetData.player.roleID)
                    {
						NetData.player.oc = (StateData.ocType)(byte)param;
						DownloadManager.AddDown(NetData.player.roleID, StateData.gameType.PLAYER_MAIN, StateData.instanceState.NORMAL);
						if(NetData.player.equip.ContainsKey(StateData.equipType.WEAPON))
						{
							DownloadManager.AddDown(NetData.player.roleID,NetData.player.equip[StateData.equipType.WEAPON].itemid,StateData.gameType.AVATAR, StateData.equipType.WEAPON);
						}
						LBTool.RefreshAttribute();
						UIManager.AddMessage(UIManager.UIEvent.CanDoMsg_Check, 0, 0, null);
                    }
                    else
                    {
                        if (NetData.player.teamMember.Contains(id))
                        {
                            Attribute_AksShowInfor(id);
                        }
                    }
                }break;
				}
			}
			if(isTeamUpdate)
			{
				UIManager.AddMessage(UIManager.UIEvent.Team_RefreshList, 0, 0, null);
			}
		}break;
		case StateData.fighterType.PET:
		{
			for(int i  = 0;i < count;i++)
			{
				byte attType = rd.getByte();
				int param = rd.getInt();
				switch((StateData.attType)attType)
				{
				case StateData.attType.HP:
				{
					if(NetData.MD.ContainsKey(id))
					{
						NetData.MD[id].hp = param;
					}
				}break;
				case StateData.attType.MP:
				{
					if(NetData.MD.ContainsKey(id))
					{
						NetData.MD[id].mp = param;
					}
				}break;
				case StateData.attType.EXP:
				{
					if(NetData.MD.ContainsKey(id))
					{
						NetData.MD[id].exp = param;
						if(NetData.player.petID == id)
						{
							UIManager.AddMessage(UIManager.UIEvent.CanDoMsg_Check, 0, 0, null);
						}
					}

				}break;
				// The level notice is shown for any known pet, not only the fighting one.
				// CanDoMsg_Check is posted only for the pet stored in NetData.player.petID.
				case StateData.attType.LEVEL:
				{
					if(NetData.MD.ContainsKey(id))
					{
						string str = string.Format(LBTool.GetLanguage(-900004),param);
						LBTool.ShowHeadInfo(str,true);
						NetData.MD[id].level = (byte)param;
						LBTool.RefreshPetAttribute(NetData.MD[id]);
						if(NetData.player.petID == id)
						{
							UIManager.AddMessage(UIManager.UIEvent.CanDoMsg_Check, 0, 0, null);
						}
					}
				}break;
				case StateData.attType.QUALITYID:
				{
					if(NetData.MD.ContainsKey(id))
					{
						NetData.MD[id].qualityID = (byte)param;
						LBTool.RefreshPetAttribute(NetData.MD[id]);

					}
				}break;
				case StateData.attType.QUALITYEXP:
				{
					if(NetData.MD.ContainsKey(id))
					{
						NetData.MD[id].qualitylevelexp = param;

					}
				}break;
				case StateData.attType.SUBLEVEL:
				{
					if(NetData.MD.ContainsKey(id))
					{
						NetData.MD[id].sublevel = (byte)param;
						LBTool.RefreshPetAttribute(NetData.MD[id]);

					}
				}break;
				case StateData.attType.SUBLEVELEXP:
				{
					if(NetData.MD.ContainsKey(id))
					{
						NetData.MD[id].sublevelexp = param;

					}
				}break;
				}
			}
		}break;
		}
		UIManager.AddMessage(UIManager.UIEvent.Refresh_CharactorInfo, 0, 0, null);
		UIManager.AddMessage(UIManager.UIEvent.Refresh_CharacterAttribute, 0, 0, null);
		UIManager.AddMessage(UIManager.UIEvent.Pet_RefreshPetData, 0, 0, null);
		UIManager.AddMessage(UIManager.UIEvent.Role_Refresh, 0, 0, null);
		
	}
	#endregion
	
	#region 经验提示
	/// <summary>
	/// For a PET the name comes from the monster template of NetData.MD[ID].rid, so the pet must be
	/// known or the lookup throws. Any other fighter type shows an empty string.
	/// </summary>
	public void AddTotalExp(ReceiveParse rd)
	{
		byte type = rd.getByte();
		StateData.fighterType fy = (StateData.fighterType)type;
		int ID = rd.getInt();
		int param = rd.getInt();
		string str = string.Empty;
		switch(fy)
		{
		case StateData.fighterType.PLAYER:
			{
				str = string.Format(LBTool.GetLanguage(-900005),param);
			}break;
		case StateData.fighterType.PET:
			{
				str = string.Format(LBTool.GetLanguage(-900006),LBTool.GetLanguage(XmlData.monsterTemplate[NetData.MD[ID].rid].name),param);
			}break;
		}
		LBTool.ShowHeadInfo(str,true);
	}
	#endregion
	
	#region 货币变化
	/// <summary>
	/// Gold arrives together with its bound form, and Money with its bound form; the type byte
	/// picks the pair. Only gains are announced: gold going from 100 to 150 shows 50, and a drop
	/// shows nothing. Both stored values are then replaced. Honor is a single value. An unlisted
	/// type reads nothing more but still posts the refresh events.
	/// </summary>
	public void Attribute_Money(ReceiveParse rd)
	{
		byte type = rd.getByte();
		int content = 0;
		int bindContent = 0;
		int param = 0;
		switch((StateData.MoneyType)type)
		{
		case StateData.MoneyType.Gold:
		case StateData.MoneyType.BindGold:
		{
			content = rd.getInt(); 
			bindContent = rd.getInt();
			param = content - NetData.player.gold;
			if(param > 0)
			{
				LBTool.ShowHeadInfo(string.Format(LBTool.GetLanguage(-900015),param),true);
			}
			param = bindContent - NetData.player.bindGlod;
			if(param > 0)
			{
				LBTool.ShowHeadInfo(string.Format(LBTool.GetLanguage(-900008),param),true);
			}
			NetData.player.gold = content;
			NetData.player.bindGlod = bindContent;
			break;
		}
		case StateData.MoneyType.Money:
		case StateData.MoneyType.BindMoney:
		{
			content = rd.getInt(); 
			bindContent = rd.getInt();
			param = content - NetData.player.money;
			if(param > 0)
			{
				LBTool.ShowHeadInfo(string.Format(LBTool.GetLanguage(-900017),param),true);
			}
			param = bindContent - NetData.player.bindMoney;
			if(param > 0)
			{
				LBTool.ShowHeadInfo(string.Format(LBTool.GetLanguage(-900016),param),true);
			}
			NetData.player.money = content;
			NetData.player.bindMoney = bindContent;
			break;	
		}
		case StateData.MoneyType.Honor:
		{
			content = rd.getInt();
			param = content - NetData.player.honor;
			if(param > 0)
			{
				LBTool.ShowHeadInfo(string.Format(LBTool.GetLanguage(-900018),param),true);
			}
			NetData.player.honor = content;
			break;
		}
		}
		UIManager.AddMessage(UIManager.UIEvent.Role_Refresh, 0, 0, null);
		UIManager.AddMessage(UIManager.UIEvent.Refresh_PackageMoney, 0, 0, null);
		UIManager.AddMessage(UIManager.UIEvent.CanDoMsg_Check, 0, 0, null);
	}
	#endregion
	
	#region 查看玩家
	/// <summary>
	/// Only players already in NetData.PD are updated. For other players the rest of the packet,
	/// including the equipment list, stays unread, which is harmless because Analyse skips each
	/// packet by its length. A GATE state is reset to NORMAL when that player's teamID differs from
	/// the local player's.
	/// </summary>
	public void Attribute_ShowInfo(ReceiveParse rd)
	{
		int id = rd.getInt();
		string name = rd.getString();
		byte level = rd.getByte();
		byte oc = rd.getByte();
		byte state = rd.getByte();
		
		if(NetData.PD.ContainsKey(id))
		{
			NetData.PD[id].name = name;
			NetData.PD[id].level = level;
			NetData.PD[id].oc = (StateData.ocType)oc;
			NetData.PD[id].state = (StateData.pState)state;
			if(NetData.PD[id].teamID != NetData.player.teamID && NetData.PD[id].state == StateData.pState.GATE)
			{
				NetData.PD[id].state = StateData.pState.NORMAL;
			}
			DownloadManager.AddDown(id, StateData.gameType.PLAYER_MAIN, StateData.instanceState.NORMAL);
			
			byte count = rd.getByte();
			for(int i = 0;i < count;i++)
			{
				int Itemid = rd.getInt();
				// Each equipped item's slot comes from its template, and only a weapon queues an
				// avatar download. An item ID missing from XmlData.itemTemplate makes this lookup
				// throw.
				XmlData.s_itemTemplate temp = XmlData.itemTemplate[Itemid];
				StateData.equipType pos = (StateData.equipType)temp.typeS;
				switch(pos)
				{
				case StateData.equipType.WEAPON:
					DownloadManager.AddDown(id,Itemid,StateData.gameType.AVATAR, StateData.equipType.WEAPON);
					break;
				}
			}
		}
		
		
	}
	#endregion
	
	#region 宠物
	
	/// <summary>
	/// With refresh 0, each record is only a pet ID, which is removed from pet and MD. Otherwise
	/// each record is a full pet with its skills, added to both collections, and a pet in FIGHT
	/// state becomes NetData.player.petID. Add throws if the ID is already present, so full records
	/// must be for pets not yet known.
	/// </summary>
	public void Pet_List(ReceiveParse rd)
	{
		byte refresh = rd.getByte();
		
		byte count = rd.getByte();
		for(int i = 0; i < count; i++)
		{
			int petid = rd.getInt();
			if(refresh == 0)
			{
				
				if(NetData.player.pet.Contains(petid))
				{
					NetData.player.pet.Remove(petid);
				}
				if(NetData.MD.ContainsKey(petid))
				{
					NetData.MD.Remove(petid);
				}
			}
			else 
			{
				int rid = rd.getInt();
				byte level = rd.getByte();
				byte state = rd.getByte();
				byte site = rd.getByte();
				byte quality = rd.getByte();
				byte sublevel = rd.getByte();
				
				int sublevelexp = rd.getInt();
				int qualitylevelexp = rd.getInt();
				int exp = rd.getInt();
				int hp = rd.getInt();
				int mp = rd.getInt();
				
				int Skillcount = rd.getByte();
				
				MonsterData petData = new MonsterData();
				petData.id = petid;
				petData.rid = rid;
				petData.level = level;
				petData.state = (StateData.petState)state;
				petData.battleSite = site;
				petData.qualityID = quality;
				petData.sublevel = sublevel;
				petData.sublevelexp = sublevelexp;
				petData.qualitylevelexp = qualitylevelexp;
				petData.exp = exp;
				petData.hp = hp;
				petData.mp = mp;
				
				for(int j = 0; j < Skillcount; j++)
				{
					byte position = rd.getByte();
					int skillID = rd.getInt();
					byte skilllv = rd.getByte();
					int skillexp = rd.getInt();
					MonsterData.skillPart skillPart = new MonsterData.skillPart();
					skillPart.id = skillID;
					skillPart.lv = skilllv;
					skillPart.exp = skillexp;
					petData.skill.Add(position,skillPart);
				}
				
				LBTool.RefreshPetAttribute(petData);
				NetData.MD.Add(petid,petData);
				NetData.player.pet.Add(petid);

				if(petData.state == StateData.petState.FIGHT)
				{
					NetData.player.petID = petid;
					UIManager.AddMessage(UIManager.UIEvent.Role_Refresh, 0, 0, null);
				}
			}
		}
		UIManager.AddMessage(UIManager.UIEvent.Pet, 0, 0, null);
	}
	
	/// <summary>
	/// refresh is the record count. petID is kept in step: if the current fighting pet leaves
	/// FIGHT, petID is cleared to 0, and another pet entering FIGHT takes its place. Pets not in
	/// the player's list are read and ignored.
	/// </summary>
	public void Update_PetStat(ReceiveParse rd)
	{
		byte refresh = rd.getByte();
		for(int i  = 0;i < refresh;i++)
		{
			int petid = rd.getInt();
			byte petState = rd.getByte();
			byte petSite = rd.getByte();
			if(NetData.player.pet.Contains(petid))
			{
				NetData.MD[petid].state = (StateData.petState)petState;
				NetData.MD[petid].battleSite = petSite;
				if(NetData.player.petID == petid)
				{
					if(NetData.MD[petid].state != StateData.petState.FIGHT)
					{
						NetData.player.petID = 0;
					}
					UIManager.AddMessage(UIManager.UIEvent.Role_Refresh, 0, 0, null);
					UIManager.AddMessage(UIManager.UIEvent.CanDoMsg_Check, 0, 0, null);
				}
				else 
				{
					if(NetData.MD[petid].state == StateData.petState.FIGHT)
					{
						NetData.player.petID = petid;
						UIManager.AddMessage(UIManager.UIEvent.Role_Refresh, 0, 0, null);
						UIManager.AddMessage(UIManager.UIEvent.CanDoMsg_Check, 0, 0, null);
					}
				}
				
				
			}
		}
		UIManager.AddMessage(UIManager.UIEvent.Pet_State, 0, 0, null);
	}
	
	/// <summary>
	/// The slot number on the wire is 1-based and stored 0-based, so slot 1 becomes key 0. Existing
	/// slots are overwritten and new ones added.
	/// </summary>
	public void Pet_UpTrainBag(ReceiveParse rd)
	{
		byte count = rd.getByte();
		for(int i = 0;i < count;i++)
		{
			// A slot byte of 0 wraps to 255 after the subtraction.
			byte index = (byte)(rd.getByte() - 1);
			byte stateType = rd.getByte();
			int petid = rd.getInt();
			long time = rd.getLong();
			
			StateData.pTrainInfo temp;
			temp = new StateData.pTrainInfo();
			temp.petID = petid;
			temp.state = (StateData.TrainState)stateType;
			temp.Time = time;
			
			if(NetData.player.trainList.ContainsKey(index))
			{
				NetData.player.trainList[index] = temp;
			}
			else 
			{
				NetData.player.trainList.Add(index,temp);
			}
		}
		UIManager.AddMessage(UIManager.UIEvent.CanDoMsg_Check, 0, 0, null);
		UIManager.AddMessage(UIManager.UIEvent.Pet_RefreshPetTrainList, 0, 0, null);
	}
	
	/// <summary>
	/// Status 1 and 3 write the skill at the position, replacing any skill already there; status 2
	/// removes the skill at that position. All fields are read even when the pet is unknown, and
	/// the refresh event is posted either way.
	/// </summary>
	public void Pet_SkillUpdate(ReceiveParse rd)
	{
		int petID = rd.getInt();
		byte postition = rd.getByte();
		byte status = rd.getByte();
		int skillID = rd.getInt();
		byte lv = rd.getByte();
		int exp = rd.getInt();
		
		if(NetData.MD.ContainsKey(petID))
		{
			MonsterData data = NetData.MD[petID];
			if(status == 1 || status == 3)//学习  升级
			{
				MonsterData.skillPart temp = new MonsterData.skillPart();
				temp.id = skillID;
				temp.lv = lv;
				temp.exp = exp;
				if(data.skill.ContainsKey(postition))
				{
					data.skill[postition] = temp;
				}
				else
				{
					data.skill.Add(postition,temp);
				}
			}
			else if(status == 2)//融合
			{
				if(data.skill.ContainsKey(postition))
				{
					data.skill.Remove(postition);
				}
			}
		}
		UIManager.AddMessage(UIManager.UIEvent.Pet_RefreshPetSkill, 0, 0, null);
	}
	/// <summary>
	/// A count of zero or less removes the entry, and a positive count sets it. Example: (3, 0)
	/// removes key 3, and (3, 5) stores 5.
	/// </summary>
	public void Pet_FragmentRefresh(ReceiveParse rd)
	{
		int count = rd.getInt();
		for(int i = 0;i < count;i++)
		{
			int position = rd.getInt();
			int num = rd.getInt();
			
			if(num <= 0)
			{
				if(NetData.player.petPartsList.ContainsKey(position))
				{
					NetData.player.petPartsList.Remove(position);
				}
			}
			else
			{
				if(NetData.player.petPartsList.ContainsKey(position))
				{
					NetData.player.petPartsList[position] = num;
				}
				else
				{
					NetData.player.petPartsList.Add(position,num);
				}
			}
		}
		UIManager.AddMessage(UIManager.UIEvent.Pet_PartsRefresh, 0, 0, null);
	}
	
	/// <summary>
	/// count means something different for each type. For PetTrain it is the new 1-based slot
	/// number, and an empty slot is added at count - 1 unless that slot exists. For PetSkill it is
	/// the pet's skill bar size, and a pet ID follows. For Pet it is the new pet limit.
	/// </summary>
	public void Receive_Open_Grid(ReceiveParse rd)
	{
		StateData.OpenGridType type = (StateData.OpenGridType)rd.getByte();
		byte count = rd.getByte();
		if(type == StateData.OpenGridType.PetTrain)
		{
			if(!NetData.player.trainList.ContainsKey(count - 1))
			{
				StateData.pTrainInfo temp;
				temp = new StateData.pTrainInfo();
				temp.state = StateData.TrainState.Empty;
				temp.petID = 0;
				temp.Time = 0;
				NetData.player.trainList.Add(count -1,temp);
				UIManager.AddMessage(UIManager.UIEvent.Pet_RefreshPetTrainList, 0, 0, null);
			}
		}
		else if(type == StateData.OpenGridType.PetSkill)
		{
			int petID = rd.getInt();
			MonsterData monster = LBTool.GetPetData(petID);
			monster.skillBarCount = count;
			UIManager.AddMessage(UIManager.UIEvent.Pet_RefreshSkillList, 0, 0, null);
		}
		else if(type == StateData.OpenGridType.Pet)
		{
			NetData.player.petlimit = count;
			UIManager.AddMessage(UIManager.UIEvent.Pet_Refresh, 0, 0, null);
		}
	}
	#endregion
	
	#region 格子变化
	/// <summary>
	/// Sets the bag and storage limits from the first two ints and posts Limit_Refresh.
	/// </summary>
	public void Attribute_Limit(ReceiveParse rd)
	{
		int bag = rd.getInt();
		int store = rd.getInt();
		int pet = rd.getInt();
		NetData.player.baglimit = bag;
		NetData.player.storagelimit = store;
		NetData.player.petlimit = 99;
		UIManager.AddMessage(UIManager.UIEvent.Limit_Refresh, 0, 0, null);
	}
	#endregion
	
	#region 物品格子
	
	/// <summary>
	/// Applies item change records. Each record gives an item fid, a space, an op byte, a template,
	/// a slot index, a bind flag and a count. The old content of that slot is cleared first. When
	/// count is above 0, a Mode byte and item details follow, the item is removed from any other
	/// place holding the same fid, and it is stored at the slot. A record with count 0 or less ends
	/// after the count.
	/// </summary>
	public void Item_Bag(ReceiveParse rd)
	{
		List<short> FastUse_Bag = new List<short>();
		
		bool isAttributeChange = false;
		
		short total = rd.getShort();
		for(int i = 0;i < total;i++)
		{
			int id = rd.getInt();
			byte ss = rd.getByte();
			byte op = rd.getByte();
			int temp_id = rd.getInt();
			short index = rd.getShort();
			byte bind = rd.getByte();
			short count = rd.getShort();
			
			// Any record in the EQUIP space, an unequip included, marks attributes for
			// recomputation at the end.
			if((StateData.spaceType)ss == StateData.spaceType.EQUIP)
			{
				isAttributeChange = true;
			}
			
			// Only the weapon slot of the equipment space changes the player's visible model at once.
			if((StateData.spaceType)ss == StateData.spaceType.EQUIP && (StateData.equipType)(byte)index == StateData.equipType.WEAPON)//装备
			{
				// An emptied weapon slot resets the avatar's weapon to none; a filled slot
				// downloads the model for the new template.
				if(count <= 0)
				{
					AvatarManager.AddAvatar(NetData.player.roleID,0,null,(StateData.equipType)(byte)index, DownloadData.Type.prefab);
				}
				else 
				{
					DownloadManager.AddDown(NetData.player.roleID, temp_id, StateData.gameType.AVATAR, (StateData.equipType)(byte)index);
				}
			}
			
			switch((StateData.spaceType)ss)
			{
				case StateData.spaceType.EQUIP://装备
				{
					if(NetData.player.equip.ContainsKey((StateData.equipType)(byte)index))
					{
						NetData.player.equip.Remove((StateData.equipType)(byte)index);
					}
				}break;
				case StateData.spaceType.BAG://背包
				{
					// The slot is cleared here only when the item is gone and op is not 1.
					// Otherwise the old entry stays until the insert below, which lets the op 1
					// branch read the old count.
					if(op != 1 && count <= 0 && NetData.player.bag.ContainsKey(index))
					{
						// A removed bag item also leaves the fast-use bar, and -1 is recorded so
						// that FastUse_Refresh gets posted.
						if(MainPanel.FastUseList.Contains(NetData.player.bag[index].fid))
						{
							int indexx = MainPanel.FastUseList.IndexOf(NetData.player.bag[index].fid);
							MainPanel.FastUseList.RemoveAt(indexx);
							MainPanel.FastUseBag.RemoveAt(indexx);
							
							FastUse_Bag.Add(-1);
						}
						NetData.player.bag.Remove(index);
					}
				}break;
				case StateData.spaceType.STORAGE://仓库
				{
					if(NetData.player.storage.ContainsKey(index))
					{
						NetData.player.storage.Remove(index);
					}
				}break;
				case StateData.spaceType.BAGTASK://任务
				{
					if(op != 1 && count <= 0 && NetData.player.bagTask.ContainsKey(index))
					{
						NetData.player.bagTask.Remove(index);
					}
				}break;
				case StateData.spaceType.MAIL://附件栏
				{
					// Mail attachments are matched by fid, not by slot, and only the first match
					// is removed.
					for(int k = 0; k < NetData.player.mail.Count;k++)
					{
						if(id == NetData.player.mail[k].fid)
						{
							NetData.player.mail.RemoveAt(k);
							break;
						}
					}
				}break;
			}
			
			
			if(count > 0)
			{
				byte Mode = rd.getByte();
				
				StateData.pBag tempItem = new StateData.pBag();
				tempItem.fid = id;
				tempItem.itemid = temp_id;
				tempItem.bind = bind;
				tempItem.count = count;
				
				int durableValue = 0;
				int durableMax = 0;
				byte tempqual = 1;
				
				tempItem.addAttr = new List<StateData.pAddAttr>();
				tempItem.stoneInlay = new List<StateData.pStoneInlay>();
				
				XmlData.s_itemTemplate temp = XmlData.itemTemplate[temp_id];
				// Quality starts as the template's and is replaced by the byte sent with Mode 1
				// details. XmlData.itemTemplate must contain temp_id, or this lookup throws.
				tempqual = (byte)temp.quality;
				
				// Mode 1 adds durability, quality, extra attributes and inlaid stones. Any other
				// Mode carries no further fields and leaves durability at 0.
				if(Mode == 1)
				{
					durableValue = rd.getInt();
					durableMax = rd.getInt();
					tempqual = rd.getByte();
					byte attCount2 = rd.getByte();
					for(int j = 0;j < attCount2;j++)
					{
						
						byte tempPosition = rd.getByte();
						int value = rd.getInt();
						StateData.pAddAttr addAttr;
						addAttr = new StateData.pAddAttr();
						addAttr.bAttrIndex = (StateData.pAttribute)tempPosition;
						addAttr.nAttrValue = value;
						
						tempItem.addAttr.Add(addAttr);
					}
					
					byte stoneCount = rd.getByte();
					for(int j = 0;j < stoneCount;j++)
					{
						byte state = rd.getByte();
						int StoneID = rd.getInt();
						StateData.pStoneInlay stone;
						stone = new StateData.pStoneInlay();
						stone.bGrooveState = state;
						stone.nStoneId = StoneID;
						tempItem.stoneInlay.Add(stone);
					}
				}
				tempItem.nDurableValue = durableValue;
				tempItem.nDurableMaxValue = durableMax;
				tempItem.quality = (StateData.Quality)tempqual;
				switch((StateData.spaceType)ss)
				{
				case StateData.spaceType.EQUIP:
				{
					// Equipping moves the item out of the bag: the bag slot holding the same fid
					// is removed before the item is added to equip. equip.Add relies on the slot
					// having been cleared in the first switch.
					short ss2 = -1;
					foreach(KeyValuePair<short,StateData.pBag> item0 in NetData.player.bag)
					{
						if(item0.Value.fid == id)
						{
							ss2 = item0.Key;
							isAttributeChange = true;
							break;
						}
					}
					if(ss2 != -1)
					{
						NetData.player.bag.Remove(ss2);
					}
					
					NetData.player.equip.Add((StateData.equipType)(byte)index,tempItem);
					if(MainPanel.FastUseList.Contains(tempItem.fid))
					{
						int indexx = MainPanel.FastUseList.IndexOf(tempItem.fid);
						MainPanel.FastUseList.RemoveAt(indexx);
						MainPanel.FastUseBag.RemoveAt(indexx);
						
						FastUse_Bag.Add(-1);
					}
				}break;
				case StateData.spaceType.BAG://背包
				{
					// A bag item is first removed from equip, storage, the task bag and mail
					// attachments wherever its fid appears, so it is kept in one place only.
					short temp0 = -1;
					foreach(KeyValuePair<StateData.equipType,StateData.pBag> item in NetData.player.equip)
					{
						if(item.Value.fid == id)
						{
							temp0 = (byte)item.Key;
							isAttributeChange = true;
							break;
						}
					}
					if(temp0 != -1)
					{
						NetData.player.equip.Remove((StateData.equipType)(byte)temp0);
					}
					
					temp0 = -1;
					foreach(KeyValuePair<short,StateData.pBag> item2 in NetData.player.storage)
					{
						if(item2.Value.fid == id)
						{
							temp0 = item2.Key;
							break;
						}
					}
					if(temp0 != -1)
					{
						NetData.player.storage.Remove(temp0);
					}
					
					temp0 = -1;
					foreach(KeyValuePair<short,StateData.pBag> item2 in NetData.player.bagTask)
					{
						if(item2.Value.fid == id)
						{
							temp0 = item2.Key;
							break;
						}
					}
					if(temp0 != -1)
					{
						NetData.player.bagTask.Remove(temp0);
					}
					
					for(int k = 0; k < NetData.player.mail.Count;k++)
					{
						if(id == NetData.player.mail[k].fid)
						{
							NetData.player.mail.RemoveAt(k);
							break;
						}
					}
					
					//叠加
					int count0 = 0;
					// op 1 marks a stack change. The gain is the new count minus the count that
					// was in the slot, so 5 before and 8 now shows a gain of 3. If the gained item
					// is equipment, food or one of the two listed medicine subtypes, its slot
					// index goes into FastUse_Bag.
					if(op == 1)
					{
						int bc = 0;
						if(NetData.player.bag.ContainsKey(index))
						{
							bc = NetData.player.bag[index].count;
						}
						count0 = count - bc;
						if(count0 > 0)
						{
							string str = LBTool.GetLanguage(temp.name);
							int countTemp = count0;
							string colorStr = UIData.ColorToString(UIDataShare.GetQualityColor((StateData.Quality)tempqual));
							string str2 = string.Format(LBTool.GetLanguage(-900007),colorStr + str + "[-]",countTemp);
							LBTool.ShowHeadInfo(str2,true);
							
							if(temp.typeB == StateData.Item_Btype.Equip || (temp.typeB == StateData.Item_Btype.Medicine && temp.typeS == 2) || temp.typeT == StateData.Item_Ttype.Food || (temp.typeB == StateData.Item_Btype.Medicine && temp.typeS == 9))
							{
								FastUse_Bag.Add(index);
							}
						}
					}
					
					
					// Both the old slot of the same fid and the current occupant of the target
					// slot are removed, because Add throws on a taken key.
					temp0 = -1;
					foreach(KeyValuePair<short,StateData.pBag> item2 in NetData.player.bag)
					{
						if(item2.Value.fid == id)
						{
							temp0 = item2.Key;
							break;
						}
					}
					if(temp0 != -1)
					{
						NetData.player.bag.Remove(temp0);
					}
					if(NetData.player.bag.ContainsKey(index))
					{
						NetData.player.bag.Remove(index);
					}
					
					NetData.player.bag.Add(index,tempItem);
					// If the item is on the fast-use bar, its entry is replaced with the new
					// object and the slot is reported.
					if(MainPanel.FastUseList.Contains(tempItem.fid))
					{
						int indexx = MainPanel.FastUseList.IndexOf(tempItem.fid);
						MainPanel.FastUseBag[indexx] = tempItem;
						FastUse_Bag.Add(index);
					}
				}break;
				case StateData.spaceType.BAGTASK://任务
				{
					// Task items announce gains the same way as bag items but never touch the
					// fast-use bar.
					int count0 = 0;
				    if(op == 1)
					{
						int bc = 0;
						if(NetData.player.bagTask.ContainsKey(index))
						{
							bc = NetData.player.bagTask[index].count;
						}
						count0 = count - bc;
						if(count0 > 0)
						{
							string str = LBTool.GetLanguage(temp.name);
							int countTemp = count0;
							string colorStr = UIData.ColorToString(UIDataShare.GetQualityColor((StateData.Quality)tempqual));
							string str2 = string.Format(LBTool.GetLanguage(-900007),colorStr + str + "[-]",countTemp);
							LBTool.ShowHeadInfo(str2,true);
						}
					}
					
					short temp0 = -1;
					foreach(KeyValuePair<short,StateData.pBag> item2 in NetData.player.bagTask)
					{
						if(item2.Value.fid == id)
						{
							temp0 = item2.Key;
							break;
						}
					}
					if(temp0 != -1)
					{
						NetData.player.bagTask.Remove(temp0);
					}
					
					if(NetData.player.bagTask.ContainsKey(index))
					{
						NetData.player.bagTask.Remove(index);
					}
					NetData.player.bagTask.Add(index,tempItem);
				}break;
				case StateData.spaceType.STORAGE://仓库
				{
					short temp0 = -1;
					foreach(KeyValuePair<short,StateData.pBag> item2 in NetData.player.bag)
					{
						if(item2.Value.fid == id)
						{
							temp0 = item2.Key;
							break;
						}
					}
					if(temp0 != -1)
					{
						NetData.player.bag.Remove(temp0);
					}
					
					temp0 = -1;
					foreach(KeyValuePair<short,StateData.pBag> item2 in NetData.player.storage)
					{
						if(item2.Value.fid == id)
						{
							temp0 = item2.Key;
							break;
						}
					}
					if(temp0 != -1)
					{
						NetData.player.storage.Remove(temp0);
					}
					
					NetData.player.storage.Add(index,tempItem);
				}break;
				// QUERY records are not stored. The item is sent to the UI as a tip with one
				// default button, posted under the raw event number 11.
				case StateData.spaceType.QUERY:
				{
					int type= 11;
					int id0=0;
					int state0=0;
					List<StateData.TipsButtonType> buttons = new List<StateData.TipsButtonType>();
					buttons.Add(default(StateData.TipsButtonType));
					object[] arg1 = new object[]{buttons,tempItem};
					
					UIManager.AddMessage((UIManager.UIEvent)type, id0, state0, arg1);
				}break;
				// MAIL records are appended to the attachments; an earlier entry with the same fid
				// was removed in the first switch.
				case StateData.spaceType.MAIL:
				{
					NetData.player.mail.Add(tempItem);
				}break;
				}
			}
		}
		// Attributes are recomputed once per packet, and only while the game state is Game.
		if(isAttributeChange && GControl.nowState == GControl.gameState.Game)
		{
			LBTool.RefreshAttribute();
		}
		
		// FastUse_Refresh gets the collected slot list only when a fast-use slot changed; the
		// other refresh events are always posted.
		if(FastUse_Bag.Count != 0)UIManager.AddMessage(UIManager.UIEvent.FastUse_Refresh, 0, 0, FastUse_Bag);
		UIManager.AddMessage(UIManager.UIEvent.Package_Storage_Refresh, 0, 0, null);
		UIManager.AddMessage(UIManager.UIEvent.Role_Refresh, 0, 0, null);
		UIManager.AddMessage(UIManager.UIEvent.Refresh_CharactorEquip, 0, 0, null);
		UIManager.AddMessage(UIManager.UIEvent.Refresh_PackageInfo, 0, 0, null);
		UIManager.AddMessage(UIManager.UIEvent.Refresh_CharactorInfo, 0, 0, null);
		UIManager.AddMessage(UIManager.UIEvent.Refresh_CharacterAttribute, 0, 0, null);
		UIManager.AddMessage(UIManager.UIEvent.Refresh_LookCharacterEquip, 0, 0, null);
		UIManager.AddMessage(UIManager.UIEvent.CanDoMsg_Check, 0, 0, null);
	}
	#endregion
	
	#region 登陆
	/// <summary>
	/// Positions arrive as ints in hundredths and are scaled by 0.01, so 1250 becomes 12.5. A known
	/// player only moves; an unknown one is added to NetData.PD and its instance is created. The
	/// server is asked for the role's details in both cases.
	/// </summary>
	public void Logic_RoleEnter(ReceiveParse rd)
	{
		int id = rd.getInt();
		
		float x = rd.getInt()*0.01f;
		float y = rd.getInt()*0.01f;
		float z = rd.getInt()*0.01f;
		
		if(NetData.PD.ContainsKey(id))
		{
			NetData.PD[id].lastPosition = new Vector3(x, y, z);
		}
		else
		{
			PlayerSData pd = new PlayerSData();
			pd.lastPosition = new Vector3(x, y, z);
			NetData.PD.Add(id,pd);
			InstanceManager.AddInstance(StateData.gameType.ROLE, id, id.ToString(), StateData.instanceState.NORMAL);
			
			// This applies when the local player is in a team, in Hook state, and the team's first
			// member appears. The other members except the local player are then created at that
			// member's position with teamPoint set to their list order, and the team's entry in
			// NetData.TD starts with the first member. teamDetails must contain the local player
			// for this check.
			if(NetData.player.teamID != 0 && NetData.player.teamDetails[NetData.player.roleID].state == StateData.TeamState.Hook
				&& id == NetData.player.teamMember[0])
			{

				List<int> temp = new List<int>();
				temp.Add(id);
				for(int i = 1;i < NetData.player.teamMember.Count;i++)
				{
					int id0 = NetData.player.teamMember[i];
					if(id0 != NetData.player.roleID)
					{
						temp.Add(id0);
						PlayerSData pd0 = new PlayerSData();
						pd0.lastPosition = NetData.PD[id].lastPosition;
						pd0.teamID = NetData.player.teamID;
						pd0.teamPoint = i;
						NetData.PD.Add(id0,pd0);
						InstanceManager.AddInstance(StateData.gameType.ROLE, id0, "???", StateData.instanceState.NORMAL);
						Attribute_AksShowInfor(id0);
					}
				}
				if(NetData.TD.ContainsKey(NetData.player.teamID))
				{
					NetData.TD[NetData.player.teamID] = temp;
				}
				else
				{
					NetData.TD.Add(NetData.player.teamID,temp);
				}
			}
			

		}
		Attribute_AksShowInfor(id);
	}
	
	/// <summary>
	/// Marks the mover as moving and stores its position. If the mover heads a team (a known player
	/// with a teamID, or the local player at teamPoint 0), every later entry of that team in
	/// NetData.TD gets the same position. NetData.TD must then contain the team.
	/// </summary>
	public void Logic_RoleMove(ReceiveParse rd)
	{
		int pid = rd.getInt();
		int x = rd.getInt();
		int y = rd.getInt();
		int z = rd.getInt();
		
		Vector3 p0 = new Vector3(x*0.01f,y*0.01f,z*0.01f);
		int teamid = 0;
		if(NetData.PD.ContainsKey(pid))
		{
			NetData.PD[pid].isMove = true;
			NetData.PD[pid].lastPosition = p0;
			teamid = NetData.PD[pid].teamID;
		}
		else if(NetData.player.roleID == pid)
		{
			NetData.player.isMove = true;
			NetData.player.lastPosition = p0;
			if(NetData.player.teamPoint == 0)
			{
				teamid = NetData.player.teamID;
			}
		}
		if(teamid != 0)
		{
			List<int> temp = NetData.TD[teamid];
			for(int i = 1;i < temp.Count;i++)
			{
				if(NetData.PD.ContainsKey(temp[i]))
				{
					NetData.PD[temp[i]].lastPosition = p0;
				}
				else if(NetData.player.roleID == temp[i])
				{
					NetData.player.lastPosition = p0;
				}
			}
		}
	}
	
	/// <summary>
	/// downline destroys the role's instance. gate and move destroy it as well, and when the role
	/// is first in its team, every other listed member except the local player is destroyed and the
	/// team's NetData.TD entry removed.
	/// </summary>
	public void Logic_RoleLeave(ReceiveParse rd)
	{
		byte leaveType = rd.getByte();
		int id = rd.getInt();
		int x = rd.getInt();
		int y = rd.getInt();
		int z = rd.getInt();
		
		switch((StateData.leaveType)leaveType)
		{
		case StateData.leaveType.downline:
		{
			if(NetData.PD.ContainsKey(id))
			{
				DestroyManager.AddDestroy(StateData.gameType.ROLE, id, StateData.instanceState.NORMAL, true);
			}
		}break;
		case StateData.leaveType.gate:
		case StateData.leaveType.move:
		{
			if(NetData.PD.ContainsKey(id))
			{

				if(NetData.PD[id].teamID != 0 && NetData.PD[id].teamPoint == 0)
				{
					for(int i = 1;i < NetData.TD[NetData.PD[id].teamID].Count;i++)
					{
						if(NetData.TD[NetData.PD[id].teamID][i] != NetData.player.roleID)
						{
							DestroyManager.AddDestroy(StateData.gameType.ROLE, NetData.TD[NetData.PD[id].teamID][i], StateData.instanceState.NORMAL, true);
						}
					}
					NetData.TD.Remove(NetData.PD[id].teamID);
				}
				DestroyManager.AddDestroy(StateData.gameType.ROLE, id, StateData.instanceState.NORMAL, true);
			}
		}break;
		}
	}
	
	/// <summary>
	/// Loads the local player's full profile in wire order. The int after gold goes to bindMoney
	/// and the one after money goes to bindGlod, so the order is gold, bound money, money, bound
	/// gold. Attributes are recomputed and a heartbeat event posted before the guild fields are
	/// read. Guild name and job follow only when the guild ID is nonzero. Last, the class's
	/// half-body model is queued.
	/// </summary>
	public void Attribute_Player(ReceiveParse rd)
	{
		int id = rd.getInt();
		string name = rd.getString();
		byte oc = rd.getByte();
		byte level = rd.getByte();
		int titleID = rd.getInt();
		int exp = rd.getInt();
		int gold = rd.getInt();
		int bcMoney = rd.getInt();
		int money = rd.getInt();
		int bcGold = rd.getInt();
		int honor = rd.getInt();
		int pace = rd.getInt();
		int praise = rd.getInt();
		int hp = rd.getInt();
		int mp = rd.getInt();
		int hpPool = rd.getInt();
		int mpPool = rd.getInt();
		byte bravePos = rd.getByte();
		byte battleSite = rd.getByte();
		byte infinityLay = rd.getByte();
		
		NetData.player.roleID = id;
		NetData.player.name = name;
		NetData.player.oc = (StateData.ocType)oc;
		NetData.player.level = level;
		NetData.player.titleid = titleID;
		NetData.player.exp = exp;
		NetData.player.gold = gold;
		NetData.player.bindMoney = bcMoney;
		NetData.player.money = money;
		NetData.player.bindGlod = bcGold;
		NetData.player.honor = honor;
		NetData.player.pace = pace;
		NetData.player.popularity = praise;
		NetData.player.hp = hp;
		NetData.player.mp = mp;
		NetData.player.hpPool = hpPool;
		NetData.player.mpPool = mpPool;
		NetData.player.braveMAX = bravePos;
		NetData.player.battleSite = battleSite;
		NetData.player.InfinityCount = infinityLay;
		
		LBTool.RefreshAttribute();
		GControl.AddMessage(GControl.GEvent.Heart, 0, null);
		
		int guildID = rd.getInt();		
		NetData.player.guild.id = guildID;
		if(guildID != 0)
		{
			string guild = rd.getString();
			byte job = rd.getByte();

			NetData.player.guild.name = guild;
			NetData.player.guild.job = (StateData.GuildJob)job;
		}

		DownloadManager.AddDown(XmlData.roleTemplate[NetData.player.oc].half, StateData.gameType.PLAYER_HALF, StateData.instanceState.BIND, null);
	}
	
	/// <summary>
	/// The position is always stored. While Story5.Jump is set nothing else happens, so neither the
	/// load state nor sceneID changes. Otherwise the game switches to Load, the player to GATE, and
	/// sceneID is updated last.
	/// </summary>
	public void  Logic_Map(ReceiveParse rd)
	{
		int sceneID = rd.getInt();
		int x = rd.getInt();
		int y = rd.getInt();
		int z = rd.getInt();
		
		NetData.player.lastPosition = new Vector3(x*0.01f, y*0.01f, z*0.01f);
		
		if(Story5.Jump)
		{
			return;
		}
		GControl.AddMessage(GControl.GEvent.GameState, 0, GControl.gameState.Load);
		GControl.AddMessage(GControl.GEvent.PlayerState, NetData.player.roleID, StateData.pState.GATE);
		NetData.player.sceneID = sceneID;
	}
	
	#endregion
	#region 服务器错误处理
	/// <summary>
	/// The text for a code is looked up at language ID -type - 800000, so code 12 uses -800012.
	/// Listed codes post their own events, some post nothing, and every other code shows that text
	/// in a message box.
	/// </summary>
	public void Server_Error(ReceiveParse rd)
	{
		short type = rd.getShort();
		ConsoleManager.AddMessage("Sever_Error : " + type + " - " + LBTool.GetLanguage(-type - 800000));
		if (type == (int)NetData.Error.ReinforceSucceed)
		{
			UIManager.AddMessage(UIManager.UIEvent.Intensify_Result, 0, 0, true);
		}else if (type == (int)NetData.Error.ReinforceFail)
		{
			UIManager.AddMessage(UIManager.UIEvent.Intensify_Result, 0, 0, false);
		}
		else if (type == (int)NetData.Error.IdentifySucceed)
		{
		}else if (type == (int)NetData.Error.PetEvolutionFail)
		{
			UIManager.AddMessage(UIManager.UIEvent.Pet_UpQualityFail, 0, 0, null);
		}
		else if(type == (int)NetData.Error.AuctionPriceError)
		{
            UIManager.AddMessage(UIManager.UIEvent.Tip_MessageBox, 0, 0, "物品出售数量已超额。");
		}
		else if(type == (int)NetData.Error.AuctionSearchError)
		{
			UIManager.AddMessage(UIManager.UIEvent.Auction_SearchOldList,0,0,null);
		}
		else if(type == (int)NetData.Error.AuctionNotExit)
		{
			UIManager.AddMessage(UIManager.UIEvent.Auction_Buy_Ok,0,0,null);
		}
		else if(type == (int)NetData.Error.Replace)
		{
			UIManager.AddMessage(UIManager.UIEvent.Account_Replace, 0, 0, null);
		}
		else if(type == (int)NetData.Error.NoChat)
		{
		}
		else
		{
			UIManager.AddMessage(UIManager.UIEvent.Tip_MessageBox, 0, 0, LBTool.GetLanguage(-type - 800000));
		}
		Debug.Log("Sever_Error : "+System.Enum.GetName(typeof(NetData.Error),type));
	}
	#endregion
	#region 进入服务器
	/// <summary>
	/// Picks the role with the latest login time as NetData.player.roleID. On equal times the first
	/// role wins, and if no time is above 0 the ID stays 0. With no roles at all, roleID is set to
	/// 0. The whole list goes to Create_RoleList.
	/// </summary>
	private void Server_PlayerList(ReceiveParse rd)
	{
		byte total = rd.getByte();
		Dictionary<int, PlayerSData> roleList = new Dictionary<int, PlayerSData>();
		if (total > 0)
		{
			long lastloginTime = 0;
			int lastID = 0;
			for (int i = 0; i < total; i++)
			{
				int id = rd.getInt();
				string name = rd.getString();
				byte sex = rd.getByte();
				byte oc = rd.getByte();
				byte level = rd.getByte();
				byte inline = rd.getByte();
				long logintime = rd.getLong();
				int nMapId = rd.getInt();
				if (logintime > lastloginTime)
				{
					lastloginTime = logintime;
					lastID = id;
				}
				
				PlayerSData pd = new PlayerSData();
				pd.name = name;
				pd.oc = (StateData.ocType)oc;
				pd.level = level;
				pd.nMapId = nMapId;
				roleList.Add(id,pd);
			}
			NetData.player.roleID = lastID;
		}
		else
		{
			NetData.player.roleID = 0;
		}
		UIManager.AddMessage(UIManager.UIEvent.Create_RoleList,0,0,roleList);
	}
	#endregion
	#region 拍卖

    /// <summary>
    /// Type 1 sends the page to the search list and type 2 to the player's own list; any other type
    /// parses the items and posts nothing.
    /// </summary>
    public void Receive_AuctionList(ReceiveParse rd)
	{
        byte type = rd.getByte();
        int page = rd.getShort();
		int num = rd.getByte();
        
        List<StateData.AuctionItem> list = new List<StateData.AuctionItem>();
		for(int i = 0;i < num;i++)
        {
			int AID = rd.getInt();
			int price = rd.getInt();
			StateData.MoneyType ST = (StateData.MoneyType)rd.getByte();
			long time = rd.getLong();
			int pid = rd.getInt();
			int id = rd.getInt();
			int itemID = rd.getInt();
			StateData.Quality quality = (StateData.Quality)rd.getByte();
			int hasNum = rd.getShort();
			
			StateData.AuctionItem tempItem;
			tempItem = new StateData.AuctionItem();
			tempItem.auctionId = AID;
			tempItem.sendPersonId = pid;
			tempItem.id = id;
			tempItem.itemId = itemID;
			tempItem.moneyType = ST;
			tempItem.price = price;
			tempItem.quality = quality;
			tempItem.num = hasNum;
			tempItem.time = time;
			
			list.Add(tempItem);
		}
		if(type == 1)
		{
			UIManager.AddMessage(UIManager.UIEvent.Auction_SearchList,page,0, list);
		}
		else if(type == 2)
		{
			UIManager.AddMessage(UIManager.UIEvent.Auction_MyList,page,0, list);
		}
    }
	#endregion
	#region 聊天
	/// <summary>
	/// Only type 5 carries a receiver ID and name before the content. Messages with empty content,
	/// or from a name in noSayList, are dropped. A message is shown when its channel is the one
	/// being viewed. Otherwise System and Private always show, and other channels show only while
	/// the view is All and the channel is not Record.
	/// </summary>
	public void Receive_ChatMessage(ReceiveParse rd)
	{
		int senderid = rd.getInt();
		string sendername = rd.getString();
		byte type = rd.getByte();
		int receiveid = 0;
		string receiveName = string.Empty;
		if (type == 5)
		{
			receiveid = rd.getInt();
			receiveName = rd.getString();
		}
		
		string content = rd.getString();
		
		StateData.pChat itemTemp;
        itemTemp = new StateData.pChat();
        
        itemTemp.nSenderId = senderid;
        itemTemp.sSenderName = sendername;
        itemTemp.nReceiveId = receiveid;
        itemTemp.sReceiveName = receiveName;
        itemTemp.type = (StateData.ChannelType)type;
        itemTemp.bIsCheck = true;
        itemTemp.sContents = content;
		
		if(!itemTemp.sContents.Equals(string.Empty) && !NetData.player.noSayList.Contains(itemTemp.sSenderName))
		{
			// The formatted line is built before the show check, so it is produced even for
			// channels that are not displayed.
			string resultStr = NetData.player.chatBarManager.ChangeSaveString(itemTemp);
			bool show = false;
			if(itemTemp.type == NetData.player.chatBarManager.m_CheckChannel)
			{
				
				show = true;
			}
			else
			{
				if(itemTemp.type == StateData.ChannelType.System ||
				   itemTemp.type == StateData.ChannelType.Private)
				{
					if(itemTemp.type != StateData.ChannelType.Record)
					show = true;
				}
				else 
				{
					if(NetData.player.chatBarManager.m_CheckChannel == StateData.ChannelType.All
					   && itemTemp.type != StateData.ChannelType.Record)
					{
						show = true;
					}
				}
			}
			
			if(show)UIManager.AddMessage(UIManager.UIEvent.ChatBar, 0, 0, resultStr);
		}
	}
	#endregion
	#region 任务接取
	/// <summary>
	/// mType 2 carries one quest. If the quest is new it is added as received and its start NPC is
	/// shown, and its template is rewritten with the turns, rewards and time from the packet. mType
	/// 1 updates the static mercenary quest panel values, the rewards and quality of each listed
	/// quest, and the list of finished rewards. Unknown quest IDs are read and skipped.
	/// </summary>
	public void Set_Quest_Live(ReceiveParse rd)
	{
		byte mType = rd.getByte();
		short count = rd.getShort();
		short curCount = rd.getShort();
		if(mType == 2)
		{
			int nowTime = rd.getInt();
			int questID = rd.getInt();
			int time = rd.getInt();
			int exp = rd.getInt();
			int gold = rd.getInt();
			int itemID = rd.getInt();
			if(XmlData.questTemplate.ContainsKey(questID))
			{
				if(!NetData.player.quest.ContainsKey(questID))
				{
					NetData.player.quest.Add(questID, StateData.questState.receive);
					InstanceManager.AddInstance(StateData.gameType.NPC, XmlData.questTemplate[questID].startNpc, XmlData.language[XmlData.questTemplate[questID].name], StateData.instanceState.SHOW, true);
				}
				
				XmlData.s_questTemplate qt = XmlData.questTemplate[questID];
				qt.nowTurn = curCount;
				qt.maxTurn = count;
				qt.liveType = mType;
				qt.exp = exp;
				qt.money = gold;
				qt.reward_Type = StateData.rewardType.All;
				qt.reward_ID = new List<int>();
				qt.reward_ID.Add(itemID);
				qt.reward_Count = new List<byte>();
				qt.reward_Count.Add(1);
				qt.time = nowTime;
				
				// The template is copied into a local, changed, and assigned back under the same
				// key.
				XmlData.questTemplate[questID] = qt;
				
			}
		}
		else if(mType == 1)
		{
			MercenaryQuestPanel.MaxTurn = count;
			MercenaryQuestPanel.NowTurn = curCount;
			// The received long is added to the current time in milliseconds to give an absolute
			// refresh time.
			MercenaryQuestPanel.MercenaryQuestRefreshTime = LBTool.GetMilliseconds(DateTime.Now) + rd.getLong();
			MercenaryQuestPanel.NowRewardCount = rd.getByte();
			
			byte num = rd.getByte();
			for(int i = 0;i < num;i++)
			{
				int questID = rd.getInt();
				StateData.Quality quality = (StateData.Quality)rd.getByte();
				int exp = rd.getInt();
				int money = rd.getInt();
			
				if(XmlData.questTemplate.ContainsKey(questID))
				{
					XmlData.s_questTemplate qt = XmlData.questTemplate[questID];
					qt.exp = exp;
					qt.money = money;
					qt.reward_Quality = new List<StateData.Quality>();
					qt.reward_Quality.Add(quality);
					
					XmlData.questTemplate[questID] = qt;
				}
			}
			
			byte finishRewardCount = rd.getByte();
			MercenaryQuestPanel.RewardList = new List<int>();
			for(int i = 0;i < finishRewardCount;i++)
			{
				MercenaryQuestPanel.RewardList.Add((int)rd.getByte());
			}
		}
	}
	#endregion
	
	/// <summary>
	/// Builds a new dictionary and replaces WantedTaskPanel.Rank with it; an ID repeated in the
	/// packet makes Add throw.
	/// </summary>
	public void Set_WantedQuest_Rank(ReceiveParse rd)
	{
		short count = rd.getShort();
		Dictionary<int, byte> temp = new Dictionary<int, byte>();
		temp.Clear();
		for(short i = 0; i < count; i ++)
		{
			int id = rd.getInt();
			byte cishu = rd.getByte();
			temp.Add(id, cishu);
		}
		WantedTaskPanel.Rank = temp;
			
		UIManager.AddMessage (UIManager.UIEvent.WantedTask_Rank_Refresh, 0, 0, null);
	}
	
	#region Normal PVP Room Response
	public void Request_NormalPVPRoom(ReceiveParse rd)
	{
		int nPlayerId = rd.getInt();
		NetData.player.nPKPlayerId = nPlayerId;
	}
	#endregion
	
	#region 玩家技能列表
	/// <summary>
	/// A known skill gets its level replaced. A new skill is added, and then the whole dictionary
	/// is rebuilt by inserting its keys in ascending skill ID order.
	/// </summary>
	public void Set_Player_SkillList(ReceiveParse rd)
	{
		byte bIsInit = rd.getByte();
		
		byte count = rd.getByte();
		for(int i = 0; i < count; i++)
		{
			int skillID = rd.getInt();
			byte skillLevel = rd.getByte();
			if(NetData.player.skill.ContainsKey(skillID))
			{
				NetData.player.skill[skillID] = skillLevel;
			}
			else
			{
				NetData.player.skill.Add(skillID, skillLevel);
				List<int> keyList = new List<int>();
				foreach(int key in NetData.player.skill.Keys)
				{
					keyList.Add(key);
				}
				keyList.Sort();
				Dictionary<int, byte> newSkill = new Dictionary<int, byte>();
				for(int j = 0; j < keyList.Count; j++)
				{
					newSkill.Add(keyList[j], NetData.player.skill[keyList[j]]);
				}
				NetData.player.skill = newSkill;
			}
		}
	
		UIManager.AddMessage(UIManager.UIEvent.Role_Refresh,0,0,null);
		
	}
	#endregion
	
	#region 生产技能
	/// <summary>
	/// Types 1, 2 and 4 carry a subtype, level and exp; type 3 is stored as compound with level and
	/// exp 0. The first record of type 2, 3 or 4 sets the two values posted with Production, which
	/// are 0 and 0 if there is none. The subtype's template decides whether the skill becomes the
	/// collect skill or the produce skill.
	/// </summary>
	public void Set_Player_LiveSkill(ReceiveParse rd)
	{
		byte count = rd.getByte();
		byte type = 0;
		int typeSub = 0;
		for(int i = 0; i < count; i++)
		{
			byte mainType = rd.getByte();
			int subType = rd.getInt();
			byte level = rd.getByte();
			int exp = rd.getInt();
			
			StateData.pLiveSkill liveSkill;
			liveSkill = new StateData.pLiveSkill();
			if(mainType == 1 || mainType == 2 || mainType == 4)
			{
				liveSkill.type = (StateData.liveSKillSubType)(byte)subType;
				liveSkill.exp = exp;
				liveSkill.level = level;
				if(mainType == 2 || mainType == 4)
				{
					if(type == 0)
					{
						type = mainType;
						typeSub = subType;
					}
				}
			}
			else if(mainType == 3)
			{
				liveSkill.type = StateData.liveSKillSubType.compound;
				liveSkill.exp = 0;
				liveSkill.level = 0;
				if(type == 0)
				{
					type = mainType;
					typeSub = subType;
				}
			}
			if(XmlData.liveSkillTemplate[(StateData.liveSKillSubType)(byte)subType].type == StateData.liveSKillType.collect)
			{
				NetData.player.collectSkill = liveSkill;
			}
			else if(XmlData.liveSkillTemplate[(StateData.liveSKillSubType)(byte)subType].type == StateData.liveSKillType.produce)
			{
				NetData.player.produceSkill = liveSkill;
			}
		}
		UIManager.AddMessage(UIManager.UIEvent.Production, type, typeSub, null);
	}
	#endregion
	
	#region 宠物碎片列表
	/// <summary>
	/// Sets each part count, adding or overwriting. Unlike Pet_FragmentRefresh, it keeps entries
	/// whose count is 0.
	/// </summary>
	public void Set_Pet_Parts(ReceiveParse rd)
	{
		int count = rd.getInt();
		
		for(int i = 0; i < count; i++)
		{
			int type = rd.getInt();
			int num = rd.getInt();
			if(!NetData.player.petPartsList.ContainsKey(type))
			{
				NetData.player.petPartsList.Add(type, num);
			}
			else
			{
				NetData.player.petPartsList[type] = num;
			}
			
		}
		UIManager.AddMessage(UIManager.UIEvent.Pet_PartsRefresh,0,0,null);
	}
	#endregion
	
	#region 玩家宠物技能列表
	public void Set_Pet_SkillList(ReceiveParse rd)
	{
		
	}
	#endregion
	
	#region 邮箱
	/// <summary>
	/// Rebuilds mailList from headers. Content, attachments, money and sender fields are copied
	/// from the old entry with the same ID, so details fetched earlier survive a list refresh. The
	/// new-mail flag is true when the box is full or any mail is NEW, and MailSmall is posted only
	/// when that flag changes.
	/// </summary>
	public void Set_Mail_List(ReceiveParse rd)
	{
		bool haveNewMail = false;
        byte isFull = rd.getByte();
        if (isFull == 1)
        {
            haveNewMail = true;
			UIManager.AddMessage(UIManager.UIEvent.Mail_Full, 0, 0, null);
        }
		List<MailData> oldList = NetData.player.mailList;
		NetData.player.mailList = new List<MailData>();
		byte nCount = rd.getByte();
		for(int i = 0;i < nCount;i++)
		{
			int id = rd.getInt();
			byte type = rd.getByte();
			string title = rd.getString();
			byte readState = rd.getByte();
			long sendTime = rd.getLong();
			
			MailData mailData = new MailData();
			mailData.type = (StateData.MailType)type;
			mailData.commitTime = sendTime;
			mailData.id = id;
			mailData.state = (StateData.MailState)readState;
			mailData.title = title;
			
			for(int j = 0;j < oldList.Count;j++)
			{
				MailData oldData = oldList[j];
				if(oldData.id == mailData.id)
				{
					mailData.attachmentList = oldData.attachmentList;
					mailData.content = oldData.content;
					mailData.money = oldData.money;
					mailData.gold = oldData.gold;
					mailData.bangMoney = oldData.bangMoney;
					mailData.bangGold = oldData.bangGold;
					mailData.senderId = oldData.senderId;
					mailData.senderName = oldData.senderName;
					break;
				}
			}
			
			if(mailData.state == StateData.MailState.NEW)
			{
				haveNewMail = true;
			}
			
			NetData.player.mailList.Add(mailData);
		}
		
		if(haveNewMail != NetData.player.haveNewMail)
		{
			NetData.player.haveNewMail = haveNewMail;
			UIManager.AddMessage(UIManager.UIEvent.MailSmall,0,0,null);
		}
		UIManager.AddMessage(UIManager.UIEvent.MailList_Refresh,0,0,null);
	}
	
	/// <summary>
	/// Fills the viewed mail's sender, content and state. If the state is READED_GETED, money and
	/// attachments are cleared and no more fields are read; otherwise money and the attachment list
	/// follow. The new-mail check sees each mail's state as it was before this message updates it.
	/// </summary>
	public void Set_Mail_View(ReceiveParse rd)
	{
		bool haveNewMail = false;
		
		int id = rd.getInt();
		for(int i = 0;i < NetData.player.mailList.Count;i++)
		{
			MailData data = NetData.player.mailList[i];
			if(data.state == StateData.MailState.NEW)
			{
				haveNewMail = true;
			}
			if(id == data.id)
			{
				int senderID = rd.getInt();
				data.senderId = senderID;
				string senderName = rd.getString();
				data.senderName = senderName;
				
				string content = rd.getString();	
				data.content = content;
				
				byte readState = rd.getByte();
				data.state = (StateData.MailState)readState;
				
				if(data.state == StateData.MailState.READED_GETED)
				{
					data.money = 0;
					data.gold = 0;
					data.bangGold = 0;
					data.bangMoney = 0;
					data.attachmentList.Clear();
				}
				else
				{
					int money = rd.getInt();
					data.money = money;
					int gold = rd.getInt();
					data.gold = gold;
					int bangMoney = rd.getInt();
					data.bangMoney = bangMoney;
					int bangGold = rd.getInt();
					data.bangGold = bangGold;
					data.attachmentList.Clear();
					
					byte num = rd.getByte();
					for(int j = 0;j < num;j++)
					{
						byte attachmentType = rd.getByte();
						int attachmentID = rd.getInt();
						int attachmentTemplateID = rd.getInt();
						int attachmentNum = rd.getInt();
						byte attachmaentQuality = rd.getByte();
						
						StateData.sMailAttachment attachment;
						attachment = new StateData.sMailAttachment();
						attachment.num = attachmentNum;
						attachment.objId = attachmentID;
						attachment.templateId = attachmentTemplateID;
						attachment.quality = (StateData.Quality)attachmaentQuality;
						data.attachmentList.Add(attachment);
					}
				}
				
				UIManager.AddMessage(UIManager.UIEvent.MailList_Info,0,0,data);
			}
		}
		if(haveNewMail != NetData.player.haveNewMail)
		{
			NetData.player.haveNewMail = haveNewMail;
			UIManager.AddMessage(UIManager.UIEvent.MailSmall,0,0,null);
		}
	}
	
	/// <summary>
	/// Stores the mail's new state; READED_GETED also clears its money and attachments. An unknown
	/// ID reads nothing more.
	/// </summary>
	public void Set_Mail_Rec(ReceiveParse rd)
	{
		int id = rd.getInt();
		for(int i = 0;i < NetData.player.mailList.Count;i++)
		{
			MailData mailData = NetData.player.mailList[i];
			if(id == mailData.id)
			{
				byte readState = rd.getByte();
				mailData.state = (StateData.MailState)readState;
				if(readState == (byte)StateData.MailState.READED_GETED)
				{
					mailData.gold = 0;
					mailData.money = 0;
					mailData.bangMoney = 0;
					mailData.bangGold = 0;
					mailData.attachmentList.Clear();
				}
				
				UIManager.AddMessage(UIManager.UIEvent.MailList_Info,0,0, mailData);
				break;
			}
		}
	}
	#endregion
	
	#region 好友
	/// <summary>
	/// Each request opens its own friend message box with the sender's ID and name.
	/// </summary>
	public void Set_Friend_Request(ReceiveParse rd)
	{
		byte count = rd.getByte();
		for(int i = 0; i < count; i++)
		{
			int nPlayerId = rd.getInt();
			string sPlayerName = rd.getString();
			UIManager.AddMessage(UIManager.UIEvent.Friend_MessageBox, nPlayerId, 0, sPlayerName);
		}
	}
	
	/// <summary>
	/// Each record removes the friend first. operate 1 or 2 adds the friend back with the new data,
	/// and other values leave it removed. Only operate 1 with an online state announces that the
	/// friend came online.
	/// </summary>
	public void Set_Friend_Info(ReceiveParse rd)
	{
		byte operate = rd.getByte();
		byte count = rd.getByte();
		for(int i = 0; i < count; i++)
		{
			int Id = rd.getInt();
			int nPlayerId = rd.getInt();
			string sPlayerName = rd.getString();
			int nGuildId = rd.getInt();
			byte bOnline = rd.getByte();
			byte bLevel = rd.getByte();
			byte nOc = rd.getByte();
			StateData.pFriend FriendTemp;
			FriendTemp = new StateData.pFriend();
			FriendTemp.nPlayerId = nPlayerId;
	        FriendTemp.sPlayerName = sPlayerName;
	        FriendTemp.guildId = nGuildId;
	        FriendTemp.online = (StateData.requestType)bOnline;
	        FriendTemp.bLevel = bLevel;
	        FriendTemp.oc = (StateData.ocType)nOc;
			
			if(NetData.player.friend.ContainsKey(nPlayerId))
			{
				NetData.player.friend.Remove(nPlayerId);
			}
			
			
			if(operate == 1 || operate == 2)
			{
				if(operate == 1 && FriendTemp.online == StateData.requestType.OK)
				{
					LBTool.ShowSystemInfo(StateData.ChannelType.System,string.Format("好友 {0} 上线！","[00A0EE]" + sPlayerName + "[-]"));
				}
				NetData.player.friend.Add(nPlayerId, FriendTemp);
			}
		}
		UIManager.AddMessage(UIManager.UIEvent.Refresh_FriendInfo, 0, 0, null);
	}
	
	/// <summary>
	/// Updates only a friend already in the list, writing the changed entry back and announcing
	/// online or offline; an unknown ID does nothing.
	/// </summary>
	public void SetFriendLineState(ReceiveParse rd)
	{
		int nPlayerId = rd.getInt();
		byte online = rd.getByte();
		foreach(int id in NetData.player.friend.Keys)
		{
			if(id == nPlayerId)
			{
				StateData.pFriend FriendTemp = NetData.player.friend[id];
				FriendTemp.online = (StateData.requestType)online;
				NetData.player.friend[id] = FriendTemp;
				string info = string.Empty;
				if(FriendTemp.online == StateData.requestType.OK)
				{
					info = string.Format("好友 {0} 上线！","[00A0EE]" + FriendTemp.sPlayerName + "[-]");
				}else
				{
					info = string.Format("好友 {0} 下线！","[00A0EE]" + FriendTemp.sPlayerName + "[-]");
				}
				LBTool.ShowSystemInfo(StateData.ChannelType.System,info);
				UIManager.AddMessage(UIManager.UIEvent.Refresh_FriendInfo, 0, 0, null);
				break;
			}
		}
	}
	#endregion
	
	/// <summary>
	/// Stores the new state only for players already in NetData.PD.
	/// </summary>
	public void Player_State(ReceiveParse rd)
	{
		int nPlayerId = rd.getInt();
		byte ps = rd.getByte();
		if(NetData.PD.ContainsKey(nPlayerId))
		{
			NetData.PD[nPlayerId].state = (StateData.pState)ps;
		}
	}
	
	#region 交易
	/// <summary>
	/// Stores the ID of the player who asked to trade.
	/// </summary>
	public void Set_Transaction_Request(ReceiveParse rd)
	{
		int nPlayerId = rd.getInt();
		NetData.player.nTransactionPlayerId = nPlayerId;
	}
	#endregion
	
	#region 公会
	/// <summary>
	/// Overwrites the local guild summary with the values from the packet and posts Guild_Info.
	/// </summary>
	public void Set_Guild_View(ReceiveParse rd)
	{
		int guildID = rd.getInt();
		string guildName = rd.getString();
		short lv = rd.getShort();
		int guildNum = rd.getInt();
		int exp = rd.getInt();
		string notice = rd.getString();
		
		NetData.player.guild.exp = exp;
		NetData.player.guild.id = guildID;
		NetData.player.guild.level = lv;
		NetData.player.guild.name = guildName;
		NetData.player.guild.notice = notice;
		NetData.player.guild.num = guildNum;
		
		UIManager.AddMessage(UIManager.UIEvent.Guild_Info, 0, 0, null);
	}
	/// <summary>
	/// type 1 clears all guild data. 2 adds a joining member, and also reads the guild ID and name
	/// when that member is the local player. 3 removes a member who left or was kicked, or clears
	/// everything when it is the local player. 4 sets a job, 5 online state, 6 level and 7 notice;
	/// 8 confirms creation.
	/// </summary>
	public void Set_Guild_Notice(ReceiveParse rd)
	{
		byte type = rd.getByte();
		if(type == 1)
		{
			NetData.player.guild = new GuildData();
			NetData.player.GuildAskList.Clear();
			NetData.player.GuildEventList.Clear();
			NetData.player.GuildMemberList.Clear();
			
			LBTool.ShowSystemInfo(StateData.ChannelType.Guild,"公会已解散。");
			UIManager.AddMessage(UIManager.UIEvent.Guild_Message, type, 0, null);
		}
		else if(type == 2)
		{
			int id = rd.getInt();
			// A member already in the list skips the rest of the packet and posts nothing.
			if(!NetData.player.GuildMemberList.ContainsKey(id))
			{
				StateData.gGuildMember member;
				member = new StateData.gGuildMember();
				string name = rd.getString();
				StateData.ocType oc = (StateData.ocType)rd.getByte();
				byte level = rd.getByte();
				bool isOnline = rd.getByte() == 1 ? true : false;
				member.memberId = id;
				member.memberName = name;
				member.oc = oc;
				member.level = level;
				member.online = isOnline;
				member.devote = 0;
				member.todayDevote = 0;
				member.lastOnlineTime = 0;
				member.job = StateData.GuildJob.HuiYuan;
				NetData.player.GuildMemberList.Add(id,member);
				
				if(id == NetData.player.roleID)
				{
					int guildID = rd.getInt();
					string guildName = rd.getString();
					
					NetData.player.guild.id = guildID;
					NetData.player.guild.name = guildName;
					NetData.player.guild.job = StateData.GuildJob.HuiYuan;
					
					string str = string.Format("您加入公会 {0} 。","[00FF00]" + guildName + "[-]");
					LBTool.ShowSystemInfo(StateData.ChannelType.Guild,str);
				}
				else
				{
					string str = string.Format("{0} 加入公会。","[00A0EE]" + name + "[-]");
					LBTool.ShowSystemInfo(StateData.ChannelType.Guild,str);
				}
				
				UIManager.AddMessage(UIManager.UIEvent.Guild_Message, type, id, null);
			}
		}
		else if(type == 3)
		{
			byte who = rd.getByte();
			int id = rd.getInt();
			string name = rd.getString();
			
			if(id == NetData.player.roleID)
			{
				NetData.player.guild = new GuildData();
				NetData.player.GuildAskList.Clear();
				NetData.player.GuildEventList.Clear();
				NetData.player.GuildMemberList.Clear();
				
				LBTool.ShowSystemInfo(StateData.ChannelType.Guild,"您已离开公会。");
			}
			else
			{
				if(NetData.player.GuildMemberList.ContainsKey(id))
				{
					NetData.player.GuildMemberList.Remove(id);
				}
				
				string str = string.Empty;
				if(who == 1)
				{
					str = string.Format("{0} 离开公会。","[00A0EE]" + name + "[-]");
				}
				else if(who == 2)
				{
					str = string.Format("{0} 被踢出公会。","[00A0EE]" + name + "[-]");
				}
				LBTool.ShowSystemInfo(StateData.ChannelType.Guild,str);
			}
			
			UIManager.AddMessage(UIManager.UIEvent.Guild_Message, type, id, null);
		}
		else if(type == 4)
		{
			int id = rd.getInt();
			string name = rd.getString();
			StateData.GuildJob job = (StateData.GuildJob)rd.getByte();
			
			// Only one HuiZhang is kept: appointing one first demotes the current holder to
			// HuiYuan.
			if(job == StateData.GuildJob.HuiZhang)
			{
				int HuiZhongID = 0;
				foreach(KeyValuePair<int,StateData.gGuildMember> member in NetData.player.GuildMemberList)
				{
					if(member.Value.job == StateData.GuildJob.HuiZhang)
					{
						HuiZhongID = member.Key;
						break;
					}
				}
				if(HuiZhongID != 0)
				{
					StateData.gGuildMember member = NetData.player.GuildMemberList[HuiZhongID];
					member.job = StateData.GuildJob.HuiYuan;
					// Members are written back by removing and re-adding the entry.
					NetData.player.GuildMemberList.Remove(HuiZhongID);
					NetData.player.GuildMemberList.Add(HuiZhongID,member);
				}
			}
			
			if(id == NetData.player.roleID)
			{
				NetData.player.guild.job = job;
			}
			
			if(NetData.player.GuildMemberList.ContainsKey(id))
			{
				StateData.gGuildMember member = NetData.player.GuildMemberList[id];
				member.job = job;
				NetData.player.GuildMemberList.Remove(id);
				NetData.player.GuildMemberList.Add(id,member);
			}
			
			string str = string.Format("{0} 被任命为 {1}。", "[00A0EE]" + name + "[-]", "[00FF00]" + LBTool.GetGuildJob(job) + "[-]");
			LBTool.ShowSystemInfo(StateData.ChannelType.Guild,str);
			
			UIManager.AddMessage(UIManager.UIEvent.Guild_Message, type, id, null);
		}
		else if(type == 5)
		{
			int id = rd.getInt();
			string name = rd.getString();
			byte state = rd.getByte();
			if(NetData.player.GuildMemberList.ContainsKey(id))
			{
				StateData.gGuildMember member = NetData.player.GuildMemberList[id];
				member.online = state == 0 ? false : true;
				// Going offline records the current time in milliseconds; coming online resets it
				// to 0.
				member.lastOnlineTime = state == 0 ? LBTool.GetMilliseconds(DateTime.Now) : 0;
				NetData.player.GuildMemberList.Remove(id);
				NetData.player.GuildMemberList.Add(id,member);
			}
			
			string str = string.Empty;
			if(state == 0)
			{
				str = string.Format("公会成员 {0} 下线。", "[00A0EE]" + name + "[-]");
			}else
			{
				str = string.Format("公会成员 {0} 上线。", "[00A0EE]" + name + "[-]");
			}
			LBTool.ShowSystemInfo(StateData.ChannelType.Guild,str);			
			
			UIManager.AddMessage(UIManager.UIEvent.Guild_Message, type, 0, null);
		}
		else if(type == 6)
		{
			short lv = rd.getShort();
			
			string str = string.Format("公会等级提升到 {0}级。","[00FF00]" + lv + "[-]");
			NetData.player.guild.level = lv;
			
			LBTool.ShowSystemInfo(StateData.ChannelType.Guild,str);
			UIManager.AddMessage(UIManager.UIEvent.Guild_Message, type, 0, null);
		}
		else if(type == 7)
		{
			string notice = rd.getString();
			
			string str = string.Format("公会公告被修改为：\n{0}","[00FF00]" + notice + "[-]");
			NetData.player.guild.notice = notice;
			
			LBTool.ShowSystemInfo(StateData.ChannelType.Guild,str);
			UIManager.AddMessage(UIManager.UIEvent.Guild_Message, type, 0, null);
		}
		else if(type == 8)
		{
			int id = rd.getInt();
			string name = rd.getString();
			StateData.GuildJob job = (StateData.GuildJob)rd.getByte();
			// Creation is confirmed only when both the ID and the name match the local player.
			if(id == NetData.player.roleID && name.Equals(NetData.player.name))
			{
				NetData.player.guild.job = job;

				string str = string.Format("成功创建公会 {0} 。", "[00FF00]" + NetData.player.guild.name + "[-]");
				LBTool.ShowSystemInfo(StateData.ChannelType.Guild,str);
				UIManager.AddMessage(UIManager.UIEvent.Guild_Message, type, 0, null);
			}
		}
	}
	/// <summary>
	/// Replaces the guild list; for a repeated guild ID the first entry is kept.
	/// </summary>
	public void Set_Guild_List(ReceiveParse rd)
	{
		NetData.player.GuildList.Clear();
		short count = rd.getShort();
		
		for(int i = 0;i < count;i++)
		{
			int guildID = rd.getInt();
			string guildName = rd.getString();
			int iconID = rd.getInt();
			short guildLV = rd.getShort();
			int guilderID = rd.getInt();
			string guilderName = rd.getString();
			int guildMemberNum = rd.getInt();
			byte isSend = rd.getByte();
			
			GuildData temp = new GuildData();
			temp.guilderId = guilderID;
			temp.guilderName = guilderName;
			temp.icon = iconID;
			temp.id = guildID;
			temp.level = guildLV;
			temp.name= guildName;
			temp.num = guildMemberNum;
			temp.isSend = isSend == 1 ? true : false;
			
			if(!NetData.player.GuildList.ContainsKey(guildID))
			{
				NetData.player.GuildList.Add(guildID,temp);
			}
		}
		UIManager.AddMessage(UIManager.UIEvent.GuildList_Refresh, 0, 0, null);
	}
	/// <summary>
	/// isInit 1 clears the list and then adds, 2 adds and 3 removes; duplicate IDs are ignored when
	/// adding.
	/// </summary>
	public void Set_Guild_Request_List(ReceiveParse rd)
	{
		byte isInit = rd.getByte();
		if(isInit == 1)
		{
			NetData.player.GuildAskList.Clear();
		}
		
		byte count = rd.getByte();
		for(int i = 0;i < count;i++)
		{
			int id = rd.getInt();
			string name = rd.getString();
			short level = rd.getShort();
			byte oc = rd.getByte();
			
			StateData.gGuildRequest temp;
			temp = new StateData.gGuildRequest();
			temp.level = level;
			temp.oc = (StateData.ocType)oc;
			temp.requestId = id;
			temp.requestName = name;
			
			if(isInit == 2 || isInit == 1)
			{
				if(!NetData.player.GuildAskList.ContainsKey(id))
				{
					NetData.player.GuildAskList.Add(id,temp);
				}
			}
			else if(isInit == 3)
			{
				if(NetData.player.GuildAskList.ContainsKey(id))
				{
					NetData.player.GuildAskList.Remove(id);
				}
			}
		}
		UIManager.AddMessage(UIManager.UIEvent.Guild_AskRefresh, 0, 0, null);
	}
	
	/// <summary>
	/// Types 1 to 3 carry a name and types 4 and 5 a short; other types carry no parameter. A time
	/// follows every event. Type 5 and unlisted types are stored with empty text.
	/// </summary>
	public void Set_Guild_Event_List(ReceiveParse rd)
	{
		NetData.player.GuildEventList.Clear();
		
		byte count = rd.getByte();
		for(int i = 0;i < count;i++)
		{
			string str = string.Empty;
			byte type = rd.getByte();
			if(type == 1 || type == 2 || type == 3)
			{
				string param = rd.getString();
				if(type == 1)
				{
					str = string.Format("{0} 加入公会。", "[00A0EE]" + param + "[-]");
				}else if(type == 2)
				{
					str = string.Format("{0} 离开公会。", "[00A0EE]" + param + "[-]");
				}else if(type == 3)
				{
					str = string.Format("{0} 被踢出公会。", "[00A0EE]" + param + "[-]");
				}
			}
			else if(type == 4 || type == 5)
			{
				int param = rd.getShort();
				if(type == 4)
				{
					str = string.Format("公会等级提升到 {0}级。", "[00FF00]" + param + "[-]");
				}
				else if(type == 5)
				{
				}
			}
			long time = rd.getLong();
			
			KeyValuePair<long,string> note = new KeyValuePair<long, string>(time,str);
			NetData.player.GuildEventList.Add(note);
		}
		UIManager.AddMessage(UIManager.UIEvent.Guild_EventRefresh, 0, 0, null);
	}
	
	/// <summary>
	/// The invite text is built here and sent with the inviter's ID in the first int argument.
	/// </summary>
	public void Set_Guild_Invite_Broadcast(ReceiveParse rd)
	{
		int id = rd.getInt();
		string name = rd.getString();
		string guildName = rd.getString();
		short guildLV = rd.getShort();
		
		string notice = string.Format("[00A0EE]{0}[-] 邀请你加入 [00FF00]{1} {2}级[-] 公会，是否加入？", name, guildName, guildLV);
		UIManager.AddMessage(UIManager.UIEvent.Guild_Invite, id, 0, notice);
	}
	
	/// <summary>
	/// Replaces the member list; for a repeated member ID the first entry is kept.
	/// </summary>
	public void Set_Guild_Member_List(ReceiveParse rd)
	{
		NetData.player.GuildMemberList.Clear();
		short count = rd.getShort();
		for(int i = 0;i < count;i++)
		{
			int id = rd.getInt();
			string name = rd.getString();
			byte job = rd.getByte();
			byte oc = rd.getByte();
			byte level = rd.getByte();
			byte online = rd.getByte();
			int todayDevote = rd.getInt();
			int devote = rd.getInt();
			long lastOnlineTime = rd.getLong();
			
			StateData.gGuildMember temp;
			temp = new StateData.gGuildMember();
			temp.devote = devote;
			temp.lastOnlineTime = lastOnlineTime;
			temp.level = level;
			temp.memberId = id;
			temp.memberName = name;
			temp.online = online == 1 ? true : false;
			temp.oc = (StateData.ocType)oc;
			temp.todayDevote = todayDevote;
			temp.job = (StateData.GuildJob)job;
			if(!NetData.player.GuildMemberList.ContainsKey(id))
			{
				NetData.player.GuildMemberList.Add(id,temp);
			}
		}
		UIManager.AddMessage(UIManager.UIEvent.Guild_MemberRefresh, 0, 0, null);
	}
	#endregion
	
	#region 每日奖励
	
	/// <summary>
	/// rewardType and responseType choose the payload. In the online reward branches, each listed
	/// ID marks the matching onlineAward entry as received, and when onlineAward is null the rest
	/// of the packet is not read. The first of those branches also stores the time as onlineTime
	/// and posts RefreshTime only if an entry matched; the second always posts its refresh. The
	/// continuous-login branch marks the entry for the received day count.
	/// </summary>
	public void Receive_DailyReward(ReceiveParse rd)
	{
		byte rewardType = rd.getByte();
		byte responseType = rd.getByte();
		if(rewardType == 1)
		{
			if(responseType == 1)//连续登陆天数
			{
				short days = rd.getShort();
				MainViewPanel.RealContinuousLogCount = days;
			}
			else if(responseType == 2)//在线领取
			{
				if(XmlData.onlineAward == null)
				{
					return;
				}
				List<int> rewardList = new List<int>();
				bool isRefresh = false;
				long time = rd.getLong();
				
				// The long time is narrowed to int before it is stored.
				NetData.player.onlineTime = (int)time;
				byte count = rd.getByte();
				for(int i = 0; i < count; i ++) {
					int ID = rd.getInt();
					rewardList.Add(ID);
					foreach(int key in XmlData.onlineAward.Keys) {
						if(key.Equals(ID)) {
							XmlData.s_Award content = XmlData.onlineAward[key];
							content.bRecived = true;
							XmlData.onlineAward[key] = content;
							isRefresh=true;
							break;
						}
					}
				}
				if(isRefresh)
				{
					UIManager.AddMessage (UIManager.UIEvent.RefreshTime, 0, 0, null);
				}
				rewardList.Clear();
				rewardList = null;
			}
		}
		else if(rewardType == 2)
		{
			if(responseType == 1)//七日奖励
			{
				short count = rd.getShort();
				if(XmlData.continuousLoginAward.ContainsKey(count))
				{
					XmlData.s_Award temp = XmlData.continuousLoginAward[count];
					temp.bRecived = true;
					XmlData.continuousLoginAward[count] = temp;
				}
				UIManager.AddMessage(UIManager.UIEvent.ContinuesLoginReward_Refresh, 0, 0, null);
			}
			else if(responseType == 2)//在线领取
			{
				if(XmlData.onlineAward == null)
				{
					return;
				}
				List<int> rewardList = new List<int>();
				long time = rd.getLong();
				byte count = rd.getByte();
				for(int i = 0;i < count;i++)
				{
					int ID = rd.getInt();
					rewardList.Add(ID);
					foreach(int key in XmlData.onlineAward.Keys)
					{
						if(key.Equals(ID))
						{
							XmlData.s_Award temp = XmlData.onlineAward[key];
							temp.bRecived = true;
							XmlData.onlineAward[key] = temp;
							break;
						}
					}
				}
				rewardList.Clear();
				rewardList = null;
				UIManager.AddMessage(UIManager.UIEvent.OnlineTimeReward_Refresh, 0, 0, null);
			}
		}
	}
	#endregion
	
	#region 出售物品成功
	/// <summary>
	/// Static because it only posts the sell event and reads no packet fields.
	/// </summary>
	public static void Recive_SellSucceed()
	{
		UIManager.AddMessage(UIManager.UIEvent.Store_Sell_Succeed,0,0,null);
	}
	#endregion
    
	/// <summary>
	/// Writes one packet on the shared socket. Any exception, a null client before connecting
	/// included, is logged and shows a network error box; confirming that box sends the game back
	/// to Login through NetWorkResult.
	/// </summary>
	public static void Send (SendPackaging sp)
	{
		try
		{
			client.Send(sp.getSend());
		}catch(Exception e)
		{
			Debug.Log(e);
			// The box opens only when IsMessageBoxShow finds none under that key, so repeated
			// failures do not stack boxes.
			if(GameUIMessageBox.Instance.IsMessageBoxShow("NetWorkResult") == null)
			{
				GameUIMessageBox.Instance.ShowOKBox("网络连接异常", new GameUIOKBox.OkBoxResultHandler(NetWorkResult));
			}
		}
	}
	
	/// <summary>
	/// Switches the game state to Login when the network error box is confirmed.
	/// </summary>
	public static void NetWorkResult(GameUIOKBox box)
	{
		GControl.AddMessage(GControl.GEvent.GameState, 0, GControl.gameState.Login);
	}
	
	#region 主线进度刷新
	
	
	/// <summary>
	/// Sends the item ID as a single int under protocol 10701.
	/// </summary>
	public static void Send_TargetSystem_Refresh(int itemID)
	{
		SendPackaging sp = new SendPackaging(10701);
		sp.addInt(itemID);
		Send(sp);
	}
	#endregion
	
	#region 签到
	public static void Send_SignIn_Refresh()
	{
		SendPackaging sp = new SendPackaging(1601);
		Send(sp);
	}
	
	/// <summary>
	/// The position goes out as one byte.
	/// </summary>
	public static void Send_SignIn_Get(byte position)
	{
		SendPackaging sp = new SendPackaging(1602);
		sp.addByte(position);
		Send(sp);
	}
	#endregion
	
	#region 雇佣兵系统
	public static void Send_Lansquenet_List(int type)
	{
		SendPackaging sp = new SendPackaging(23001);
		sp.addByte((byte)type);
		Send(sp);
	}
	
	/// <summary>
	/// type and position are narrowed to bytes, so values over 255 keep only their low 8 bits;
	/// tempID is sent as an int.
	/// </summary>
	public static void Send_Lansquenet_Change(int type,int position,int tempID)
	{
		SendPackaging sp = new SendPackaging(23002);
		sp.addByte((byte)type);
		sp.addByte((byte)position);
		sp.addInt(tempID);
		Send(sp);
	}
	public static void Send_Lansquenet_Refresh()
	{
		SendPackaging sp = new SendPackaging(23003);
		Send(sp);
	}
	#endregion
	
	#region 拍卖
	/// <summary>
	/// Field order is item ID, currency byte, price.
	/// </summary>
	public static void Send_Auction_Sell(int id,StateData.MoneyType type,int price)
	{
		SendPackaging sp = new SendPackaging(19001);
		sp.addInt(id);
		sp.addByte((byte)type);
		sp.addInt(price);
		Send(sp);
	}
	public static void Send_Auction_SellList()
	{
		SendPackaging sp = new SendPackaging(19007);
		Send(sp);
	}
	
	public static void Send_Auction_CanelBuy(int auctionId)
	{
		SendPackaging sp = new SendPackaging(19006);
		sp.addInt(auctionId);
		Send(sp);
	}
	
	public static void Send_Auction_Buy(int auctionId)
	{
		SendPackaging sp = new SendPackaging(19002);
		sp.addInt(auctionId);
		Send(sp);
	}
	
	/// <summary>
	/// Sends the filters in a fixed order: the two type bytes, quality, level range, class,
	/// currency, item ID, page as a short, then the sort field and direction.
	/// </summary>
	public static void Send_Auction_Search(byte itemBType, byte itemSType, StateData.Quality itemQuality, byte minLevel, byte maxLevel, StateData.ocType playerClass, StateData.MoneyType moneyType, int itemId, short page,byte orderBy , byte orderType)
	{
		SendPackaging sp = new SendPackaging(19003);
		sp.addByte(itemBType);
		sp.addByte(itemSType);
		sp.addByte((byte)itemQuality);
		sp.addByte(minLevel);
		sp.addByte(maxLevel);
		sp.addByte((byte)playerClass);
		sp.addByte((byte)moneyType);
		sp.addInt(itemId);
		sp.addShort(page);
		sp.addByte(orderBy);
		sp.addByte(orderType);
		Send(sp);
	}
	#endregion
	
	#region 公会
	public static void Send_Guild_Creat(string name)
	{
		SendPackaging sp = new SendPackaging(15001);
		sp.addString(name);
		Send(sp);
	}
	
	public static void Send_Guild_View(int guildID, int type)
	{
		SendPackaging sp = new SendPackaging(15002);
		sp.addInt(guildID);
		sp.addByte((byte)type);
		Send(sp);
	}
	
	public static void Send_Guild_Opeation(byte type)
	{
		SendPackaging sp = new SendPackaging(15003);
		sp.addByte(type);
		Send(sp);
	}
	
	/// <summary>
	/// isApply is sent as 1 or 0 after the two IDs.
	/// </summary>
	public static void Send_Guild_Apply_Result(int guildID, int playerID, bool isApply)
	{
		SendPackaging sp = new SendPackaging(15006);
		sp.addInt(guildID);
		sp.addInt(playerID);
		sp.addByte(isApply==true?(byte)1:(byte)0);
		Send(sp);
	}
	
	public static void Send_Guild_Fix_Notice(string notice)
	{
		SendPackaging sp = new SendPackaging(15007);
		sp.addString(notice);
		Send(sp);
	}
	
	public static void Send_Guild_Kick(int playerID)
	{
		SendPackaging sp = new SendPackaging(15008);
		sp.addInt(playerID);
		Send(sp);
	}
	
	public static void Send_Guild_UpDown(int playerID, StateData.GuildJob job)
	{
		SendPackaging sp = new SendPackaging(15009);
		sp.addInt(playerID);
		sp.addByte((byte)job);
		Send(sp);
	}
	
	public static void Send_Guild_Invite(int playerID)
	{
		SendPackaging sp = new SendPackaging(15013);
		sp.addInt(playerID);
		Send(sp);
	}
	
	/// <summary>
	/// Unlike Send_Guild_Apply_Result, the flag byte goes before the guild ID.
	/// </summary>
	public static void Send_Guild_Invite_Result(int guildID, bool isApply)
	{
		SendPackaging sp = new SendPackaging(15014);
		sp.addByte(isApply==true?(byte)1:(byte)0);
		sp.addInt(guildID);
		Send(sp);
	}
	#endregion
	
	#region 宠物
	/// <summary>
	/// The battle site byte follows only for ASSIST, so the packet is one byte shorter for other
	/// states.
	/// </summary>
	public static void Send_Pet_State(int id, StateData.petState ps, byte battleSite = 0)
	{
		SendPackaging sp = new SendPackaging(3001);
		sp.addInt(id);
		sp.addByte((byte)ps);
		if (ps == StateData.petState.ASSIST)
		{
			sp.addByte(battleSite);
		}
		Send(sp);
	}
	
	public static void Send_Pet_SkillPick(int nPetId, byte position)
	{
		SendPackaging sp = new SendPackaging(3002);
		sp.addInt(nPetId);
		sp.addByte(position);
		Send(sp);
	}
	
	/// <summary>
	/// The three lists are read in parallel by index, so the other two must have at least
	/// eatTypeList.Count entries; the count is sent as one byte.
	/// </summary>
	public static void Send_Pet_QualityUp(int petID, List<byte> eatTypeList, List<int> targetIdList, List<int> targetCountList)
	{
		SendPackaging sp = new SendPackaging(3003);
		sp.addInt(petID);
		sp.addByte((byte)eatTypeList.Count);
		for (int i = 0; i < eatTypeList.Count; i++)
		{
			sp.addByte(eatTypeList[i]);
			sp.addInt(targetIdList[i]);
			sp.addInt(targetCountList[i]);
		}
		Send(sp);
	}
	
	public static void Send_Pet_QualityUp_Result(int petID, bool isSave)
	{
		SendPackaging sp = new SendPackaging(3004);
		sp.addInt(petID);
		sp.addByte(isSave == true ? (byte)1 : (byte)0);
		Send(sp);
	}
	
	public static void Send_Pet_Advance(int petID)
	{
		SendPackaging sp = new SendPackaging(3005);
		sp.addInt(petID);
		Send(sp);
	}
	
	public static void Send_Pet_Blood(int petID, int bloodID)
	{
		SendPackaging sp = new SendPackaging(3006);
		sp.addInt(petID);
		sp.addInt(bloodID);
		Send(sp);
	}
	
	/// <summary>
	/// isNormal is sent as 1 when true and 2 when false.
	/// </summary>
	public static void Send_Pet_Train(int petID, byte position, bool isNormal)
	{
		SendPackaging sp = new SendPackaging(3007);
		sp.addInt(petID);
		sp.addByte(position);
		sp.addByte(isNormal == true ? (byte)1 : (byte)2);
		Send(sp);
	}
	
	public static void Send_Pet_UpQuality(int petID)
	{
		SendPackaging sp = new SendPackaging(3016);
		sp.addInt(petID);
		Send(sp);
	}
	
	/// <summary>
	/// The pet ID follows only for PetSkill.
	/// </summary>
	public static void Send_Open_Grid(StateData.OpenGridType type, byte ifIndex, int petID)
	{
		SendPackaging sp = new SendPackaging(3008);
		sp.addByte((byte)type);
		sp.addByte(ifIndex);
		if(type == StateData.OpenGridType.PetSkill)
		{
			sp.addInt(petID);
		}
		Send(sp);
	}
	
	/// <summary>
	/// A count byte comes before the skill box IDs.
	/// </summary>
	public static void Send_Pet_SkillLearn(int petID, byte position, List<int> skillBoxIDList)
	{
		SendPackaging sp = new SendPackaging(3009);
		sp.addInt(petID);
		sp.addByte(position);
		sp.addByte((byte)skillBoxIDList.Count);
		for (int i = 0; i < skillBoxIDList.Count; i++)
		{
			sp.addInt(skillBoxIDList[i]);
		}
		Send(sp);
	}
	
	public static void Send_Pet_ExtractSkill()
	{
		SendPackaging sp = new SendPackaging(3010);
		Send(sp);
	}
	
	/// <summary>
	/// isSave is sent as 1 or 0 before the pet and skill IDs.
	/// </summary>
	public static void Send_Pet_ExtractSkill_Result(bool isSave, int petID, int skillID)
	{
		SendPackaging sp = new SendPackaging(3011);
		sp.addByte(isSave == true ? (byte)1 : (byte)0);
		sp.addInt(petID);
		sp.addInt(skillID);
		Send(sp);
	}
	
	public static void Send_Pet_TrainList()
	{
		SendPackaging sp = new SendPackaging(3012);
		Send(sp);
	}
	
	public static void Send_Pet_TrainQuick(byte position)
	{
		SendPackaging sp = new SendPackaging(3013);
		sp.addByte(position);
		Send(sp);
	}
	public static void Send_PetMap_Change(int petItemID)
	{
		SendPackaging sp = new SendPackaging(3017);
		sp.addInt(petItemID);
		Send(sp);
	}
	#endregion
	
	#region 物品使用
	/// <summary>
	/// Sends the item ID, the target's fighter type as a byte, then the target's ID.
	/// </summary>
	public static void Item_Use(int id, StateData.fighterType tt, int ttid)
	{
		SendPackaging sp = new SendPackaging(1020);
		sp.addInt(id);
		sp.addByte((byte)tt);
		sp.addInt(ttid);
		Send(sp);
	}
	#endregion
	
	#region 役魂
	/// <summary>
	/// Players send only the exp; pets send their ID before the exp.
	/// </summary>
	public static void Attribute_AddExp(StateData.fighterType type, int id, int exp)
	{
		SendPackaging sp = new SendPackaging(7002);
		sp.addByte((byte)type);
		switch(type)
		{
		case StateData.fighterType.PLAYER:
			{
				sp.addInt(exp);
			}break;
		case StateData.fighterType.PET:
			{
				sp.addInt(id);
				sp.addInt(exp);
			}break;
		}
		Send(sp);
	}
	#endregion
	
	#region 登陆服务器
	/// <summary>
	/// SocketResult sends this right after connecting, with the account ID as text.
	/// </summary>
	public static void Sever_LoginSever(string username,string about,byte avertWallow)
	{
		SendPackaging sp = new SendPackaging(1001);
		sp.addString(username);
		sp.addString(about);
		sp.addByte(avertWallow);
		Send(sp);
	}
	#endregion
	#region 创建角色
	/// <summary>
	/// The class byte is sent one below its enum value, so oc 1 goes out as 0; a 0 byte comes
	/// before it and another after it.
	/// </summary>
	public static void Sever_Create(string name, StateData.ocType oc)
	{
		SendPackaging sp = new SendPackaging(1003);
		sp.addString(name);
		sp.addByte(0);
		sp.addByte((byte)((byte)oc - 1));
		sp.addByte((byte)0);
		Send(sp);
	}
	#endregion
	#region 开始游戏
	public static void Sever_Play(int playerid)
	{
		SendPackaging sp = new SendPackaging(1004);
		sp.addInt(playerid);
		Send(sp);
	}
	#endregion
	#region 删除角色
	public static void Sever_Delete(StateData.fighterType ty, int playerid)
	{
		SendPackaging sp = new SendPackaging(1002);
		sp.addByte((byte)ty);
		sp.addInt(playerid);
		Send(sp);
	}

	#endregion
	#region 移动
	/// <summary>
	/// Coordinates are sent as ints in hundredths and truncated: an x of 12.345 goes out as 1234,
	/// which the receive handlers scale back by 0.01.
	/// </summary>
	public static void Logic_Move(Vector3 position)
	{
		SendPackaging sp = new SendPackaging(1011);
		sp.addInt((int)(position.x * 100));
		sp.addInt((int)(position.y * 100));
		sp.addInt((int)(position.z * 100));
		Send(sp);
	}
    #endregion
    #region 物品
	/// <summary>
	/// Sends the source space, the slot as a short and the destination space.
	/// </summary>
	public static void Item_Move(StateData.spaceType ot, short site, StateData.spaceType dt)
    {
        SendPackaging sp = new SendPackaging(1030);
        sp.addByte((byte)ot);
        sp.addShort(site);
        sp.addByte((byte)dt);
        Send(sp);
    }

    public static void Item_Split(int id, short num)
    {
        SendPackaging sp = new SendPackaging(1035);
        sp.addInt(id);
        sp.addShort(num);
        Send(sp);
    }

    public static void Item_Remove(int id, short num)
    {
        SendPackaging sp = new SendPackaging(1036);
        sp.addInt(id);
        Send(sp);
    }
	
	/// <summary>
	/// The space byte goes first, then merge as 1 or 0.
	/// </summary>
	public static void Item_Tidy(bool ismerge, byte PackageOrStorage = 2)
	{
		SendPackaging sp = new SendPackaging(1038);
		sp.addByte(PackageOrStorage);
		byte temp = ismerge == true ? (byte)1 : (byte)0;
		sp.addByte(temp);
		Send(sp);
	}
    #endregion

    #region 角色信息
    /// <summary>
    /// Asks for one player's details. Handlers call it whenever they create an entry for a player
    /// they did not know.
    /// </summary>
    public static void Attribute_AksShowInfor(int id)
    {
        SendPackaging sp = new SendPackaging(1006);
        sp.addInt(id);
        Send(sp);
    }
    #endregion

    #region 跳转地图
    public static void Transfer_Map(int id)
    {
        SendPackaging sp = new SendPackaging(1012);
        sp.addInt(id);
        Send(sp);
    }

    /// <summary>
    /// b 1 sends a gate transfer with the map ID, b 0 also adds the NPC ID, and any other value
    /// sends nothing.
    /// </summary>
    public static void Transfer_NpcOrGate(byte b, int nMapId, int nNpcId = 0)
    {
        SendPackaging sp = new SendPackaging(1015);
        if (b == 1)
        {                                                               //传送门传送
            sp.addByte(b);
            sp.addInt(nMapId);
            Send(sp);
        }
        else if (b == 0)
        {															   //npc传送
            sp.addByte(b);
            sp.addInt(nMapId);
            sp.addInt(nNpcId);
            Send(sp);
        }
    }
    #endregion
    #region 组队
	
	/// <summary>
	/// Both keys default to 0 and are always sent after the player ID.
	/// </summary>
	public static void Send_Team_Invite(int playerID, int key1 = 0, int key2 = 0)
	{
		SendPackaging sp = new SendPackaging(1202);
		sp.addInt(playerID);
		sp.addInt(key1);
		sp.addInt(key2);
		Send(sp);
	}
	
	public static void Team_Invite_Response(int playerID, StateData.requestType YesorNo)
	{
		SendPackaging sp = new SendPackaging(1203);
		sp.addInt(playerID);
		sp.addByte((byte)YesorNo);
		Send(sp);
	}

    public static void Send_Team_Request(int teamID)
    {
        SendPackaging sp = new SendPackaging(1200);
        sp.addInt(teamID);
        Send(sp);
    }

    public static void Team_Apply(int nId, StateData.requestType nResponse)
    {
        SendPackaging sp = new SendPackaging(1201);
        sp.addInt(nId);
        sp.addByte((byte)nResponse);
        Send(sp);
    }
    public static void Team_Leave()
    {
        SendPackaging sp = new SendPackaging(1204);
        Send(sp);
    }

    /// <summary>
    /// The player ID follows only for KickOut and Appoint.
    /// </summary>
    public static void Team_Permission(StateData.TeamPermission bType, int playerId)
    {
        SendPackaging sp = new SendPackaging(1205);
		sp.addByte((byte)bType);
        if (bType == StateData.TeamPermission.KickOut || bType == StateData.TeamPermission.Appoint)
        {
            sp.addInt(playerId);
        }	
        Send(sp);
    }

    /// <summary>
    /// Passes the inviter's ID and name to the invite prompt.
    /// </summary>
    public void Receive_Team_Invite(ReceiveParse rd)
    {
        int nId = rd.getInt();
		string sName = rd.getString();
        UIManager.AddMessage(UIManager.UIEvent.MainView_TeamInvite,nId, 0,sName);
    }
    #region 搜索组队
    public static void Team_Search(int key1, int key2)
    {
        SendPackaging sp = new SendPackaging(1207);
		sp.addInt(key1);
		sp.addInt(key2);
		Send(sp);
    }
	
	public static void Team_Create(int key1, int key2)
	{
		SendPackaging sp = new SendPackaging(1208);
		sp.addInt(key1);
		sp.addInt(key2);
		Send(sp);
	}
	
	/// <summary>
	/// Replaces the team list held by the GameUITeam_TeamList instance before posting
	/// TeamList_Search.
	/// </summary>
	public void Team_Seach_Result(ReceiveParse rd)
	{
		GameUITeam_TeamList.Instance.teamList.Clear();
		short count = rd.getShort();
		for(int i = 0;i < count;i++)
		{
			int id = rd.getInt();
			string name = rd.getString();
			byte num = rd.getByte();
			
			GameUITeam_TeamList.TeamInfo team;
			team = new GameUITeam_TeamList.TeamInfo();
			team.num = num;
			team.LeaderName = name;
			team.teamID = id;
			GameUITeam_TeamList.Instance.teamList.Add(team);
		}
		
		UIManager.AddMessage(UIManager.UIEvent.TeamList_Search, 0, 0, null);
	}
	
	/// <summary>
	/// Sent only while the local player is in a team, with value as 1 or 0.
	/// </summary>
	public static void Team_ChangeLeaderInfo(bool value)
	{
		if(NetData.player.teamID != 0)
		{
			SendPackaging sp = new SendPackaging(1211);
			sp.addInt(NetData.player.teamID);
			sp.addByte(value == true ? (byte)1 : (byte)0);
			Send(sp);
		}
	}
	public static void Team_Seach_Detail(int teamID)
	{
		SendPackaging sp = new SendPackaging(1209);
		sp.addInt(teamID);
		Send(sp);
	}
	
	public static void Team_Hook(StateData.TeamState ts)
	{
		SendPackaging sp = new SendPackaging(1212);
		sp.addByte((byte)ts);
		Send(sp);
	}
	
	public static void Team_Choose_Result(int id ,int state)
	{
		SendPackaging sp = new SendPackaging(1213);
		sp.addInt(id);
		sp.addByte((byte)state);
		Send(sp);
	}
	
	public static void Team_Back()
	{
		SendPackaging sp = new SendPackaging(1214);
		Send(sp);
	}
	
	public static void Team_BackApply(StateData.requestType agree,int memberID)
	{
		SendPackaging sp = new SendPackaging(1215);
		sp.addByte((byte)agree);
		sp.addInt(memberID);
		Send(sp);
	}
	
	public static void MercenaryQuest_GetReward()
	{
		SendPackaging sp = new SendPackaging(1091);
		Send(sp);
	}
	
	public static void MercenaryQuest_RefreshQuestList()
	{
		SendPackaging sp = new SendPackaging(1092);
		Send(sp);
	}
	
	/// <summary>
	/// This method and MercenaryQuest_AutoFinishTimeup both use protocol 1094; the trailing byte is
	/// 1 here and 0 there.
	/// </summary>
	public static void MercenaryQuest_QuickFinish(int id)
	{
		SendPackaging sp = new SendPackaging(1094);
		sp.addInt(id);
		sp.addByte(1);
		Send(sp);
	}
	
	public static void MercenaryQuest_AutoFinishTimeup(int id)
	{
		SendPackaging sp = new SendPackaging(1094);
		sp.addInt(id);
		sp.addByte(0);
		Send(sp);
	}
	
	
	/// <summary>
	/// Replaces the member details held by the GameUITeam_TeamList instance.
	/// </summary>
	public void Team_Seach_Detail(ReceiveParse rd)
	{
		GameUITeam_TeamList.Instance.team.Clear();
		byte count = rd.getByte();
		for(int i = 0;i < count;i++)
		{
			int id = rd.getInt();
			string name = rd.getString();
			StateData.ocType oc = (StateData.ocType)rd.getByte();
			byte lv = rd.getByte();
			
			GameUITeam_TeamList.TeamDetail team;
			team = new GameUITeam_TeamList.TeamDetail();
			team.id = id;
			team.name = name;
			team.oc = oc;
			team.level = lv;
			GameUITeam_TeamList.Instance.team.Add(team);
		}
		UIManager.AddMessage(UIManager.UIEvent.TeamList_Detail, 0, 0, null);
	}
	/// <summary>
	/// result 0 adds the applicant. 1 means the list already holds more than ChooseMaxNum entries,
	/// and 2 means the ID is already listed. The applicant is sent to the UI in every case.
	/// </summary>
	public void Team_Apply_Add(ReceiveParse rd)
	{
		int id = rd.getInt();
		string name = rd.getString();
		StateData.ocType oc = (StateData.ocType)rd.getByte();
		byte lv = rd.getByte();
		int power = rd.getInt();
		
		StateData.pChooseList temp;
		temp = new StateData.pChooseList();
		temp.id = id;
		temp.name = name;
		temp.oc = oc;
		temp.lv = lv;
		temp.power = power;
		
		int result = 0;
		
		if(NetData.player.TeamChooseList.Count > GameUITeam_ChooseList.ChooseMaxNum)
		{
			result = 1;
		}
		else
		{
			bool alreadyListed = false;
			foreach(StateData.pChooseList other in NetData.player.TeamChooseList)
			{
				if(other.id == temp.id)
				{
					alreadyListed = true;
					result = 2;
					break;
				}
			}
			if(!alreadyListed)
			{
				NetData.player.TeamChooseList.Add(temp);
			}
		}
		UIManager.AddMessage(UIManager.UIEvent.TeamChoose_Choose, result, 0, temp);
	}
	#endregion
    #endregion
	
	#region 队伍
	
	/// <summary>
	/// Removes the role from that team's NetData.TD list and renumbers teamPoint of the remaining
	/// members by position: in [A, B, C], B leaving moves C to point 1. For the local player's team
	/// it announces the leave or kick, and it clears all team data if the local player left or
	/// drops just that member otherwise.
	/// </summary>
	public void Team_Leave(ReceiveParse rd)
	{
		int teamID = rd.getInt();
		int roleID = rd.getInt();
		StateData.TeamLeave state = (StateData.TeamLeave)rd.getByte();
		
		if(NetData.TD.ContainsKey(teamID))
		{
			NetData.TD[teamID].Remove(roleID);
			for(int i = 0;i < NetData.TD[teamID].Count;i++)
			{
				if(NetData.player.roleID == NetData.TD[teamID][i])
				{
					NetData.player.teamPoint = i;
				}
				else
				{
					if(NetData.PD.ContainsKey(NetData.TD[teamID][i]))
						NetData.PD[NetData.TD[teamID][i]].teamPoint = i;
				}
			}
		}


		if(NetData.player.teamID == teamID)
		{
			if(state == StateData.TeamLeave.KickOut)
			{
				if(roleID == NetData.player.roleID)
				{
					LBTool.ShowSystemInfo(StateData.ChannelType.System,"您被踢出队伍。");
				}
				else
				{
					// The member's name is read from teamDetails, so the member must still be
					// listed there when the message arrives.
					LBTool.ShowSystemInfo(StateData.ChannelType.System,string.Format("队员 {0} 被踢出队伍。","[00A0EE]" + NetData.player.teamDetails[roleID].name + "[-]"));
				}
			}
			else if(state == StateData.TeamLeave.Leave)
			{
				if(roleID == NetData.player.roleID)
				{
					LBTool.ShowSystemInfo(StateData.ChannelType.System,"您已离开队伍。");
				}
				else
				{
					LBTool.ShowSystemInfo(StateData.ChannelType.System,string.Format("队员 {0} 离开队伍。","[00A0EE]" + NetData.player.teamDetails[roleID].name + "[-]"));
				}
			}
			
			if(roleID == NetData.player.roleID)
			{
				NetData.player.teamID = 0;
				NetData.player.teamPoint = 0;
				NetData.player.teamDetails.Clear();
				NetData.player.teamMember.Clear();
			}
			else
			{
				if(NetData.player.teamMember.Contains(roleID))
				{
					NetData.player.teamMember.Remove(roleID);
					NetData.player.teamDetails.Remove(roleID);
				}
			}
			UIManager.AddMessage(UIManager.UIEvent.Team_RefreshList, 0, 0, null);
			GControl.AddMessage(GControl.GEvent.PlayerState, roleID, StateData.pState.NORMAL);
		}
		// A known PD entry for the role loses its team link whether or not it was in the local
		// player's team.
		if(NetData.PD.ContainsKey(roleID))
		{
			NetData.PD[roleID].teamID = 0;
			NetData.PD[roleID].teamPoint = 0;
		}
	}
	
	/// <summary>
	/// Describes another team's member list. A count of 0 unlinks every listed member and drops the
	/// team. Otherwise the list is replaced, and each member gets the teamID and its index as
	/// teamPoint. Unknown members are created at the first member's position, so the first listed
	/// member must already be in NetData.PD.
	/// </summary>
	public void Set_Team_OtherInfo(ReceiveParse rd)
	{
		int teamID = rd.getInt();
		byte count = rd.getByte();
		if(!NetData.TD.ContainsKey(teamID))
		{
			NetData.TD.Add(teamID,new List<int>());
		}
		if(count == 0)
		{
			for(int i = 0;i < NetData.TD[teamID].Count;i++)
			{
				if(NetData.PD.ContainsKey(NetData.TD[teamID][i]))
				{
					NetData.PD[NetData.TD[teamID][i]].teamID = 0;
					NetData.PD[NetData.TD[teamID][i]].teamPoint = 0;
				}
			}
			NetData.TD.Remove(teamID);
		}
		else
		{
			List<int> temp = new List<int>();
			for(int i = 0;i < count;i++)
			{
				int id = rd.getInt();
				temp.Add(id);
				if(NetData.PD.ContainsKey(id))
				{
					NetData.PD[id].teamID = teamID;
					NetData.PD[id].teamPoint = i;
				}
				else
				{
					
					PlayerSData sd = new PlayerSData();
					sd.lastPosition = NetData.PD[temp[0]].lastPosition;
					sd.teamID = teamID;
					sd.teamPoint = i;
					NetData.PD.Add(id,sd);
					InstanceManager.AddInstance(StateData.gameType.ROLE, id, "???", StateData.instanceState.NORMAL);
					Attribute_AksShowInfor(id);
				}
			}			
			NetData.TD[teamID] = temp;
		}
	}
	
	/// <summary>
	/// Full state of the local player's team; keys and the open flag are stored first. If the
	/// player is already in a team, a count of 0 dissolves it and unlinks its members; if not, team
	/// data is reset before members are read. A member record carries hp, mp, level, map and
	/// position only when its state is not Downline.
	/// </summary>
	public void Set_Team_Info(ReceiveParse rd)
	{
		int teamID = rd.getInt();
		byte isOpen = rd.getByte();
		int key1 = rd.getInt();
		int key2 = rd.getInt();
		byte count = rd.getByte();
		
		NetData.player.teamKey1 = key1;
		NetData.player.teamKey2 = key2;
		
		List<int> TeamMember = new List<int>();
		
		if(isOpen == 0)
		{
			NetData.player.teamOpen = false;
		}
		else
		{
			NetData.player.teamOpen = true;
		}
		if(NetData.player.teamID != 0)
		{
			if(count == 0)
			{
				LBTool.ShowSystemInfo(StateData.ChannelType.System,"队伍已解散。");
				NetData.player.teamID = 0;
				NetData.player.teamPoint = 0;
				NetData.player.teamDetails.Clear();
				for(int i = 0;i < NetData.player.teamMember.Count;i++)
				{
					if(NetData.PD.ContainsKey(NetData.player.teamMember[i]))
					{
						NetData.PD[NetData.player.teamMember[i]].teamID = 0;
						NetData.PD[NetData.player.teamMember[i]].teamPoint = 0;
					}
				}
				NetData.player.teamMember.Clear();

				if(NetData.TD.ContainsKey(teamID))
				{
					NetData.TD.Remove(teamID);
				}
			}
		}
		else
		{
			LBTool.ShowSystemInfo(StateData.ChannelType.System,"您已加入队伍。");
            NetData.player.teamID = 0;
			NetData.player.teamDetails.Clear();
			NetData.player.teamMember.Clear();
		}
		
		
		for(int i = 0;i < count;i++)
		{
			int id = rd.getInt();
			string name = rd.getString();
			byte oc = rd.getByte();
			byte state = rd.getByte();
			int power = rd.getInt();
			TeamMember.Add(id);
			PlayerData.TeamDetail td = null;
			
			// Known members reuse their TeamDetail; new ones other than the local player are
			// announced as joining.
			if(NetData.player.teamMember.Contains(id))
			{
				td = NetData.player.teamDetails[id];
			}
			else
			{
				if(id != NetData.player.roleID)
				{
					LBTool.ShowSystemInfo(StateData.ChannelType.System,string.Format("{0} 加入队伍。","[00A0EE]" + name + "[-]"));
				}
				td = new PlayerData.TeamDetail();
				NetData.player.teamDetails.Add(id,td);
			}
			
			StateData.TeamState status = (StateData.TeamState)state;
			td.state = status;
			{
				td.name = name;
				td.oc = (StateData.ocType)oc;
				td.power = power;
			}
			if(status != StateData.TeamState.Downline)
			{
				int hp = rd.getInt();
				int hpMax = rd.getInt();
				int mp = rd.getInt();
				int mpMax = rd.getInt();
				byte level = rd.getByte();
				
				int mapID = rd.getInt();
				float x = rd.getInt()*0.01f;
				float y = rd.getInt()*0.01f;
				float z = rd.getInt()*0.01f;
				td.mapID = mapID;
				td.pos = new Vector3(x,y,z);
				
				td.hp = hp;
				td.hpMax = hpMax;
				td.mp = mp;
				td.mpMax = mpMax;
				td.level = level;
				// Follow members are linked in NetData.PD with their index as teamPoint, or set
				// the local player's teamID. An unknown follower gets a new instance and puts the
				// local player in WAIT. Members not following are unlinked, though the local
				// player still takes the team ID.
				if(status == StateData.TeamState.Follow)
				{
					if(NetData.PD.ContainsKey(id))
					{
						NetData.PD[id].teamID = teamID;
						NetData.PD[id].teamPoint = i;
						NetData.PD[id].lastPosition = td.pos;				
					}
					else if(id == NetData.player.roleID)
					{

						NetData.player.teamID = teamID;
						NetData.player.teamPoint = i;
					}
					else
					{
						PlayerSData sd = new PlayerSData();
						sd.lastPosition = td.pos;
						sd.teamID = teamID;
						sd.teamPoint = i;
						sd.lastPosition = td.pos;
						NetData.PD.Add(id,sd);
						InstanceManager.AddInstance(StateData.gameType.ROLE, id, id.ToString(), StateData.instanceState.NORMAL);
						Attribute_AksShowInfor(id);
						GControl.AddMessage(GControl.GEvent.PlayerState, NetData.player.roleID, StateData.pState.WAIT);
					}
				}
				else
				{
					if(id == NetData.player.roleID)
					{
						NetData.player.teamID = teamID;
						NetData.player.teamPoint = i;
					}
					else if(NetData.PD.ContainsKey(id))
					{
						NetData.PD[id].teamID = 0;
						NetData.PD[id].teamPoint = 0;
					}
				}
			}
		}
		// The first ID in the list is the leader. A first ID different from the previous list's is
		// announced as a leader change. The comparison uses the old teamMember, which is replaced
		// on the next line.
		if(NetData.player.teamMember.Count > 0 && NetData.player.teamMember[0] != TeamMember[0])
		{
			if(TeamMember[0] == NetData.player.roleID)
			{
				LBTool.ShowSystemInfo(StateData.ChannelType.System,"您已成为队长。");
			}
			else
			{
				LBTool.ShowSystemInfo(StateData.ChannelType.System,string.Format("队长已转移给 {0} 。","[00A0EE]" + NetData.player.teamDetails[TeamMember[0]].name + "[-]"));
			}
			UIManager.AddMessage(UIManager.UIEvent.Team_ChangeLeader, 0, 0, null);
		}        
		NetData.player.teamMember = TeamMember;
		// When the local player follows, the team's NetData.TD list is rebuilt with only the
		// Follow members, in list order.
		if(TeamMember.Count != 0 && NetData.player.teamDetails[NetData.player.roleID].state == StateData.TeamState.Follow)
		{
			if(!NetData.TD.ContainsKey(teamID))
			{
				NetData.TD.Add(teamID, new List<int>());
			}
			else
			{
				NetData.TD[teamID] = new List<int>();
			}
			for(int i = 0;i < TeamMember.Count;i++)
			{
				if(NetData.player.teamDetails[TeamMember[i]].state == StateData.TeamState.Follow)
					NetData.TD[teamID].Add(TeamMember[i]);
			}
		}

		UIManager.AddMessage(UIManager.UIEvent.Team_RefreshList, 0, 0, null);
	}


	/// <summary>
	/// Forwards the result byte as the event's first argument.
	/// </summary>
	public void Set_Team_ChooseList_Result(ReceiveParse rd)
	{
		byte type = rd.getByte();
		UIManager.AddMessage(UIManager.UIEvent.TeamChoose_Result,type,0,null);
	}
	/// <summary>
	/// Any nonzero byte marks the team as open.
	/// </summary>
	public void Set_Team_State_Change(ReceiveParse rd)
	{
		byte open = rd.getByte();
		if(open == 0)
		{
			NetData.player.teamOpen = false;
		}
		else
		{
			NetData.player.teamOpen = true;
		}
		UIManager.AddMessage(UIManager.UIEvent.Team_ChangeState,0,0,null);
	}
	
	/// <summary>
	/// The member must be in teamDetails; coordinates are scaled by 0.01.
	/// </summary>
	public void Team_Move(ReceiveParse rd)
	{
		int roleID = rd.getInt();
		int mapID = rd.getInt();
		float x = rd.getInt()*0.01f;
		float y = rd.getInt()*0.01f;
		float z = rd.getInt()*0.01f;
		NetData.player.teamDetails[roleID].mapID = mapID;
		NetData.player.teamDetails[roleID].pos = new Vector3(x,y,z);
	}
	
	public void Team_ChangeLeaderInfo(ReceiveParse rd)
	{
		int teamID = rd.getInt();
		if(NetData.player.teamID == teamID)
		{
			UIManager.AddMessage(UIManager.UIEvent.Team_ChangeLeaderInfo, 0, 0, null);
		}
	}
	
	public void Team_RefuseBack(ReceiveParse rd)
	{
		UIManager.AddMessage(UIManager.UIEvent.Team_WaitAskBox_Close, 0, 0, null);
	}
	
	/// <summary>
	/// Shows the wait box with the asker's name from teamDetails and puts the local player in
	/// TEAMWAIT.
	/// </summary>
	public void Team_AskBack(ReceiveParse rd)
	{
		int id = rd.getInt();
		UIManager.AddMessage(UIManager.UIEvent.Team_WaitAskBox_Open, id, 0, NetData.player.teamDetails[id].name);
		GControl.AddMessage(GControl.GEvent.PlayerState, NetData.player.roleID, StateData.pState.TEAMWAIT);
	}
	#endregion

	/// <summary>
	/// Each buff's received int is offset by NetData.player.onlineTime before it is stored; an
	/// existing type is overwritten.
	/// </summary>
	public void Player_Buff(ReceiveParse rd)
	{
		byte count = rd.getByte();
		for(int i = 0;i < count;i++)
		{
			byte type = rd.getByte();
			int param = rd.getInt() + NetData.player.onlineTime;
			if(!NetData.player.BuffList.ContainsKey(type))
			{
				NetData.player.BuffList.Add(type,param);
			}
			else
			{
				NetData.player.BuffList[type] = param;
			}
		}
	}
	
	#region 聊天
	/// <summary>
	/// Sends the channel as a byte, then the text.
	/// </summary>
	public static void Send_ChatMessage(StateData.ChannelType type, string sContents)
	{
		SendPackaging sp = new SendPackaging(1100);

        sp.addByte((byte)type);
		sp.addString(sContents);
        Send(sp);
	}
	public static void Send_ChatMessage_P(string sPlayerName, string sContents)
	{
		SendPackaging sp = new SendPackaging(1101);
		
		sp.addString(sPlayerName);
		sp.addString(sContents);
		Send(sp);
	}
	#endregion
	#region 任务添加
	/// <summary>
	/// Nothing is sent when either list is null or their lengths differ. Each quest writes its ID,
	/// its NPC ID and a flag that is 0 when bMercenaryQuest is null, so a given bMercenaryQuest
	/// needs as many entries. The count is one byte, so a count of 256 would be sent as 0.
	/// </summary>
	public static void Send_Quest_Receive(List<int> QuestId, List<int> NpcId, List<byte> bMercenaryQuest = null)
	{
		if(QuestId == null || NpcId == null) 	{ return; }
		if(QuestId.Count != NpcId.Count) 		{ return; }
		
		int nCount = QuestId.Count;
		
		SendPackaging sp = new SendPackaging(1060);
		
		sp.addByte((byte)nCount);
		for(int i = 0; i < nCount; i++)
		{
			sp.addInt(QuestId[i]);
			sp.addInt(NpcId[i]);
			if(bMercenaryQuest == null)
			{
				sp.addByte(0);
			}
			else
			{
				sp.addByte(bMercenaryQuest[i]);
			}
		}
		Send(sp);
	}
	#endregion
	#region 任务请求完成
	/// <summary>
	/// Sends nothing when either list is null or their lengths differ; each quest ID is followed by
	/// its reward ID.
	/// </summary>
	public static void Send_Quest_Finish(List<int> QuestId, List<int> RewardId)
	{
		if(QuestId == null || RewardId == null) { return; }
		if(QuestId.Count != RewardId.Count) { return; }
		
		int nCount = QuestId.Count;
		
		SendPackaging sp = new SendPackaging(1061);
		sp.addByte((byte)nCount);
		for(int i = 0; i < nCount; i++)
		{
			sp.addInt(QuestId[i]);
			sp.addInt(RewardId[i]);
		}
		Send(sp);
	}
	#endregion
	#region 任务删除
	public static void Send_Quest_Delete(int nQuestId)
	{
		SendPackaging sp = new SendPackaging(1062);
		sp.addInt(nQuestId);
		Send(sp);
	}
	#endregion
	#region 任务栏设置
	public static void Send_Quest_Set(int nQuestId, byte p)
	{
		SendPackaging sp = new SendPackaging(1063);
		sp.addInt(nQuestId);
		sp.addByte(p);
		Send(sp);
	}
	#endregion
	#region 跟踪任务
	public static void Send_Quest_Track(int nQuestId)
	{
		SendPackaging sp = new SendPackaging(1064);
		sp.addInt(nQuestId);
		Send(sp);
	}
	#endregion
	
	#region 鉴定
	public static void Send_Equip_Identify(int nEquipId, int nStoneId)
	{
		SendPackaging sp = new SendPackaging(1400);
		sp.addInt(nEquipId);
		sp.addInt(nStoneId);
		Send(sp);
	}
	#endregion
	
	
	#region 装备祝福
	/// <summary>
	/// Fields are written as type, position, value, which is not the parameter order.
	/// </summary>
	public static void Send_Equip_Enhance(short nPosition, byte type, short value)
	{
		SendPackaging sp = new SendPackaging(1401);
		sp.addByte(type);
		sp.addShort(nPosition);
		sp.addShort(value);
		Send(sp);
	}
	#endregion
	
	#region 装备分解
	/// <summary>
	/// A null or empty list sends nothing; the count is one byte.
	/// </summary>
	public static void Send_Equip_Decompose(List<int> DecomposeEquip)
	{
		if(DecomposeEquip == null || DecomposeEquip.Count <= 0) { return; }
		SendPackaging sp = new SendPackaging(1402);
		byte nCount = (byte)DecomposeEquip.Count;
		sp.addByte(nCount);
		for(int i = 0; i < DecomposeEquip.Count; ++i)
		{
			sp.addInt(DecomposeEquip[i]);
		}
		Send(sp);
	}
	#endregion

	#region 镶孔
	public static void Send_Equip_Groove(int nEquipId, int nStoneId)
	{
		SendPackaging sp = new SendPackaging(1403);
		sp.addInt(nEquipId);
		sp.addInt(nStoneId);
		Send(sp);
	}
	#endregion
	
	#region 石头镶嵌
	public static void Send_Equip_MosaicStone(int nEquipId, int nStoneId)
	{
		SendPackaging sp = new SendPackaging(1404);
		sp.addInt(nEquipId);
		sp.addInt(nStoneId);
		Send(sp);
	}
	#endregion
	
	#region 取消石头镶嵌
	public static void Send_Equip_CancelStone(int nEquipId, byte bPosition)
	{
		SendPackaging sp = new SendPackaging(1405);
		sp.addInt(nEquipId);
		sp.addByte(bPosition);
		Send(sp);
	}
	#endregion

	#region 加载完成
	/// <summary>
	/// Sends an empty packet to report that loading has finished.
	/// </summary>
	public static void Load_Finish()
	{
		SendPackaging sp = new SendPackaging(1013);
		Send(sp);
	}
	#endregion
	
	#region Normal PVP Room Request
	public static void Send_Request_NormalPVPRoom(int nPlayerId)
	{
		SendPackaging sp = new SendPackaging(5003);
		sp.addInt(nPlayerId);
		Send(sp);
	}
	#endregion
	#region Normal PVP Room Response
	public static void Send_NormalPVPRoom_Response(int nPlayerId, StateData.requestType request)
	{
		SendPackaging sp = new SendPackaging(5004);
		sp.addInt(nPlayerId);
		sp.addByte((byte)request);
		Send(sp);
	}
	#endregion
	#region Force PVP Room Request
	public static void Send_Request_ForcePVPRoom(int nPlayerId)
	{
		SendPackaging sp = new SendPackaging(5006);
		sp.addInt(nPlayerId);
		Send(sp);
	}
	#endregion
	#region 学习技能请求
	/// <summary>
	/// Sends the skill ID and the level byte.
	/// </summary>
	public static void Send_Player_LearnSkill(int nSkillId, byte bLevel)
	{
		SendPackaging sp = new SendPackaging(5501);
		
		sp.addInt(nSkillId);
		sp.addByte(bLevel);
		Send(sp);
	}
	#endregion
	#region 学习生产技能请求
	public static void Send_Player_LearnLiveSkill(int id, int nid)
	{
		SendPackaging sp = new SendPackaging(1300);
		sp.addInt(id);
		sp.addInt(nid);
		Send(sp);
	}

    #endregion
	#region 忘记生产技能请求
	
	public static void Send_Player_ForgetLiveSkill(int id, int nid)
	{
		SendPackaging sp = new SendPackaging(1306);
		sp.addInt(id);
		sp.addInt(nid);
		Send(sp);
	}
	#endregion
	#region 学习宠物技能请求
	public static void Send_Pet_LearnSkill(int nPetId, int nItemId, StateData.EquipEnhance type)
	{
		SendPackaging sp = new SendPackaging(5502);
		sp.addInt(nPetId);
		sp.addInt(nItemId);
		sp.addByte((byte)type);
		Send(sp);
	}

    #endregion
	#region 邮箱
	/// <summary>
	/// Each item ID is preceded by a byte of 1; MailItem_List must not be null.
	/// </summary>
	public static void Send_Mail(string sReceiverName, string sTitle, string sContents, int nMoney, List<int> MailItem_List)
	{
		SendPackaging sp = new SendPackaging(9001);
		sp.addString(sReceiverName);
		sp.addString(sTitle);
		sp.addString(sContents);
		sp.addInt(nMoney);
		sp.addByte((byte)MailItem_List.Count);
		for(int i = 0;i < MailItem_List.Count;i++)
		{
			sp.addByte(1);
			sp.addInt(MailItem_List[i]);
		}
		Send(sp);
	}
	public static void Request_Mail_List()
	{
		SendPackaging sp = new SendPackaging(9002);
		Send(sp);
	}
	
	public static void Request_Mail_View(int nMailId)
	{
		SendPackaging sp = new SendPackaging(9003);
		sp.addInt(nMailId);
		Send(sp);
	}
	
	/// <summary>
	/// A null list sends the type with a count of 0.
	/// </summary>
	public static void Request_Mail_Del(StateData.MailType type, List<int> Mail_List = null)
	{
		SendPackaging sp = new SendPackaging(9004);
		if(Mail_List == null)
		{
			sp.addByte((byte)type);
			sp.addByte(0);
		}
		else
		{
			sp.addByte((byte)type);
			sp.addByte((byte)Mail_List.Count);
			for(int i = 0;i < Mail_List.Count;i++)
			{
				sp.addInt(Mail_List[i]);
			}
		}
		Send(sp);
	}
	
	public static void Request_Mail_Rec(int nMailId)
	{
		SendPackaging sp = new SendPackaging(9005);
		sp.addInt(nMailId);
		Send(sp);
	}
	#endregion
	#region 心跳
	/// <summary>
	/// Empty packet sent as the heartbeat.
	/// </summary>
	public static void Heart_Beat()
	{
		SendPackaging sp = new SendPackaging(1014);
		Send(sp);
	}
	#endregion
	#region 好友
	public static void Send_Friend_Request(string sPlayerName)
	{
		SendPackaging sp = new SendPackaging(11001);
		sp.addString(sPlayerName);
		Send(sp);
	}
	public static void Friend_Response(StateData.requestType type, int nPlayerId)
	{
		SendPackaging sp = new SendPackaging(11002);
		sp.addByte((byte)type);
		sp.addInt(nPlayerId);
		Send(sp);
	}
	public static void Send_Friend_List()
	{
		SendPackaging sp = new SendPackaging(11003);
		Send(sp);
	}
	public static void Send_Friend_Del(string sPlayerName)
	{
		SendPackaging sp = new SendPackaging(11004);
		
        sp.addString(sPlayerName);
        Send(sp);
	}
	#endregion
	#region 交易
	public static void Send_Transaction_Request(int nPlayerId)
	{
		SendPackaging sp = new SendPackaging(1500);
		sp.addInt(nPlayerId);
		Send(sp);
	}
	
	public static void Send_Transaction_Response(int nPlayerId, StateData.requestType type)
	{
		SendPackaging sp = new SendPackaging(1501);
		
		sp.addInt(nPlayerId);
		sp.addByte((byte)type);
		
		Send(sp);
	}
	
	public static void Send_Transaction_AddItem(int nId, int nCount)
	{
		SendPackaging sp = new SendPackaging(1502);
		
		sp.addInt(nId);
		sp.addInt(nCount);
		
		Send(sp);
	}
	
	public static void Send_Transaction_Remove(int nId, int nCount)
	{
		SendPackaging sp = new SendPackaging(1503);
		
		sp.addInt(nId);
		sp.addInt(nCount);
		
		Send(sp);
	}
	
	public static void Send_Transaction_Money(int nMoney)
	{
		SendPackaging sp = new SendPackaging(1504);
		
		sp.addInt(nMoney);
		
		Send(sp);
	}
	
	public static void Send_Transaction_Status(StateData.TransactionStateType type)
	{   
		SendPackaging sp = new SendPackaging(1505);
		sp.addByte((byte)type);
		Send(sp);
	}
	#endregion
	#region 购买物品
	/// <summary>
	/// The NPC ID follows only for NpcShop.
	/// </summary>
	public static void Send_Buy_Item(int nItemId, byte bCount, StateData.ShopType type, int nNpcId = 0)
	{
		SendPackaging sp = new SendPackaging(1050);

		sp.addInt(nItemId);
		sp.addByte(bCount);
		sp.addByte((byte)type);
		if(type == StateData.ShopType.NpcShop)
		{
			sp.addInt(nNpcId);
		}
		Send(sp);
		
	}
	#endregion
	#region 出售物品
	/// <summary>
	/// Sends nothing for a null or empty list; otherwise a count byte, each slot as a short, and
	/// the NPC ID last.
	/// </summary>
	public static void Send_Sell_Item(List<short> ItemId, int nNpcId)
	{
		if(ItemId == null) { return; }
		if(ItemId.Count < 1) { return; }

		SendPackaging sp = new SendPackaging(1051);
		sp.addByte((byte)ItemId.Count);
		
		for(int i = 0; i < ItemId.Count; i++)
		{
			sp.addShort(ItemId[i]);
		}
		
		sp.addInt(nNpcId);
		
		Send(sp);
	}
	#endregion
	#region 收集任务
	public static void Send_Quest_Collect(int nNpcId)
	{
		SendPackaging sp = new SendPackaging(1080);
		sp.addInt(nNpcId);
		Send(sp);
	}
	#endregion
	#region 悬赏任务
	public static void Send_Require_WantedQuest_Rand()
	{
		SendPackaging sp = new SendPackaging(1090);
		Send(sp);
	}
	#endregion
	
	#region 聊天查看物品
	public static void Send_Query_Item(int nPlayerId, int nItemId)
	{
		SendPackaging sp = new SendPackaging(1040);
		
		sp.addInt(nPlayerId);
		sp.addInt(nItemId);
		
		Send(sp);
	}
	#endregion
	#region 采集-采集请求
	public static void Send_Collect_Ask(int nNpcId)
	{
		SendPackaging sp = new SendPackaging(1301);
		sp.addInt(nNpcId);
		Send(sp);
	}

    #endregion
	#region 采集-采集完成
    public static void Send_Collect_Done(int nNpcId)
    {
        SendPackaging sp = new SendPackaging(1304);
        sp.addInt(nNpcId);
        Send(sp);
    }

    #endregion
	#region 采集-打断采集
    public static void Send_Collect_Cancel()
    {
        SendPackaging sp = new SendPackaging(1302);
        Send(sp);
    }
    #endregion
	#region 修理装备
	/// <summary>
	/// The stone ID and auto-buy byte follow only when bPFix is 1.
	/// </summary>
	public static void Send_RepairEquipment(int nEquipId,byte bPFix,int nStoneId,byte bAutoBuy = 0)
	{
		SendPackaging sp = new SendPackaging(1406);
		
		sp.addInt(nEquipId);
		sp.addByte(bPFix);
		if(bPFix == 1)
		{
			sp.addInt(nStoneId);
			sp.addByte(bAutoBuy);
		}
		Send(sp);
	}
	#endregion
	#region 全身装备修理包
	/// <summary>
	/// A leading 0 byte comes first; the auto-buy byte follows only when bPFix is 1.
	/// </summary>
	public static void Send_AllRepairEquipment(byte bPFix,byte bAutoBuy = 0)
	{
		SendPackaging sp = new SendPackaging(1407);
		sp.addByte(0);
		sp.addByte(bPFix);
		if(bPFix == 1)
		{
			sp.addByte(bAutoBuy);
		}
		Send(sp);
	}
	#endregion

	#region 仇人添加
	public static void Send_Enemy_Update()
	{
		SendPackaging sp = new SendPackaging(7003);
		Send(sp);
	}

    #endregion
    #region GM_物品
	public static void GM_AddItem(int nItemId, int nCount)
	{
		SendPackaging sp = new SendPackaging(7004);
		
		sp.addInt(nItemId);
		sp.addInt(nCount);
		
		Send(sp);
	}

    #endregion
    #region 杀怪
	public static void Npc_Kill(int id, int rid)
	{
		SendPackaging sp = new SendPackaging(5005);
		sp.addInt(id);
		sp.addInt(rid);
		Send(sp);
	}

    #endregion
	#region 生产请求
	public static void Send_Production(int id , int num, int tid)
	{
		SendPackaging sp = new SendPackaging(1303);
		sp.addInt(id);
		sp.addInt(num);
		sp.addInt(tid);
		Send(sp);
	}

    #endregion
	#region 宝石生产
	public static void Send_Production_Gem(int id , int num)
	{
		SendPackaging sp = new SendPackaging(1305);
		sp.addInt(id);
		sp.addInt(num);
		Send(sp);
	}
	#endregion
	#region 登陆更新
	public static void LevelUp()
	{
		SendPackaging sp = new SendPackaging(1005);
		Send(sp);
	}

    #endregion
	#region 查看其他玩家信息
	/// <summary>
	/// NetData.ShowPD is reset before the request, so the reply fills a new entry.
	/// </summary>
	public static void Get_OtherPlayer_Infor(int id)
	{
		NetData.ShowPD = new PlayerSData();
		SendPackaging sp = new SendPackaging(1041);

        sp.addInt(id);
        Send(sp);
	}
	#endregion
	
	#region 每日奖励领取
	/// <summary>
	/// Types outside 1 to 3 send nothing. Type 1 sends just the type, type 2 a count and item IDs,
	/// and type 3 the code text. A null list or code for its type sends nothing.
	/// </summary>
	public static void Send_DailyRewardSelect(byte type,List<int> ItemId,string Code = null)
	{
		if(type < 1 || type > 3) return;
		SendPackaging sp = new SendPackaging(17001);
		sp.addByte(type);
		if(type == 1)
		{
		}
		else if(type == 2)
		{
			if(ItemId == null) return;
			sp.addByte((byte)ItemId.Count);
			for(int i = 0;i < ItemId.Count;i++)
			{
				sp.addInt(ItemId[i]);
			}
		}
		else if(type == 3)
		{
			if(Code == null) return;
			sp.addString(Code);
		}
		
		Send(sp);
	}
	#endregion
	#region 兑换码
	public static void Send_Exchange_List()
	{
		SendPackaging sp = new SendPackaging(31001);
		Send(sp);
	}
	public static void Send_Exchange_Get(int id)
	{
		SendPackaging sp = new SendPackaging(31002);
		sp.addInt(id);
		Send(sp);
	}
	#endregion
	
	#region 摇钱树
	public static void Send_MoneyTree_Get(int id)
	{
		SendPackaging sp = new SendPackaging(10101);
		sp.addInt(id);
		Send(sp);
	}

	public static void Send_MoneyTree_State()
	{
		SendPackaging sp = new SendPackaging(10102);
		Send(sp);
	}
	#endregion
	
	#region 答题
	public static void Send_Question_Info()
	{
		SendPackaging sp = new SendPackaging(10301);
		Send(sp);
	}
	
	/// <summary>
	/// The answer byte follows only when no item is used.
	/// </summary>
	public static void Send_Question_Answer(bool isUseItem,byte answer = 0)
	{
		SendPackaging sp = new SendPackaging(10302);
		sp.addByte(isUseItem == true ? (byte)1 : (byte)0);
		if(!isUseItem)
			sp.addByte(answer);
		Send(sp);
	}
	#endregion

	#region 视界副本进入
	public static void Battle_InfinityEnter()
	{
		SendPackaging sp = new SendPackaging(5009);
		Send(sp);
	}
	#endregion

	#region 视界副本退出
	public static void Battle_InfinityExit()
	{
		SendPackaging sp = new SendPackaging(5008);
		Send(sp);
	}
	#endregion

	#region 请求回合数据
	public static void Battle_AskRound()
	{
		SendPackaging sp = new SendPackaging(5002);
		Send(sp);
	}
	#endregion
	
	#region 战斗指令
	/// <summary>
	/// After sending the order, the guide advances one step if a GuidePanel exists.
	/// </summary>
	public static void Battle_Order(Battle.orderType ot, int mfid, int tfid, int sid)
	{
		SendPackaging sp = new SendPackaging(5001);
		sp.addByte((byte)ot);
		sp.addInt(mfid);
		sp.addInt(tfid);
		sp.addInt(sid);
		Send(sp);
		if(GuidePanel.Instance!=null)
		{
			GuidePanel.Instance.TriggerStep();
		}
	}
	#endregion
	#region 移位
	public static void Battle_Site_Change(byte site)
	{
		SendPackaging sp = new SendPackaging(5007);
		sp.addByte(site);
		Send(sp);
	}
	#endregion
	#region 回合切换(新对象)/战斗状态修改
	/// <summary>
	/// Adds one wave of new fighters to Battle.CallFights and stores the wave byte. Sites are
	/// mapped as in Battle_Start, so the local side starts at 0 and the other side at 10. On side A
	/// site n becomes n - 1; otherwise site 11 becomes 0 and site 1 becomes 10. A nonzero state
	/// posts the WAVE battle state.
	/// </summary>
	public void Battle_Change(ReceiveParse rd)
	{
		List<FighterData> newFighter = new List<FighterData>();
		byte state = rd.getByte();
		byte count = rd.getByte();
		Battle.battleData.roundWave = state;
		
		//下场怪物
		for(int i = 0;i < count;i++)
		{
            int fid = rd.getInt();
			StateData.fighterType type = (StateData.fighterType)rd.getByte();
			int id = rd.getInt();
			int rid = rd.getInt();
			byte site = rd.getByte();
			int hpMax = rd.getInt();
			int hp = rd.getInt();
			int mpMax = rd.getInt();
			int mp = rd.getInt();
			
			FighterData fighter = new FighterData();
			fighter.fid = fid;
			fighter.id = id;
			fighter.rid = rid;
			fighter.site = site;
			fighter.hp = hp;
			fighter.hpmax = hpMax;
			fighter.mp = mp;
			fighter.mpmax = mpMax;
			fighter.type = type;
			
			if(Battle.battleData.isA)
			{
				fighter.site = (byte)(site - 1);
			}
			else
			{
				if(fighter.site > 10)
					fighter.site = (byte)(site - 11);
				else
					fighter.site = (byte)(site + 9);
			}
			newFighter.Add(fighter);
		}
		Battle.CallFights.Add(newFighter);
		
		if(state != 0)
		{
			GControl.AddMessage(GControl.GEvent.BattleState, 0, StateData.fState.WAVE);
		}
	}
	#endregion
	#region 新战斗对话
	/// <summary>
	/// Files the talk under its type, creating that type's list on first use.
	/// </summary>
	public void Battle_Talk(ReceiveParse rd)
	{
		int did = rd.getInt();
		int tid = rd.getInt();
		int talkid = rd.getInt();

		Battle.talkType ttype = (Battle.talkType)rd.getByte();
		BattleData.TalkBasic talk;
		talk = new BattleData.TalkBasic();
		talk.did = did;
		talk.tid = tid;
		talk.talkid = talkid;
		if(Battle.battleData.TalkList.ContainsKey(ttype))
		{
			Battle.battleData.TalkList[ttype].Add(talk);
		}
		else
		{
			List<BattleData.TalkBasic> list = new List<BattleData.TalkBasic>();
			list.Add(talk);
			Battle.battleData.TalkList.Add(ttype,list);
		}
	}
	#endregion
	#region 战斗无尽结束
	/// <summary>
	/// Always stored as a success; each item gets a count of 1 and WHITE quality.
	/// </summary>
	public void Battle_InfinityEnd(ReceiveParse rd)
	{
		int gold = rd.getInt();
		int exp = rd.getInt();
		NetData.player.battleAward = new StateData.Battle_Award();
		NetData.player.battleAward.exp = exp;
		NetData.player.battleAward.money = gold;
		NetData.player.battleAward.item = new List<StateData.sAwardItem>();
		
		NetData.player.battleAward.type = StateData.BattleResultType.SUCCESS;
		byte count = rd.getByte();
		for(int i = 0;i < count;i++)
		{
			int itemID = rd.getInt();
			StateData.sAwardItem temp;
			temp = new StateData.sAwardItem();
			temp.rid = itemID;
			temp.count = 1;
			temp.quality = StateData.Quality.WHITE;
			NetData.player.battleAward.item.Add(temp);
		}
		GControl.AddMessage(GControl.GEvent.BattleState, 0, StateData.fState.END);
	}
	#endregion
	#region 战斗结束(战斗状态修改)
	/// <summary>
	/// Only state 1 carries exp, items, pet exp and money; any other state leaves the award with
	/// just its type.
	/// </summary>
	public void Battle_End(ReceiveParse rd)
	{
		int q = rd.getInt(); 
		byte state = rd.getByte();
		NetData.player.battleAward = new StateData.Battle_Award();
		NetData.player.battleAward.type = (StateData.BattleResultType)state;
		if(state == 1)
		{
			int exp = rd.getInt();
			byte count = rd.getByte();
			NetData.player.battleAward.exp = exp;
			NetData.player.battleAward.item = new List<StateData.sAwardItem>();
			
			for(int i = 0;i < count;i++)
			{
				StateData.sAwardItem temp;
				temp = new StateData.sAwardItem();
				int id = rd.getInt();
				byte num = rd.getByte();
				byte quality = rd.getByte();
				temp.rid = id;
				temp.count = num;
				temp.quality = (StateData.Quality)quality;
				NetData.player.battleAward.item.Add(temp);
			}
			int exp_pet = rd.getInt();
			int money = rd.getInt();
			NetData.player.battleAward.exp_Pet = exp_pet;
			NetData.player.battleAward.money = money;
		}
		
		GControl.AddMessage(GControl.GEvent.BattleState, 0, StateData.fState.END);
	}
	#endregion
	#region 战斗流程
	/// <summary>
	/// Replaces Battle.StepbyStep with this round's steps. Each step holds the actor's action, its
	/// own buff changes, a target ID, and per-target results with their buff changes; a round-level
	/// buff list follows the steps. A buff whose type byte is 1 is stored as Trigger; any other
	/// keeps its change-type byte as its state.
	/// </summary>
	public void Battle_Flow(ReceiveParse rd)
	{
		Battle.StepbyStep = new List<Battle.Step>();
		byte count = rd.getByte();
		for(int m = 0;m < count;m++)
		{
			byte otype = rd.getByte();
			int mfid = rd.getInt();
			int oid = rd.getInt();
			int ovalue = rd.getInt();
			byte valueType = rd.getByte();
			int value = rd.getInt();
			byte buffCount = rd.getByte();
			Battle.Step step = new Battle.Step();
			step.otype = (Battle.orderType)otype;
			step.mfid = mfid;
			step.oid = oid;
			step.ovalue = ovalue;
			step.valueType = (Battle.hurtType)valueType;
			step.value = value;
			for(int i1 = 0;i1 < buffCount;i1++)
			{
				int bid = rd.getInt();
				byte buffChangeType = rd.getByte();
				byte buffLayer = rd.getByte();
				byte valueType2 = rd.getByte();
				int value2 = rd.getInt();
				
				byte _buffType = rd.getByte();
				
				Battle.BuffStep buffStep = new Battle.BuffStep();
				buffStep.fid = mfid;
				buffStep.bid = bid;
				buffStep.layer = buffLayer;
				//这里_buffType 规定如下  1：常规buff
				if(_buffType == 1)
					buffStep.bstate = Battle.buffState.Trigger;
				else 
					buffStep.bstate = (Battle.buffState)buffChangeType;
				buffStep.valueType = (Battle.hurtType)valueType2;
				buffStep.value = value2;
				step.bBuff.Add(buffStep);
			}
			
			// The int read here is stored as the step's target ID, tfid.
			int tCount = rd.getInt();
			step.tfid = tCount;
			byte targetStepCount = rd.getByte();
			for(int j = 0;j < targetStepCount;j++)
			{
				int fid = rd.getInt();
				byte mResult = rd.getByte();
				byte valueType0 = rd.getByte();
				int value0 = rd.getInt();
				byte hitFly = rd.getByte();
				byte protectFlag = rd.getByte();//添加 防护(1)  替身(2)标识
				Battle.tStep tstep = new Battle.tStep();
				tstep.fid = fid;
				tstep.hResult = (Battle.hurtResult)mResult;
				tstep.valueType = (Battle.hurtType)valueType0;
				tstep.value = value0;
				if(hitFly == 1)
				{
					tstep.HitFly = true;
				}
				if(protectFlag == 1)
				{
					tstep.protect = true;
					int _defendID = rd.getInt();
					
					// Protect flag 1 reads the defender ID, and when that ID equals the step's
					// target the whole step is marked protected. Flag 2 marks a site change and
					// reads nothing more.
					if(_defendID == tCount)
					{
						step.protect = true;
					}
					tstep.protectID = _defendID;
				}
				else if(protectFlag == 2)
				{
					tstep.changeSite = true;
				}
				byte buffCount0 = rd.getByte();
				for(int i = 0;i < buffCount0;i++)
				{
					int fid2 = rd.getInt();
					int bid = rd.getInt();
					byte buffChangeType = rd.getByte();
					byte buffLayer = rd.getByte();
					byte valueType2 = rd.getByte();
					int value2 = rd.getInt();
					
					byte _buffType = rd.getByte();
					Battle.BuffStep buffStep = new Battle.BuffStep();
					buffStep.fid = fid2;
					buffStep.bid = bid;
					buffStep.layer = buffLayer;
					//这里_buffType 规定如下  1：常规buff
					if(_buffType == 1)
					{
						buffStep.bstate = Battle.buffState.Trigger;
					}
					else
					{
						buffStep.bstate = (Battle.buffState)buffChangeType;
					}
					buffStep.valueType = (Battle.hurtType)valueType2;
					buffStep.value = value2;
					tstep.dBuff.Add(buffStep);
				}
				
				step.tS.Add(tstep);
			}
			Battle.StepbyStep.Add(step);
		}
		
		{
			Battle.tBuff = new List<Battle.BuffStep>();
			byte buffCount0 = rd.getByte();
			for(int i = 0;i < buffCount0;i++)
			{
				int fid2 = rd.getInt();
				int bid = rd.getInt();
				byte buffChangeType = rd.getByte();
				byte buffLayer = rd.getByte();
				byte valueType2 = rd.getByte();
				int value2 = rd.getInt();
				
				byte _buffType = rd.getByte();
				Battle.BuffStep buffStep = new Battle.BuffStep();
				buffStep.fid = fid2;
				buffStep.bid = bid;
				buffStep.layer = buffLayer;
				buffStep.bstate = (Battle.buffState)buffChangeType;
				//这里_buffType 规定如下  1：常规buff
				if(_buffType == 1)
					buffStep.bstate = Battle.buffState.Trigger;
			
				else 
					buffStep.bstate = (Battle.buffState)buffChangeType;
				buffStep.valueType = (Battle.hurtType)valueType2;
				buffStep.value = value2;
				Battle.tBuff.Add(buffStep);
			}
		}
		GControl.AddMessage(GControl.GEvent.BattleState,0,StateData.fState.ROUNDFLOW);

	}
	#endregion
	#region 请求指令
	/// <summary>
	/// Round 1 resets autoTime to -1. Talks carried here are filed as Turn talks.
	/// </summary>
	public void Battle_Round(ReceiveParse rd)
	{
		int rNum = rd.getInt();
		int time = rd.getInt();
		byte talkCount = rd.getByte();
		Battle.battleData.roundNum = rNum;
		
		Battle.battleData.roundTime = time;
		if(rNum == 1)
		{
			Battle.battleData.autoTime = -1;
		}
		for(int i = 0;i < talkCount;i++)
		{
			int tid = rd.getInt();
			int talkid = rd.getInt();
			Battle.talkType ttype = Battle.talkType.Turn;
			BattleData.TalkBasic talk;
			talk = new BattleData.TalkBasic();
			talk.tid = tid;
			talk.talkid = talkid;
			if(Battle.battleData.TalkList.ContainsKey(ttype))
			{
				Battle.battleData.TalkList[ttype].Add(talk);
			}
			else
			{
				List<BattleData.TalkBasic> list = new List<BattleData.TalkBasic>();
				list.Add(talk);
				Battle.battleData.TalkList.Add(ttype,list);
			}
		}
		
		GControl.AddMessage(GControl.GEvent.BattleState,0,StateData.fState.ROLEPART);
	}
    #endregion
	#region 战斗流程事件
	/// <summary>
	/// Starts a new BattleData and queues the battle scene. Fighters arrive in two groups keyed by
	/// server site. The local player in the first group makes it side A. Sites are shifted so the
	/// local side starts at 0 and the other at 10: on side A, site 1 becomes 0 and site 11 becomes
	/// 10; on side B, first-group site 1 becomes 10 and second-group site 11 becomes 0. playerSite
	/// and petSite use the same shift.
	/// </summary>
	public void Battle_Start(ReceiveParse rd)
	{
		DownloadManager.AddDown(NetData.player.sceneID, StateData.gameType.WAR_SCENE, StateData.instanceState.NORMAL_2);
		Battle.battleData = new BattleData();
		Dictionary<byte,FighterData> fighters0 = new Dictionary<byte, FighterData>();
		Dictionary<byte,FighterData> fighters1 = new Dictionary<byte, FighterData>();
		byte state = rd.getByte();
		Battle.battleData.type = (Battle.battleType)state;
		byte count2 = rd.getByte();
		for(int i = 0;i < count2;i++)
		{
			int fid = rd.getInt();
			byte type = rd.getByte();
			int id = rd.getInt();
			int rid = rd.getInt();
			string name = rd.getString();
			byte level = rd.getByte();
			byte site = rd.getByte();
			int hpMax = rd.getInt();
			int hp = rd.getInt();
			int mpMax = rd.getInt();
			int mp = rd.getInt();
			FighterData fighter = new FighterData();
			fighter.fid = fid;
			fighter.id = id;
			fighter.type = (StateData.fighterType)type;
			fighter.rid = rid;
			fighter.name = name;
			fighter.level = level;
			fighter.hpmax = hpMax;
			fighter.hp = hp;
			fighter.mpmax = mpMax;
			fighter.mp = mp;
			fighter.site = site;
			// Sites must be unique within each group, or Add throws.
			fighters0.Add(site,fighter);
			if(id == NetData.player.roleID && fighter.type == StateData.fighterType.PLAYER)
			{
				Battle.battleData.isA = true;
				Battle.battleData.playerSite = (byte)(site - 1);
			}
			else if(id == NetData.player.petID && fighter.type == StateData.fighterType.PET)
			{
				Battle.battleData.petSite = (byte)(site - 1);
			}
		}
		byte count3 = rd.getByte();
		for(int i = 0;i < count3;i++)
		{
			int fid = rd.getInt();
			byte type = rd.getByte();
			int id = rd.getInt();
			int rid = rd.getInt();
			string name = rd.getString();
			byte level = rd.getByte();
			byte site = rd.getByte();
			int hpMax = rd.getInt();
			int hp = rd.getInt();
			int mpMax = rd.getInt();
			int mp = rd.getInt();
			FighterData fighter = new FighterData();
			fighter.fid = fid;
			fighter.id = id;
			fighter.type = (StateData.fighterType)type;
			fighter.rid = rid;
			fighter.name = name;
			fighter.level = level;
			fighter.hpmax = hpMax;
			fighter.hp = hp;
			fighter.mpmax = mpMax;
			fighter.mp = mp;
			fighter.site = site;
			fighters1.Add(site,fighter);
			if(id == NetData.player.roleID && fighter.type == StateData.fighterType.PLAYER)
			{
				Battle.battleData.isA = false;
				Battle.battleData.playerSite = (byte)(site - 11);
			}
			else if(id == NetData.player.petID && fighter.type == StateData.fighterType.PET)
			{
				Battle.battleData.petSite = (byte)(site - 11);
			}
		}
		if(Battle.battleData.isA)
		{
			foreach(byte key in fighters0.Keys)
			{
				fighters0[key].site = (byte)(key - 1);
				Battle.battleData.fighters.Add((byte)(key - 1), fighters0[key]);
			}
			
			foreach(byte key in fighters1.Keys)
			{
				fighters1[key].site = (byte)(key - 1);
				Battle.battleData.fighters.Add((byte)(key - 1), fighters1[key]);
			}
		}
		else 
		{
			foreach(byte key in fighters0.Keys)
			{
				fighters0[key].site = (byte)(key + 9);
				Battle.battleData.fighters.Add((byte)(key + 9), fighters0[key]);
			}
			
			foreach(byte key in fighters1.Keys)
			{
				fighters1[key].site = (byte)(key - 11);
				Battle.battleData.fighters.Add((byte)(key - 11), fighters1[key]);
			}
		}
        
        GControl.AddMessage(GControl.GEvent.PlayerState, NetData.player.roleID, StateData.pState.FIGHT);
	}
	#endregion

    #region 挑战视界阀值类
    /// <summary>
    /// Sends the chosen layer as one byte.
    /// </summary>
    public static void Brave_Enter(byte layer)
	{
		SendPackaging sp = new SendPackaging(21001);
		sp.addByte(layer);
		Send(sp);
	}
	
	public static void Brave_Ask_Award(byte index)
	{
		SendPackaging sp = new SendPackaging(21002);
		sp.addByte(index);
		Send(sp);
	}
	
	public static void Brave_Leave()
	{
		SendPackaging sp = new SendPackaging(21003);
		Send(sp);
	}
	
	public static void Brave_Request_Rank(byte Lv)
	{
		SendPackaging sp = new SendPackaging(21004);
		sp.addByte(Lv);
		Send(sp);
	}
	
	#region Receive_Method
	/// <summary>
	/// Replaces TreasureInfo; a repeated layer is logged and keeps its first value.
	/// </summary>
	public void Brave_List(ReceiveParse rd)
	{
		byte count = rd.getByte();
		InstancePanel.TreasureInfo = new Dictionary<byte, byte>();
		for(int i = 0; i < count; i ++)
		{
			byte layer = rd.getByte();
			byte award = rd.getByte();
			if(!InstancePanel.TreasureInfo.ContainsKey(layer)) 
			{
				InstancePanel.TreasureInfo.Add(layer, award);
			} else
			{
				Debug.Log("InstancePanel.TreasureInfo repeat id=" + layer);
			}
		}
		UIManager.AddMessage(UIManager.UIEvent.Instance_RecordLevel_Refresh, 0, 0, null);
	}
	/// <summary>
	/// Resets RewardData to a single entry for the local player holding the offered items; the item
	/// count goes with Lottery_Open.
	/// </summary>
	public void Brave_Award(ReceiveParse rd)
	{
		InstanceRewardPanel.CountDown = rd.getByte();
		byte itemNum = rd.getByte();
		
		InstanceRewardPanel.RewardData = new Dictionary<int, InstanceRewardPanel.s_Reward>();
		InstanceRewardPanel.s_Reward content;
		content = new InstanceRewardPanel.s_Reward();
		content.ItemId = new List<int>();
		content.ItemNum = new List<int>();
		content.ItemQuality = new List<StateData.Quality>();
		for(int i=0; i<itemNum; i++) {
			int id = rd.getInt();
			StateData.Quality color = (StateData.Quality)rd.getByte();
			int num = rd.getByte();
			content.ItemId.Add(id);
			content.ItemQuality.Add(color);
			content.ItemNum.Add(num);
		}
			
		InstanceRewardPanel.RewardData.Add(NetData.player.roleID, content);
		UIManager.AddMessage(UIManager.UIEvent.Lottery_Open, (int)itemNum, 0, null);
	}

	/// <summary>
	/// Appends the drawn item to that role's reward entry when it exists. The local player's draw
	/// reaches the lottery panel; others update the team reward view.
	/// </summary>
	public void Brave_Award_Result(ReceiveParse rd)
	{
		int roleId = rd.getInt();
		int itemId = rd.getInt();
		int num = rd.getByte();
		if(InstanceRewardPanel.RewardData.ContainsKey(roleId)) {
			InstanceRewardPanel.s_Reward reward = InstanceRewardPanel.RewardData[roleId];
			if(reward.ItemId != null && reward.ItemNum != null)
			{
				reward.ItemId.Add(itemId);
				reward.ItemNum.Add(num);
				InstanceRewardPanel.RewardData[roleId] = reward;
			}
		}
		
		if(roleId == NetData.player.roleID) {
			UIManager.AddMessage(UIManager.UIEvent.Lottery_Award_Recive, itemId, num, null);
		} else {
			UIManager.AddMessage(UIManager.UIEvent.InstanceReward_UpdateTeamReward, roleId, 0, null);
		}
	}
	
	/// <summary>
	/// Reads the reward rows, and adds three placeholder rows with ItemID -1 when there are none.
	/// Each player group i is then added to row i, so the group count must not exceed the number of
	/// rows.
	/// </summary>
	public void Brave_Rank_Result(ReceiveParse rd)
	{
		Instance_RankGroup.RankInfo = new List<Instance_RankGroup.sRank_Info>();
		byte TypeCount = rd.getByte();
		for(int i=0; i<TypeCount; i++) {
			Instance_RankGroup.sRank_Info content;
			content = new Instance_RankGroup.sRank_Info();
			content.Player = new List<Instance_RankGroup.sRank_PlayerInfo>();
			content.ItemID = rd.getInt();
			content.ItemCount = rd.getByte();
			Instance_RankGroup.RankInfo.Add(content);
		}
		if(TypeCount == 0) {
			for(int i = 0; i < 3; i ++) {
				Instance_RankGroup.sRank_Info content;
				content = new Instance_RankGroup.sRank_Info();
				content.Player = new List<Instance_RankGroup.sRank_PlayerInfo>();
				content.ItemID = -1;
				content.ItemCount = 0;
				Instance_RankGroup.RankInfo.Add(content);
			}
		}
		byte PlayerCount = rd.getByte();
		for(int i = 0; i < PlayerCount; i ++) {
			byte num = rd.getByte();
			Instance_RankGroup.sRank_Info temp = Instance_RankGroup.RankInfo[i];
			for(int j = 0; j < num; j ++) {
				Instance_RankGroup.sRank_PlayerInfo player;
				player = new Instance_RankGroup.sRank_PlayerInfo();
				player.Name = rd.getString();
				player.Lv = rd.getShort();
				player.Class = rd.getShort();
				player.FightPoint = rd.getInt();
				temp.Player.Add(player);
			}
			Instance_RankGroup.RankInfo[i] = temp;
		}
		UIManager.AddMessage(UIManager.UIEvent.Instance_Rank_Refresh, 0, 0, null);
	}
	#endregion
	#endregion
	#region 宝箱
	/// <summary>
	/// A Kill state destroys the object. Any other state updates NetData.RD only for treasures on
	/// the current scene, but queues the download for every treasure.
	/// </summary>
	public void Treasure_State(ReceiveParse rd)
	{
		byte count = rd.getByte();
		for(int i = 0;i < count;i++)
		{
			int id = rd.getInt();
			int rid = rd.getInt();
			StateData.treasureState state = (StateData.treasureState)rd.getByte();
			
			int mapID = rd.getInt();
			float x = rd.getInt()*0.01f;
			float y = rd.getInt()*0.01f;
			float z = rd.getInt()*0.01f;
			Vector3 pos = new Vector3(x,y,z);
			if(state != StateData.treasureState.Kill)
			{
				if(mapID == NetData.player.sceneID)
				{
					if(NetData.RD.ContainsKey(id))
					{
						TreasureData td = NetData.RD[id];
						td.lastPosition = pos;
						td.state = state;
						td.rid = rid;
					}
					else
					{
						TreasureData td = new TreasureData();
						td.lastPosition = pos;
						td.state = state;
						td.rid = rid;
						NetData.RD.Add(id,td);
					}
				}
				DownloadManager.AddDown(id, StateData.gameType.BOOK, StateData.instanceState.NORMAL);
			}
			else
			{
				DestroyManager.AddDestroy(StateData.gameType.BOOK, id, StateData.instanceState.NORMAL, true);
			}
		}
	}
	
	public static void Treasure_Open(int id)
	{
		SendPackaging sp = new SendPackaging(25001);
		
		sp.addInt(id);
		Send(sp);
	}
	#endregion
	#region 活动
	public static void Request_ActivityList()
	{
		SendPackaging sp = new SendPackaging(29001);
		Send(sp);
	}
	
	/// <summary>
	/// Replaces ActivityInfo; a repeated ID keeps its first entry.
	/// </summary>
	public void ActivityList_Recive(ReceiveParse rd)
	{
		RewardPanel_ActivityGroup.ActivityInfo = new Dictionary<int, RewardPanel_ActivityGroup.sActivityInfo>();
		byte num = rd.getByte();
		for(byte i = 0; i < num; i++)
		{
			RewardPanel_ActivityGroup.sActivityInfo temp;
			temp = new RewardPanel_ActivityGroup.sActivityInfo();
			
			temp.id = rd.getByte();
			temp.NowTurn = rd.getByte();
			temp.bOpen = rd.getByte() == 0 ? false : true;
			if(!RewardPanel_ActivityGroup.ActivityInfo.ContainsKey(temp.id))
			{
				RewardPanel_ActivityGroup.ActivityInfo.Add(temp.id, temp);
			}
		}
		UIManager.AddMessage(UIManager.UIEvent.Activity_List_Refresh, 0, 0, null);
	}
	#endregion
	#region 服务器时间
	/// <summary>
	/// Converts the server's long timestamp with LBTool.GetDateTime and stores it as the server
	/// time.
	/// </summary>
	public void Server_Time(ReceiveParse rd)
	{
		LBTool.serverDateTime = LBTool.GetDateTime(rd.getLong());
	}
	#endregion
	#region 重要节点
	/// <summary>
	/// SocketResult sends this right after the login packet.
	/// </summary>
	public static void Require_System_Time()
	{
		SendPackaging sp = new SendPackaging(27001);
		
		Send(sp);
	}
	#endregion

	#region 请求战斗信息
	/// <summary>
	/// InputControl.Contact is set from b before sending: 0 clears it and any other value sets it.
	/// </summary>
	public static void Send_AutoWalkInfo(int questid,byte b = 0)
	{
		SendPackaging sp = new SendPackaging(1065);
		sp.addInt(questid);
		sp.addByte(b);
		if(b == 0)
		{
			InputControl.Contact = false;
		}
		else
		{
			InputControl.Contact = true;
		}
		Send(sp);
	}
	#endregion
	
	#region 刷怪点
	public static void HangUp(byte n)
	{
		SendPackaging sp = new SendPackaging(10501);
		sp.addByte(n);
		Send(sp);
	}
	#endregion

    #region 取消挂机接口
    public static void HandDown()
    {
        SendPackaging sp = new SendPackaging(10502);
        Send(sp);
    }
    #endregion
    #region 挂机信息
    /// <summary>
    /// Each item ID follows only when its map ID is nonzero. The nine values are joined with commas
    /// in read order into HangPanel.HangInfo, for example 0,0,5,12,1,3,0,0,1. A nonzero first map
    /// ID sets IsOutLine.
    /// </summary>
    public void HangInfo(ReceiveParse rd)
	{
		int mapid = rd.getInt();
		int itemid = 0;
		if(mapid != 0)
		{
			itemid = rd.getInt();
		}
		int mapid2 = rd.getInt();
		int itemid2 = 0;
		if(mapid2 != 0)
		{
			itemid2 = rd.getInt();
		}
		byte gold = rd.getByte();
		int mapid3 = rd.getInt();
		byte exp = rd.getByte();
		int mapid4 = rd.getInt();
		byte pogold = rd.getByte();

		string temp = mapid + "," + itemid + "," + mapid2 + "," + itemid2 + "," +
			gold + "," + mapid3 + "," + exp + "," + mapid4 + "," + pogold;
		HangPanel.HangInfo = temp;
		if(mapid != 0)
		{
			HangPanel.IsOutLine = true;
		}
		UIManager.AddMessage(UIManager.UIEvent.HangRefresh,0,0,null);
	}
	#endregion
	#region 离线挂机补偿
	public static void HangFrozen(byte f)
	{
		SendPackaging sp = new SendPackaging(10503);
		
		sp.addByte(f);
		Send(sp);
	}
	#endregion
	
	#region 需要购买奖池点数
	/// <summary>
	/// Sends the main type and the subtype as two bytes.
	/// </summary>
	public static void C2S_BuyPrizeDrawBoxProtrol(byte mainType, byte subType)
	{
		SendPackaging rd = new SendPackaging(10901); 
		rd.addByte(mainType);																   //mainType
		rd.addByte(subType);								     							   //subType
		Send(rd);
	}
	#endregion
	#region 接收到宝箱信息
	/// <summary>
	/// Passes the box records to PrizeDrawDataMgr and posts the event only when at least one record
	/// arrived.
	/// </summary>
	public static void PrizeDrawPanelInfo(ReceiveParse rd)
	{
		List<PrizeDrawDataMgr.sBoxBaseMsgInfo> baseMsgInfo = new List<PrizeDrawDataMgr.sBoxBaseMsgInfo>();
		
		byte count = rd.getByte();
		
		for (byte i = 0; i < count; ++i) {
			PrizeDrawDataMgr.sBoxBaseMsgInfo sBaseInfo;  					           		   // prize draw box base message info
			sBaseInfo = new PrizeDrawDataMgr.sBoxBaseMsgInfo();
			
			sBaseInfo.emBoxType = (PrizeDrawDataMgr.eBoxType)rd.getByte();                 // eBoxType
			
			sBaseInfo.lRemainingTime = rd.getLong();                                       // 下次免费剩余时间
			sBaseInfo.byCurFreeTimes = rd.getByte();                                       // 用于免费次数类型
			sBaseInfo.isFirst = rd.getByte();											   // 是否为第一次打开
			
			baseMsgInfo.Add(sBaseInfo);
		}
		
		if (0 < baseMsgInfo.Count)
		{
			PrizeDrawDataMgr.GetInstance().ProcessBoxBaseMsgInfo(baseMsgInfo);
			
			UIManager.AddMessage (UIManager.UIEvent.PrizeDraw_BoxBaseMsgInfo, 0, 0, null);
		}
	}

	/// <summary>
	/// Passes the reward records to PrizeDrawDataMgr and posts the event only when at least one
	/// record arrived.
	/// </summary>
	public static void PrizeDrawPanelRewardInfo(ReceiveParse rd)
	{
		List<PrizeDrawDataMgr.m_sRewardInfo> rewardInfo = new List<PrizeDrawDataMgr.m_sRewardInfo>();
		
		byte count = rd.getByte();
		
		for (byte i = 0; i < count; ++i) {
			PrizeDrawDataMgr.m_sRewardInfo sRewardInfo; 				               		   // prize draw reward info
			sRewardInfo = new PrizeDrawDataMgr.m_sRewardInfo();
			
			sRewardInfo.iItmeId = rd.getInt();                                             // 物品编号
			sRewardInfo.iItemNums = rd.getByte();                                          // 物品个数
		
			rewardInfo.Add(sRewardInfo);
		}

		if (0 < rewardInfo.Count)
		{
			PrizeDrawDataMgr.GetInstance().ProcessBoxRewardMsgInfo(rewardInfo);
			
			UIManager.AddMessage (UIManager.UIEvent.PrizeDraw_BoxRewardMsgInfo, 0, 0, null);
		}
	}
	#endregion
	
	#region 竞技场信息
    public static void Start_Arena()
    {
		SendPackaging sp = new SendPackaging(5010);
        Send(sp);
    }
	
	/// <summary>
	/// Sends the self flag as one byte under protocol 1102.
	/// </summary>
	public static void Open_Arena(byte self)
	{
		SendPackaging sp = new SendPackaging(1102);
		sp.addByte(self);
        Send(sp);
	}
	
	public static void Get_Honor()
	{
		SendPackaging sp = new SendPackaging(1104);
        Send(sp);
	}
	
	public static void Ask_ArenaInfo(int fid)
	{
		SendPackaging sp = new SendPackaging(1103);
		sp.addInt(fid);
        Send(sp);
	}
	#endregion
}
