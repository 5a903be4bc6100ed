using UnityEngine;

/// <summary>
/// Guild record; job is the local player's own rank in this guild.
/// </summary>
public class GuildData
{
	public int id;                 // 战盟ID
	public string name;            // 战盟名字
	public int icon;               // 图标
	public int exp;                // 战盟经验
	public int maxExp;             // 战盟可升级的经验
	public short level;            // 战盟等级
	public int num;                // 战盟人数
	public string notice;          // 战盟公告
	public int guilderId;          // 盟主ID
    public string guilderName;     // 盟主名字
    /// <summary>
    /// UI selection flag, not guild state.
    /// </summary>
    public bool isSend;            // 是否为选中框
    public StateData.GuildJob job; // 我的职位
}
