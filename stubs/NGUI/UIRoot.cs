// Replacement for NGUI 2.x UIRoot: the top object of a UI, scaled so that one unit is one pixel of a fixed screen height.
using UnityEngine;

/// <summary>
/// Root of a UI hierarchy: scales itself to 2 / <see cref="manualHeight"/> so the UI is laid out for that screen height.
/// </summary>
public class UIRoot : MonoBehaviour
{
	public bool automatic = false;
	public int manualHeight = 720;

	protected void Update()
	{
		int height = automatic ? Screen.height : manualHeight;
		if (height > 0)
		{
			float size = 2f / height;
			Vector3 ls = transform.localScale;
			if (ls.x != size || ls.y != size || ls.z != size)
			{
				transform.localScale = new Vector3(size, size, size);
			}
		}
	}
}
