/// <summary>
/// Shared constants of the multi hunt.
/// </summary>
public static class CONFIG
{
	/// <summary>A byte index that points at nothing (no enemy, no region).</summary>
	public const byte ERR_INT_255 = 255;
}
