/// <summary>
/// Depths (PS Vita key layers) of the UI layers: the normal screen, windows over it, and dialogs
/// over those.
/// </summary>
public static class eUIDepth
{
	public const int Normal = 0;
	public const int Window = 10;
	public const int Dialog = 20;
}
