using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the game's NGUI views. InitInternal* gather the labels, sprites, buttons and PS Vita
/// cursors under the view into dictionaries keyed by object name, so subclasses reach their parts
/// as Labels["Label_Name"], Sprites["..."], Buttons["..."].
/// </summary>
public abstract class MCView : MonoBehaviour
{
	protected Dictionary<string, UILabel> Labels = new Dictionary<string, UILabel>();
	protected Dictionary<string, UISprite> Sprites = new Dictionary<string, UISprite>();
	protected Dictionary<string, UIButtonMessage> Buttons = new Dictionary<string, UIButtonMessage>();
	protected Dictionary<string, PSP2CursorBase> PSP2Cursors = new Dictionary<string, PSP2CursorBase>();

	bool m_IsEnableButton = true;

	/// <summary>
	/// True once the view is destroyed; callbacks that arrive later check it and do nothing.
	/// </summary>
	protected bool isLost { get; private set; }

	/// <summary>
	/// Enables or disables every button of the view.
	/// </summary>
	public bool IsEnableButton
	{
		get { return m_IsEnableButton; }
		set
		{
			m_IsEnableButton = value;
			foreach (UIButtonMessage button in GetComponentsInChildren<UIButtonMessage>(true))
			{
				button.SetEnable(value);
			}
		}
	}

	/// <summary>
	/// Gathers the labels under the view. With isLocalize, each label's text is taken as a
	/// localisation key and replaced by its text.
	/// </summary>
	protected void InitInternalLabel(bool isLocalize = true)
	{
		Labels.Clear();
		foreach (UILabel label in GetComponentsInChildren<UILabel>(true))
		{
			string key = label.gameObject.name;
			if (Labels.ContainsKey(key)) continue;
			Labels.Add(key, label);
			if (isLocalize && !string.IsNullOrEmpty(label.text))
			{
				label.text = Localization.Localize(label.text);
			}
		}
	}

	/// <summary>
	/// Gathers the sprites under the view.
	/// </summary>
	protected void InitInternalSprite()
	{
		Sprites.Clear();
		foreach (UISprite sprite in GetComponentsInChildren<UISprite>(true))
		{
			string key = sprite.gameObject.name;
			if (Sprites.ContainsKey(key)) continue;
			Sprites.Add(key, sprite);
		}
	}

	/// <summary>
	/// Gathers the buttons under the view. With isTargetSelf, buttons without a target send their
	/// message to this view.
	/// </summary>
	protected void InitInternalButton(bool isTargetSelf = true)
	{
		Buttons.Clear();
		foreach (UIButtonMessage button in GetComponentsInChildren<UIButtonMessage>(true))
		{
			string key = button.gameObject.name;
			if (Buttons.ContainsKey(key)) continue;
			Buttons.Add(key, button);
			if (isTargetSelf && button.target == null)
			{
				button.target = gameObject;
			}
		}
	}

	/// <summary>
	/// Gathers the PS Vita cursor targets under the view.
	/// </summary>
	protected void InitInternalPSP2Cursor()
	{
		PSP2Cursors.Clear();
		foreach (PSP2CursorBase cursor in GetComponentsInChildren<PSP2CursorBase>(true))
		{
			string key = cursor.gameObject.name;
			if (PSP2Cursors.ContainsKey(key)) continue;
			PSP2Cursors.Add(key, cursor);
		}
	}

	/// <summary>
	/// Destroys the named sprite's object and forgets it.
	/// </summary>
	protected void RemoveSprite(string name)
	{
		UISprite sprite;
		if (!Sprites.TryGetValue(name, out sprite)) return;
		Sprites.Remove(name);
		if (sprite != null) Destroy(sprite.gameObject);
	}

	protected virtual void OnDestroy()
	{
		isLost = true;
		Labels.Clear();
		Sprites.Clear();
		Buttons.Clear();
		PSP2Cursors.Clear();
	}
}
