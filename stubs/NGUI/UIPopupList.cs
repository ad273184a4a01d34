// Replacement for NGUI 2.x UIPopupList: a drop-down list of strings with one selected.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drop-down list: setting <see cref="selection"/> shows it in <see cref="textLabel"/> and sends
/// <see cref="functionName"/> (with the selected string) to <see cref="eventReceiver"/>.
/// </summary>
public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public UILabel textLabel;
	public GameObject eventReceiver;
	public string functionName = "OnSelectionChange";

	[SerializeField] string m_Selection;
	bool m_IsOpen = false;
	const string DROP_DOWN = "Drop-down List";

	/// <summary>
	/// True while the list is dropped down.
	/// </summary>
	public bool isOpen
	{
		get { return m_IsOpen; }
	}

	/// <summary>
	/// The selected item.
	/// </summary>
	public string selection
	{
		get { return m_Selection; }
		set
		{
			if (m_Selection == value)
			{
				return;
			}
			m_Selection = value;
			if (textLabel != null)
			{
				textLabel.text = value;
			}
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			{
				eventReceiver.SendMessage(functionName, m_Selection, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// A click opens the list, a second click closes it. The open list is the child "Drop-down List" with one object
	/// per item, named by its text; pressing one selects it (OnItemClick) and closes the list.
	/// </summary>
	protected void OnClick()
	{
		if (enabled)
		{
			m_IsOpen = !m_IsOpen;
			Transform list = transform.FindChild(DROP_DOWN);
			if (list != null)
			{
				Destroy(list.gameObject);
			}
			if (m_IsOpen)
			{
				GameObject made = new GameObject(DROP_DOWN);
				made.transform.parent = transform;
				foreach (string item in items)
				{
					GameObject row = new GameObject(item);
					row.transform.parent = made.transform;
					row.AddComponent<UILabel>().text = item;
					row.AddComponent<BoxCollider>();
					UIButtonMessage message = row.AddComponent<UIButtonMessage>();
					message.target = gameObject;
					message.functionName = "OnItemClick";
				}
			}
		}
	}

	/// <summary>
	/// An item of the open list was pressed: it becomes the selection and the list closes.
	/// </summary>
	void OnItemClick(GameObject item)
	{
		if (m_IsOpen)
		{
			selection = item.name;
			OnClick();
		}
	}
}
