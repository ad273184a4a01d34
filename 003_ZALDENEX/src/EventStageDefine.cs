/// <summary>
/// Definitions of the story event stage.
/// </summary>
public static class EventStageDefine
{
	/// <summary>
	/// Side a speaking character stands on.
	/// </summary>
	public enum EPos
	{
		eLeft,
		eRight,
	}
}
