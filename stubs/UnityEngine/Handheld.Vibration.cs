// Stand-in for UnityEngine.Handheld.Vibrate: the device vibration (no motor here: each call is counted and logged).
namespace UnityEngine
{
	public static partial class Handheld
	{
		/// <summary>How many times the device was asked to vibrate.</summary>
		public static int VibrateCount { get; private set; }

		/// <summary>Counts and logs one vibration.</summary>
		public static void Vibrate()
		{
			VibrateCount++;
			Debug.Log("Handheld.Vibrate (" + VibrateCount + ")");
		}
	}
}
