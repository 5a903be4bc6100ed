/// <summary>
/// Kinds of ModRefresh; a team member's model refresh after its download carries 0.
/// </summary>
public enum ModType : byte
{
	Sex
}
