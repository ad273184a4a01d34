using UnityEngine;

/// <summary>
/// The touch side of a revolver: a flick across it turns the revolver one step (towards the flick),
/// and the field buttons turn it by several. Disabled, it takes no input (the revolver is locked).
/// </summary>
public class UIRevolverRoot : MonoBehaviour
{
	[SerializeField] private UIRevolverRootView _View;

	/// <summary>
	/// Pixels a drag must cover to count as a flick.
	/// </summary>
	[SerializeField] private float _FlickDistance = 40f;

	private float m_DragX;

	private UIRevolverRootView View
	{
		get
		{
			if (_View == null)
			{
				_View = GetComponent<UIRevolverRootView>();
			}
			return _View;
		}
	}

	/// <summary>
	/// Turns forwards by the given steps, unless the revolver is locked.
	/// </summary>
	public void ForceNext(int steps)
	{
		if (enabled)
		{
			View.Move(steps);
		}
	}

	/// <summary>
	/// Turns backwards by the given steps, unless the revolver is locked.
	/// </summary>
	public void ForcePrev(int steps)
	{
		if (enabled)
		{
			View.Move(-steps);
		}
	}

	private void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			m_DragX = 0f;
			return;
		}
		// A flick to the left brings the next item in from the right.
		if (m_DragX <= -_FlickDistance)
		{
			ForceNext(1);
		}
		else if (m_DragX >= _FlickDistance)
		{
			ForcePrev(1);
		}
		m_DragX = 0f;
	}

	private void OnDrag(Vector2 delta)
	{
		m_DragX += delta.x;
	}
}
