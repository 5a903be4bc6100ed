/// <summary>
/// Views asked of 15002 Send_Guild_View.
/// </summary>
public enum eGuildViewType : byte
{
	Info = 1, Request
}
