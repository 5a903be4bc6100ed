/*
 * Holds one mail's sender, text, currency amounts, type, state, time and attachments as plain
 * public fields, with no behaviour of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class MailData
{
	public int id;                          // 邮件ID
	public int senderId;                    // 发送者ID
	public string senderName;               // 发送者名字
	public string title;                    // 邮件标题
	public string content;                  // 邮件内容
	public int gold;                        // 游戏币
    public int bangGold;                    // 绑定游戏币
    public int money;                       // 绑定元宝
    public int bangMoney;                   // RMB
    public StateData.MailType type;         // 邮件类型
    public StateData.MailState state;       // 邮件状态
    public long commitTime;                 // 邮件时间	
	/// <summary>
	/// Starts as an empty list rather than null, so a mail with no attachments can be iterated or
	/// appended to directly.
	/// </summary>
	public List<StateData.sMailAttachment> attachmentList = new List<StateData.sMailAttachment>();
}
