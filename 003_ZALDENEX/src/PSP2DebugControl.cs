using System;

/// <summary>
/// Debug switches of the handheld build, read in development builds only from the environment
/// (PSP2_FORCE_CASINO_EFFECT: the casino effect ID every casino drum shows).
/// </summary>
public static class PSP2DebugControl
{
	private const string FORCE_CASINO_EFFECT = "PSP2_FORCE_CASINO_EFFECT";

	/// <summary>
	/// The casino effect ID to force, or 0 to use the server's.
	/// </summary>
	public static int GetForceSetCasinoEffect()
	{
		int effectId;
		if (!MCDebug.IsEnable || !int.TryParse(Environment.GetEnvironmentVariable(FORCE_CASINO_EFFECT), out effectId))
		{
			return 0;
		}
		return effectId;
	}
}
