// Stand-in for UnityEngine.SystemInfo: the device's capabilities, as the device reports them (settable here).
namespace UnityEngine
{
	/// <summary>
	/// What the device's hardware can do.
	/// </summary>
	public static partial class SystemInfo
	{
		/// <summary>Whether the graphics can run image effects; true unless set.</summary>
		public static bool supportsImageEffects { get; set; } = true;
	}
}
