// Stand-in for UnityEngine.GUILayout (members the game's debug screens call): a text label in the layout.
namespace UnityEngine
{
	public static partial class GUILayout
	{
		/// <summary>A label laid out at the next place (it takes the place, nothing is drawn).</summary>
		public static void Label(string text, params GUILayoutOption[] options)
		{
			Next(options, ButtonHeight);
		}
	}
}
