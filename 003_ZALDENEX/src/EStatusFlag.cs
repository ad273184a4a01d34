/// <summary>
/// Hunt fever state of a hunt end (RocHuntEnd.HuntfeverStatus).
/// </summary>
public static class EStatusFlag
{
	/// <summary>The gauge stayed in its level.</summary>
	public const int NONE = 0;

	/// <summary>The gauge reached another level.</summary>
	public const int CHANGE = 1;
}
