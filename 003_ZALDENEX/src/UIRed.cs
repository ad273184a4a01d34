using UnityEngine;

/// <summary>
/// The red overlay that flashes over the screen when the player takes damage: hidden until
/// Visible, hidden again by Invisible. CardGetInvisible hides it while a card is being got;
/// Invalid hides it for good (time up), so later Visible calls show nothing.
/// </summary>
public class UIRed : MonoBehaviour
{
	private bool m_IsInvalid;

	/// <summary>
	/// Starts hidden.
	/// </summary>
	public void Init()
	{
		m_IsInvalid = false;
		gameObject.SetActive(false);
	}

	public void Visible()
	{
		if (m_IsInvalid) return;
		gameObject.SetActive(true);
	}

	public void Invisible()
	{
		gameObject.SetActive(false);
	}

	/// <summary>Hides the overlay while the card-get direction plays.</summary>
	public void CardGetInvisible()
	{
		Invisible();
	}

	/// <summary>Hides the overlay and keeps it hidden (the hunt has ended).</summary>
	public void Invalid()
	{
		m_IsInvalid = true;
		Invisible();
	}
}
