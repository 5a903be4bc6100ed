/*
 * Keeps the chat history for each channel as rich-text strings and handles item links embedded in
 * messages. ChangeSaveString takes an incoming chat record and decodes its item links through
 * DecryptionText. It then builds the coloured display line and passes it to SaveString, which
 * files it into capped per-channel lists. EncryptText turns the player's own "<key>" references
 * into "<roleID|key|itemID|quality>" tokens for sending. DecryptionText turns those tokens back
 * into numbered display links and records each one with SaveEquipInfo, so GetInfoByIndex can look
 * it up later. All of these methods share the running link counter and the name-to-id map.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatBarManager
{	
	/// <summary>
	/// Inserted in front of every sender or receiver name that ChangeSaveString writes.
	/// </summary>
	const string press_name_tag = "[g00000]";
	/// <summary>
	/// Each history list holds finished display strings, oldest first; AutoAddString trims it from
	/// the front.
	/// </summary>
	List<string> Channel_All = new List<string>();
	List<string> Channel_World = new List<string>();
	List<string> Channel_Society = new List<string>();
	List<string> Channel_Team = new List<string>();
	List<string> Channel_Oneself = new List<string>();
	List<string> Channel_System = new List<string>();
	List<string> Channel_Locate = new List<string>();
	List<string> Channel_Record = new List<string>();
	/// <summary>
	/// AutoAddString checks the count before adding, so a list can reach Max_Num + 1 entries (81).
	/// </summary>
	int Max_Num = 80;
	public StateData.ChannelType	m_ShowChannel = StateData.ChannelType.World;
	/// <summary>
	/// Chooses which history list GetCurChannelList returns.
	/// </summary>
	public StateData.ChannelType	m_CheckChannel;
	public int 		mapIndex;//发送的地图的Index;
	/// <summary>
	/// Builds the display line for one received chat, stores it through SaveString and returns it.
	/// Returns an empty string, storing nothing, for channels without a case and for private chats
	/// missing either name.
	/// </summary>
	public string ChangeSaveString(StateData.pChat chat)
	{
        StateData.ChannelType type = chat.type;
        string strColor = GetChannelColor(type);
        // Item tokens are decoded first, so the sensitive-word check below sees the item names and
        // not the raw tokens.
        string message = DecryptionText(chat.sContents, type);
		if (chat.type != StateData.ChannelType.System && chat.type != StateData.ChannelType.Record)
		{
			message = LBTool.CheckSensitiveWords(message);	
		}
        string senderName = chat.sSenderName;
        string receiveName = chat.sReceiveName;
		// Names are registered before the switch, so even messages that are later dropped still
		// fill the name-to-id map.
		AddName(chat.sReceiveName, chat.nReceiveId);
		AddName(chat.sSenderName, chat.nSenderId);
        switch (type)
        {
            case StateData.ChannelType.World:
                {
                    strColor += LBTool.GetLanguage(-130001);
                    // The channel label is closed with color_end, the name gets its own colour and
                    // tag, and the channel colour is reopened for the message body.
                    strColor += color_end + color_playerName + press_name_tag + senderName + color_end;
                    strColor += GetChannelColor(type) + LBTool.GetLanguage(-130014) + message + color_end;
                    break;
                }    
            case StateData.ChannelType.Guild:
                {
                    // A guild message whose sender id is 0 is shown without a sender name.
                    if (chat.nSenderId == 0)
                    {
                        strColor += LBTool.GetLanguage(-130002) + color_end;
                        strColor += GetChannelColor(type) + message + color_end;
                    }
                    else
                    {
                        strColor += LBTool.GetLanguage(-130002);
                        strColor += color_end + color_playerName + press_name_tag + senderName + color_end;
                        strColor += GetChannelColor(type) + LBTool.GetLanguage(-130014) + message + color_end;
                    }
                    break;
                }
            case StateData.ChannelType.Team:
                {
                    strColor += LBTool.GetLanguage(-130003);
                    strColor += color_end + color_playerName + press_name_tag + senderName + color_end;
                    strColor += GetChannelColor(type) + LBTool.GetLanguage(-130014) + message + color_end;
                    break;
                }
            case StateData.ChannelType.Private:
                {
                    if (string.IsNullOrEmpty(senderName) || string.IsNullOrEmpty(receiveName))
                        return string.Empty;
                    // If the local player is the receiver, the sender's name is shown; otherwise
                    // the player sent it, and the receiver's name is shown with the language
                    // entries in a different order.
                    if (receiveName.Equals(NetData.player.name))
                    {
                        strColor += LBTool.GetLanguage(-130004);
                        strColor += color_end + color_playerName + press_name_tag + senderName + color_end;
                        strColor += GetChannelColor(type) + LBTool.GetLanguage(-130020) + LBTool.GetLanguage(-130021);  
                        strColor += LBTool.GetLanguage(-130022) + LBTool.GetLanguage(-130014) + message + color_end;
                    }
                    else
                    {
                        strColor += LBTool.GetLanguage(-130004);
                        strColor += LBTool.GetLanguage(-130021);
                        strColor += LBTool.GetLanguage(-130020);
                        strColor += color_end + color_playerName + press_name_tag + receiveName + color_end;
                        strColor += GetChannelColor(type) + LBTool.GetLanguage(-130022);
                        strColor += LBTool.GetLanguage(-130014) + message + color_end;
                    }
                    break;
                }
            case StateData.ChannelType.System:
                {
                    strColor += LBTool.GetLanguage(-130005) + color_end;
                    strColor += GetChannelColor(type) + message + color_end;
                    break;
                }
            case StateData.ChannelType.Locate:
            {
                strColor += LBTool.GetLanguage(-130023);
                strColor += color_end + color_playerName + press_name_tag + senderName + color_end;
                strColor += GetChannelColor(type) + LBTool.GetLanguage(-130014) + message + color_end;
                break;
            }         
            case StateData.ChannelType.Record:
                {
                    // Record lines carry no label: color_end only closes the colour opened by
                    // GetChannelColor.
                    strColor += color_end;
                    strColor += GetChannelColor(type) + message + color_end;
                    break;
                }
            default:
                return string.Empty;
        }
        // Only the channel type and the finished text are copied into the stored record; names and
        // ids are not kept.
        StateData.pChat save = new StateData.pChat();
        save.type = chat.type;
        save.sContents = strColor;
        SaveString(save);
		return strColor;
	}
    /// <summary>
    /// Files a finished line into its channel list and, except for Record, into the All list as
    /// well. Guild goes to Channel_Society and Private to Channel_Oneself. A System line is copied
    /// into the World, Guild, Team, System, Private and Locate lists, so it appears in each of
    /// those tabs.
    /// </summary>
    public void SaveString(StateData.pChat chat)
    {
        StateData.ChannelType type = chat.type;
        string message = chat.sContents;
        switch (type)
        {
        case StateData.ChannelType.World:
            {
                AutoAddString(Channel_World, message);
                break;
            }
        case StateData.ChannelType.Guild:
            {
                AutoAddString(Channel_Society, message);
                break;
            }
        case StateData.ChannelType.Team:
            {
                AutoAddString(Channel_Team, message);
                break;
            }
        case StateData.ChannelType.Private:
            {
                AutoAddString(Channel_Oneself, message);
                break;
            }
        case StateData.ChannelType.Locate:
            {
                AutoAddString(Channel_Locate, message);
                break;
            }
        case StateData.ChannelType.System:
            {
                AutoAddString(Channel_World, message);
                AutoAddString(Channel_Society, message);
                AutoAddString(Channel_Team, message);
                AutoAddString(Channel_System, message);
                AutoAddString(Channel_Oneself, message);
                AutoAddString(Channel_Locate, message);
                break;
            }
        case StateData.ChannelType.Record:
            {
                AutoAddString(Channel_Record, message);
                // Return, not break: Record lines are kept out of Channel_All.
                return;
            }
        }
        // Types with no case above, such as All, are still added here.
        AutoAddString(Channel_All, message);
    }
	/// <summary>
	/// Drops the oldest entry when the list is already over Max_Num, then appends. For example, at
	/// 81 entries one is removed and one added, so the count stays at 81.
	/// </summary>
	private void AutoAddString(List<string> list,string str)
	{
		if(list.Count > Max_Num)
		{
			list.RemoveAt(0);
		}
		list.Add(str);	
	}
	/// <summary>
	/// Returns the list field itself and not a copy, so later SaveString calls show up in it.
	/// Returns null for a channel type with no list.
	/// </summary>
	public List<string> GetCurChannelList()
	{
		switch(m_CheckChannel)
		{
		  case StateData.ChannelType.All:
			  return 	Channel_All;
		  case StateData.ChannelType.World:
			  return 	Channel_World;
		  case StateData.ChannelType.Guild:
			  return 	Channel_Society;
		  case StateData.ChannelType.Team:
			  return 	Channel_Team;
		  case StateData.ChannelType.Private:
			  return 	Channel_Oneself;
		  case StateData.ChannelType.System:
			  return 	Channel_System;
		  case StateData.ChannelType.Locate:
			  return 	Channel_Locate;
		  case StateData.ChannelType.Record:
			  return 	Channel_Record;
		  default:
			  return null;  		  	 
		}
	}
    /// <summary>
    ///  根据频道类型设置其聊天内容的显示颜色
    /// </summary>
    /// <param name="style"></param>
    /// <returns></returns>
    public string GetChannelColor(StateData.ChannelType style)
    {
        // All, and any type not listed below, gets an empty prefix, so its text keeps whatever
        // colour is already active.
        string tempStr = "";
        switch (style)
        {
            case StateData.ChannelType.World:
                {
                    tempStr = "[FF9000]";
                    break;
                }
            case StateData.ChannelType.Guild:
                {
                    tempStr = "[0064FF]";
                    break;
                }
            case StateData.ChannelType.Team:
                {
                    tempStr = "[00FF00]";
                    break;
                }
            case StateData.ChannelType.Private:
                {
                    tempStr = "[FF00FF]";
                    break;
                }
            case StateData.ChannelType.System:
                {
                    tempStr = "[FF0000]";
                    break;
                }
            case StateData.ChannelType.Locate:
                {
                    tempStr = "[FFFFFF]";
                    break;
                }
            case StateData.ChannelType.Record:
                {
                    tempStr = "[0080FF]";
                    break;
                }
        }
        return tempStr;
    }
    /*
	 *功能：加密文本
	 *str：加密的文本
	 *return：加密的文本
	 */
	public string EncryptText(string str)
    {
        string results = string.Empty;
        if (str != null && !str.Equals(string.Empty))
        {
            // Position of the '<' that is still open, or -1. Characters after an open '<' are held
            // back until its '>' arrives.
            int currentIndex = -1;
            char[] chars = str.ToCharArray();
            for (int i = 0; i < str.Length; i++)
            {
                if (chars[i] == press_equip_left)
                {
                    // A second '<' before any '>' writes out the earlier unclosed text as it was
                    // and starts a new token here.
                    if (currentIndex != -1)
                    {
                        results += str.Substring(currentIndex, i - currentIndex);
                        currentIndex = -1;
                    }
                    currentIndex = i;
                }
                else if (chars[i] == press_equip_right)
                {
                    if (currentIndex != -1)
                    {
                        // Empty brackets "<>": only the '<' is appended here.
                        if (i - currentIndex - 1 <= 0)
                        {
                            results += str.Substring(currentIndex, i - currentIndex);
                        }
                        else
                        {
                            string id = str.Substring(currentIndex + 1, i - currentIndex - 1);//装备的key。
                            int key = 0;
                            if (int.TryParse(id, out key))
                            {
                                int itemid = 0;
                                byte quality = 0;
                                if (pasteList.ContainsKey(key))
                                {
                                    itemid = pasteList[key].Key;
                                    quality = (byte)pasteList[key].Value;
                                }
                                // Unknown keys and item id 0 keep the original "<key>" text,
                                // including its '>'.
                                if (itemid == 0)
                                {
                                    results += str.Substring(currentIndex, i - currentIndex+1);
                                }
                                else
                                {
                                    // The quality is cast to byte, so it is sent as its number.
                                    results += press_equip_left + NetData.player.roleID.ToString()
                                                  + "|" + key.ToString()
                                                  + "|" + itemid.ToString()
                                                  + "|" + quality.ToString() + press_equip_right;
                                }
                            }
                            else
                                results += str.Substring(currentIndex, i - currentIndex + 1);
                        }
                        currentIndex = -1;
                    }
                    else
                        results += chars[i];
                }
                else if (currentIndex == -1)
                    results += chars[i];
            }
            // A '<' that is never closed is copied through with all text after it.
            if (currentIndex != -1)
            {
                results += str.Substring(currentIndex);
                currentIndex = -1;
            }          
        }
        return results;
    }
	/*
	 *功能：解析语言
	 *str：解析的语言
	 *return：解析的语言
	 */
	public string DecryptionText(string str, StateData.ChannelType channel)
	{
        string results = string.Empty;
        if (str != null && !str.Equals(string.Empty))
        {
            int currentIndex = -1;
            char[] chars = str.ToCharArray();
            for (int i = 0; i < str.Length; i++)
            {
                if (chars[i] == press_equip_left)
                {
                    if (currentIndex != -1)
                    {
                        results += str.Substring(currentIndex, i - currentIndex);
                        currentIndex = -1;
                    }
                    currentIndex = i;
                }
                else if (chars[i] == press_equip_right)
                {
                    if (currentIndex != -1)
                    {
                        if (i - currentIndex - 1 <= 0)
                        {
                            results += str.Substring(currentIndex, i - currentIndex);
                        }
                        else
                        {
                            string paste = str.Substring(currentIndex + 1, i - currentIndex - 1);
                            string[] pasteSplit = paste.Split('|');

                            // Only a token that splits into exactly four parts is decoded;
                            // anything else, such as an unsent "<3>", is copied as text.
                            if (pasteSplit != null && pasteSplit.Length == 4)
                            {
                                PasteEquipInfo pasteEquip = new PasteEquipInfo();
                                // A part that fails to parse leaves 0 in its field.
                                int.TryParse(pasteSplit[0], out pasteEquip.playerID);
                                int.TryParse(pasteSplit[1], out pasteEquip.id);
                                int.TryParse(pasteSplit[2], out pasteEquip.itemID);
                                int quality = 0;
                                int.TryParse(pasteSplit[3], out quality);
                                pasteEquip.quality = (StateData.Quality)((byte)quality);
                                XmlData.s_itemTemplate item = UIData.GetItemByItemId(pasteEquip.itemID);
                                // A name id of 0 means no usable template, so the token is left as
                                // raw text.
                                if (item.name != 0)
                                {
                                    // Takes the next number from the shared counter, so link
                                    // numbers are unique across all channels during this object's
                                    // life.
                                    pasteEquip.index = index++;
                                    results += UIData.ColorToString(UIDataShare.GetQualityColor(pasteEquip.quality)) + "[i" + IntToString(pasteEquip.index) + "]"
                                        + press_equip_left + LBTool.GetLanguage(item.name) + press_equip_right + color_end;

                                    SaveEquipInfo(channel, pasteEquip);
                                }
                                else
                                {
                                    results += str.Substring(currentIndex, i - currentIndex + 1);
                                }
                            }
                            else
                            {
                                results += str.Substring(currentIndex, i - currentIndex + 1);
                            }
                        }
                        currentIndex = -1;
                    }
                    else
                        results += chars[i];
                }
                else if (currentIndex == -1)
                    results += chars[i];
            }
            if (currentIndex != -1)
            {
                results += str.Substring(currentIndex);
                currentIndex = -1;
            }
        }
        return results;

	}
	//数值转换成5位数的字符串
	public string IntToString(int num)
	{
		string str = string.Empty;
		for(int i=0;i<5 - num.ToString().Length;i++)
		{
			str += "0";
		}
		str += num.ToString();
		return str;
	}
	/*
	 *功能：保存装备信息
	 *equip：保存的装备
	 */
	public void SaveEquipInfo(StateData.ChannelType channel, PasteEquipInfo info)
	{
		switch(channel)
		{
			case StateData.ChannelType.World:
			{
				if(pasteEquipInfoListWorld.Count > infoMax)
				{
					pasteEquipInfoListWorld.RemoveAt(0);	
				}
				pasteEquipInfoListWorld.Add(info);
				break;
			}			
			case StateData.ChannelType.Guild:
			{
				if(pasteEquipInfoListSociety.Count > infoMax)
				{
					pasteEquipInfoListSociety.RemoveAt(0);	
				}
                pasteEquipInfoListSociety.Add(info);
                break;
			}			
			case StateData.ChannelType.Team:
			{
				if(pasteEquipInfoListTeam.Count > infoMax)
				{
					pasteEquipInfoListTeam.RemoveAt(0);	
				}
				pasteEquipInfoListTeam.Add(info);
				break;
			}			
			case StateData.ChannelType.Private:
			{
				if(pasteEquipInfoListOneself.Count > infoMax)
				{
					pasteEquipInfoListOneself.RemoveAt(0);	
				}
				pasteEquipInfoListOneself.Add(info);
				break;
			}			
			case StateData.ChannelType.Locate:
			{
				if(pasteEquipInfoListLocate.Count > infoMax)
				{
					pasteEquipInfoListLocate.RemoveAt(0);	
				}
				pasteEquipInfoListLocate.Add(info);
				break;
			}			
			case StateData.ChannelType.System:
			{
				if(pasteEquipInfoListSystem.Count > infoMax)
				{
					pasteEquipInfoListSystem.RemoveAt(0);	
				}
                pasteEquipInfoListSystem.Add(info);
                break;
			}		
            case StateData.ChannelType.Record:
            {
                if (pasteEquipInfoListRecord.Count > infoMax)
                {
                    pasteEquipInfoListRecord.RemoveAt(0);
                }
                pasteEquipInfoListRecord.Add(info);
                break;
            }
        }
		if(pasteEquipInfoListAll.Count > infoMax)
		{
			pasteEquipInfoListAll.RemoveAt(0);	
		}
		pasteEquipInfoListAll.Add(info);
	}
	/*
	 *功能：获取粘贴装备信息
	 *channel：频道
	 *index：贴内容列表的位置。
	 *返回：粘贴装备信息
	 */
	public PasteEquipInfo GetInfoByIndex(StateData.ChannelType channel, int index)
	{
		List<PasteEquipInfo> infoList = null;
		switch(channel)
		{
			case StateData.ChannelType.World:
			{
				infoList = pasteEquipInfoListWorld;	
				break;
			}			
			
			case StateData.ChannelType.Guild:
			{
				infoList = pasteEquipInfoListSociety;	
				break;
			}
			
			case StateData.ChannelType.Team:
			{
				infoList = pasteEquipInfoListTeam;	
				break;
			}
			
			case StateData.ChannelType.Private:
			{
				infoList = pasteEquipInfoListOneself;	
				break;
			}
			
			case StateData.ChannelType.Locate:
			{
				infoList = pasteEquipInfoListLocate;	
				break;
			}
			
			case StateData.ChannelType.System:
			{
				infoList = pasteEquipInfoListSystem;	
				break;
			}
			
			case StateData.ChannelType.All:
			{
				infoList = pasteEquipInfoListAll;	
				break;
			}
			case StateData.ChannelType.Record:
			{
				infoList = pasteEquipInfoListRecord;
				break;
			}
		}
		if(infoList != null)
		{
			foreach(PasteEquipInfo info in infoList)
			{
				if(info.index == index)
				{
					return info;
				}
			}
		}
		// Once a link has been trimmed out of its list, a search for it ends up here too.
		return new PasteEquipInfo();
	}
	/*
	 *功能：增加名字
	 *name：名字
	 *id：id
	 */
	private void AddName(string name, int id)
	{
		if(name == null || name.Equals(string.Empty) || id == 0)
	    {
		     return;	
	    }
	    if(!nameList.ContainsKey(name))
	    {
		    nameList.Add(name,id);
		}
	}
	
	/*
	 *功能：根据名字获取id
	 *name：名字
	 *返回：id	
	 */
	public int GetId(string name)
	{
		if(name == null || name.Equals(string.Empty))
	    {
		     return 0;	
	    }
		if(nameList.ContainsKey(name))
		{
			return nameList[name];
		}
		return 0;
	}
	
	/*
	 *功能：保存自动寻路数据
	 *map：自动寻路数据
	 */
	public void SaveAutoMap(PasteAutoMap map)
	{
		if(pasteAutoMapList.Count > infoMax)
		{
			pasteAutoMapList.RemoveAt(0);	
		}
		pasteAutoMapList.Add(map);
	}
	
	/*
	 *功能：获取自动寻路数据
	 *index：索引
	 *返回：自动寻路数据	
	 */
	public PasteAutoMap GetAutoMap(int index)
	{
		foreach(PasteAutoMap map in pasteAutoMapList)
		{
			if(map.index == index)
			{
				return map;
			}
		}
		return null;
	}
	
	public class PasteAutoMap
	{
		public int index;
		public int mapID;
		public int x;
		public int y;
		public int z;
	}
	/// <summary>
	/// Details of one decoded item link. index is the number shown after "[i" in the display text;
	/// id is the sender's paste key.
	/// </summary>
	public struct PasteEquipInfo
	{
		public int index;
		public int playerID;
		public int id;
		public int itemID;
		public StateData.Quality quality;
	}
    
	public const string color_playerName = "[00A0EE]";//蓝色
	public const string color_gray = "[888888]";//灰色
	public const string color_end = "[-]";//结识符
	public const char press_equip_left = '<';//粘贴佩戴的左标记
	public const char press_equip_right = '>';//粘贴佩戴的右标记	

	List<PasteEquipInfo> pasteEquipInfoListAll = new List<PasteEquipInfo>();
	List<PasteEquipInfo> pasteEquipInfoListWorld = new List<PasteEquipInfo>();
	List<PasteEquipInfo> pasteEquipInfoListSociety = new List<PasteEquipInfo>();
	List<PasteEquipInfo> pasteEquipInfoListTeam = new List<PasteEquipInfo>();
	List<PasteEquipInfo> pasteEquipInfoListOneself = new List<PasteEquipInfo>();
	List<PasteEquipInfo> pasteEquipInfoListSystem = new List<PasteEquipInfo>();
	List<PasteEquipInfo> pasteEquipInfoListLocate = new List<PasteEquipInfo>();
	List<PasteEquipInfo> pasteEquipInfoListRecord = new List<PasteEquipInfo>();

	/// <summary>
	/// Link counter, read and incremented only in DecryptionText.
	/// </summary>
	int index = 1;//计数，增加不会重复。
	int infoMax = 100;//保存的最大条数

	public const int SaveInputMaxNum = 5; //记录输入的字符的数量
	public List<string> inputList = new List<string>(); //记录输入的字符	

	/// <summary>
	/// Filled by AddName from every chat passed to ChangeSaveString; read by GetId.
	/// </summary>
	Dictionary<string,int> nameList = new Dictionary<string, int>();//存储名字和id；

	public List<string> oneselfNameList = new List<string>();//私聊的人员名字

	public string lastOneselfName = string.Empty;//最后一次私聊的对象

	List<PasteAutoMap> pasteAutoMapList = new List<PasteAutoMap>();
    /// <summary>
    /// 进行粘贴操作的道具信息
    /// </summary>
    public Dictionary<int, KeyValuePair<int, StateData.Quality>> pasteList = new Dictionary<int, KeyValuePair<int, StateData.Quality>>();
}
