/// <summary>
/// Operations of 15003 Send_Guild_Opeation.
/// </summary>
public enum eGuildOpeation : byte
{
	GetGuildList = 1, GetMemberList, GetEventList, LeaveGuild, DeleteGuild
}
