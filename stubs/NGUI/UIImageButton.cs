// Replacement for NGUI 2.x UIImageButton: a button that swaps its sprite by state.
using UnityEngine;

/// <summary>
/// Button that shows <see cref="normalSprite"/> or <see cref="disabledSprite"/> on its target sprite.
/// </summary>
public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	bool m_IsEnabled = true;

	/// <summary>
	/// Whether the button takes presses: its collider's switch when it has one; setting it also sets its sprite.
	/// </summary>
	public bool isEnabled
	{
		get
		{
			Collider col = GetComponent<Collider>();
			return (col != null) ? col.enabled : m_IsEnabled;
		}
		set
		{
			m_IsEnabled = value;
			Collider col = GetComponent<Collider>();
			if (col != null)
			{
				col.enabled = value;
			}
			UISprite sprite = (target != null) ? target : GetComponentInChildren<UISprite>();
			string name = value ? normalSprite : disabledSprite;
			if (sprite != null && !string.IsNullOrEmpty(name))
			{
				sprite.spriteName = name;
			}
		}
	}
}
