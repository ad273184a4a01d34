/*
 * Holds two cursor references. DeleteCard clears the change cursor's left link and destroys the
 * card cursor, while Awake removes this component at once.
 */
using UnityEngine;

public class MEUIListPanelCursor : MonoBehaviour
{
	public PSP2CursorBase ChangeCursor;
	public PSP2CursorBase CardCursor;

	public void DeleteCard()
	{
		ChangeCursor.LinkObjectLeft = null;

		Destroy(CardCursor.gameObject);

		CardCursor = null;
	}

	private void Awake()
	{
		Destroy(this);
	}
}
