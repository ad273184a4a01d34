// Stand-in for UnityEngine.Input (members the game calls): resetting the axes and held input.
namespace UnityEngine
{
	public static partial class Input
	{
		/// <summary>Sets every axis to 0 and forgets held keys and buttons, as after a release of everything.</summary>
		public static void ResetInputAxes()
		{
			s_Axes.Clear();
			s_KeysHeld.Clear();
			s_KeysDown.Clear();
			for (int i = 0; i < s_MouseHeld.Length; i++)
			{
				s_MouseHeld[i] = false;
				s_MouseDown[i] = false;
			}
		}
	}
}
