using UnityEngine;

/// <summary>
/// The touch panel over the whole hunt screen: while valid, it takes the touches (nothing under it
/// reacts) and a touch tells the scene (the "touch to start" of the hunt).
/// </summary>
public class UIPanelTouch : MonoBehaviour
{
	private bool m_Valid;

	public void Valid(bool valid)
	{
		m_Valid = valid;
		Collider collider = GetComponent<Collider>();
		if (collider != null)
		{
			collider.enabled = valid;
		}
	}

	void Update()
	{
		if (m_Valid && Input.GetMouseButtonDown(0) && SceneHunt.SharedInstance != null)
		{
			SceneHunt.SharedInstance.BtnPanelTouch();
		}
	}
}
