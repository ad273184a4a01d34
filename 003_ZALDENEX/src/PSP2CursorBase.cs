using UnityEngine;
using ZALDENEX.PSP2;

/// <summary>
/// A target of the key cursor of the handheld build, put on a button. While it has the focus
/// (<see cref="PSP2KeyInput.CurrentCursor"/>) it reads the buttons: the direction buttons move the
/// focus to the linked cursor, Circle presses its button, and the handlers of
/// <see cref="OnInputForceAnyEvent"/> / <see cref="OnInputAnyEvent"/> may take any button first.
/// </summary>
public class PSP2CursorBase : MonoBehaviour
{
	/// <summary>
	/// Takes a button before the cursor acts on it; true when the handler used it.
	/// </summary>
	public delegate bool InputEvent(PSP2CursorBase cursor, PSP2KeyInput.ButtonName button);

	/// <summary>
	/// The input layer the cursor belongs to.
	/// </summary>
	public int LayerID;

	/// <summary>
	/// Its order among the cursors of its layer; the lowest gets the focus when a layer opens.
	/// </summary>
	public int Index;

	/// <summary>
	/// Whether the cursor takes keys while the active layer equals its layer, or while the
	/// active layer is at or above it.
	/// </summary>
	public PSP2CheckLayerIDType CheckLayerIDType = PSP2CheckLayerIDType.Equal;

	public PSP2CursorBase LinkObjectLeft;
	public PSP2CursorBase LinkObjectRight;
	public PSP2CursorBase LinkObjectUp;
	public PSP2CursorBase LinkObjectDown;

	/// <summary>
	/// Handlers asked for every button while the cursor has the focus, whatever the active layer.
	/// </summary>
	public event InputEvent OnInputForceAnyEvent;

	/// <summary>
	/// Handlers asked for every button while the cursor has the focus on its active layer.
	/// </summary>
	public event InputEvent OnInputAnyEvent;

	/// <summary>
	/// True when the active input layer lets this cursor take keys.
	/// </summary>
	public bool IsActiveLayer()
	{
		if (CheckLayerIDType == PSP2CheckLayerIDType.LessThanOrEqual)
		{
			return LayerID <= PSP2KeyInput.CurrentLayerID;
		}
		return LayerID == PSP2KeyInput.CurrentLayerID;
	}

	void Update()
	{
		if (PSP2KeyInput.CurrentCursor != this)
		{
			return;
		}
		PSP2KeyInput.ButtonName button = PSP2KeyInput.ButtonName.None;
		for (int i = 1; i <= (int)PSP2KeyInput.ButtonName.Select; i++)
		{
			if (PSP2KeyInput.GetKeyButtonTrigger((PSP2KeyInput.ButtonName)i))
			{
				button = (PSP2KeyInput.ButtonName)i;
				break;
			}
		}
		if (button == PSP2KeyInput.ButtonName.None)
		{
			return;
		}
		if (Ask(OnInputForceAnyEvent, button) || !IsActiveLayer() || Ask(OnInputAnyEvent, button))
		{
			return;
		}
		switch (button)
		{
		case PSP2KeyInput.ButtonName.Left:	MoveTo(LinkObjectLeft);		break;
		case PSP2KeyInput.ButtonName.Right:	MoveTo(LinkObjectRight);	break;
		case PSP2KeyInput.ButtonName.Up:	MoveTo(LinkObjectUp);		break;
		case PSP2KeyInput.ButtonName.Down:	MoveTo(LinkObjectDown);		break;
		case PSP2KeyInput.ButtonName.Circle:
			if (!MCUIManager.SharedInstance.LockInput)
			{
				UICamera.Press(gameObject);
			}
			break;
		}
	}

	private bool Ask(InputEvent handlers, PSP2KeyInput.ButtonName button)
	{
		if (handlers == null)
		{
			return false;
		}
		bool used = false;
		foreach (InputEvent handler in handlers.GetInvocationList())
		{
			used |= handler(this, button);
		}
		return used;
	}

	private void MoveTo(PSP2CursorBase link)
	{
		if (link != null && link.enabled && link.gameObject.activeInHierarchy)
		{
			PSP2KeyInput.SetCurrentCursor(link);
		}
	}
}
