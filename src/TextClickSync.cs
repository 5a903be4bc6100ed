/*
 * Acts on a clicked chat link whose first character picks the action. 'g' opens the name menu for
 * another player the chat manager has an id for, 'i' queries a pasted item's details, and 'p'
 * looks up an auto-map entry.
 */
using UnityEngine;
using StateData;
using System;

public class TextClickSync {

    public static void SyncText(string sinfo, string stext)//g xxx i yyy p yyyy
    {
		if(sinfo == null){
			return;
		}
		if(sinfo.Length <=0){
			return;
		}
		switch(sinfo[0])
		{
		case 'g':
            if (!stext.Equals(NetData.player.name))
            {
                int id = NetData.player.chatBarManager.GetId(stext);
                if (id != 0)
				{
                    GameUINameMenu.Instance.OpenMenu(id,stext);
				}
            }
		    break;

        case 'i':
            {
                // Reads the five characters after the tag as a decimal index into the viewed
                // channel, so sinfo needs at least six characters; a non-numeric index sends
                // nothing.
                string index = sinfo.Substring(1, 5);
                int nIndex = 0;
                if (int.TryParse(index, out nIndex))
                {
                    ChatBarManager.PasteEquipInfo info = NetData.player.chatBarManager.GetInfoByIndex(NetData.player.chatBarManager.m_CheckChannel, nIndex);
                    NetWorkManager.Send_Query_Item(info.playerID, info.id);
				}
            }
			break;

        case 'p':
            {
                string index = sinfo.Substring(1, 5);
                int nIndex = 0;
                if (int.TryParse(index, out nIndex))
                {
                    ChatBarManager.PasteAutoMap info = NetData.player.chatBarManager.GetAutoMap(nIndex);
                }
            }
			break;
		}
    }

}
