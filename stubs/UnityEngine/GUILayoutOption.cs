// Stand-in for UnityEngine.GUILayoutOption: a fixed width or height given to a GUILayout control.
namespace UnityEngine
{
	/// <summary>A layout option made by GUILayout.Width/Height.</summary>
	public sealed partial class GUILayoutOption
	{
		internal readonly bool m_IsWidth;
		internal readonly float m_Value;

		internal GUILayoutOption(bool isWidth, float value)
		{
			m_IsWidth = isWidth;
			m_Value = value;
		}

		/// <summary>The width (or height) among <paramref name="options"/>, or <paramref name="fallback"/>.</summary>
		internal static float Find(GUILayoutOption[] options, bool width, float fallback)
		{
			if (options != null)
			{
				foreach (GUILayoutOption o in options)
				{
					if (o != null && o.m_IsWidth == width)
					{
						return o.m_Value;
					}
				}
			}
			return fallback;
		}
	}
}
