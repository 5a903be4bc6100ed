/// <summary>
/// Whom an item may be used on (objectLimit).
/// </summary>
public enum ItemLimitType : byte
{
	Player = 1
}
