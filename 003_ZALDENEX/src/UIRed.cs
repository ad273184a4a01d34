using UnityEngine;

/// <summary>
/// The red overlay that flashes over the screen when the player takes damage: hidden until
/// Visible, hidden again by Invisible.
/// </summary>
public class UIRed : MonoBehaviour
{
	/// <summary>
	/// Starts hidden.
	/// </summary>
	public void Init()
	{
		gameObject.SetActive(false);
	}

	public void Visible()
	{
		gameObject.SetActive(true);
	}

	public void Invisible()
	{
		gameObject.SetActive(false);
	}
}
