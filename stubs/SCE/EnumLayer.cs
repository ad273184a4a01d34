// Stand-in for SCE.PSP2.Util.EnumLayer of the PS Vita SDK: the input layer IDs handed to PSP2KeyInput.SetCurrentLayerID.

namespace SCE.PSP2.Util
{
	/// <summary>
	/// Input layer IDs: the base screen and the window above it (the game's windows use 0 and 100 the same way).
	/// </summary>
	public static class EnumLayer
	{
		/// <summary>The base screen's layer.</summary>
		public const int Trunk = 0;

		/// <summary>The layer of a window opened over the base screen.</summary>
		public const int Window = 100;
	}
}
