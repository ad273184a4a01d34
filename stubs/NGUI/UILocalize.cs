// Replacement for NGUI 2.x UILocalize: shows the localized text of its key on the label (or sprite) of its object.
using System.Reflection;
using UnityEngine;

/// <summary>
/// Puts the text for <see cref="key"/> on this object's UILabel (or, without one, as its UISprite's name) when enabled.
/// The text comes from the game's static <c>Localization.Localize(string)</c>, found by name because the game
/// assembly is built after this one.
/// </summary>
public class UILocalize : MonoBehaviour
{
	public string key;

	static MethodInfo s_Localize;

	protected void OnEnable()
	{
		Localize();
	}

	/// <summary>
	/// Shows the localized text of <see cref="key"/>.
	/// </summary>
	public void Localize()
	{
		if (string.IsNullOrEmpty(key))
		{
			return;
		}
		MethodInfo localize = FindLocalize();
		if (localize == null)
		{
			Debug.LogWarning("UILocalize: no Localization.Localize(string) is loaded");
			return;
		}
		string val = (string)localize.Invoke(null, new object[] { key });
		UILabel label = GetComponent<UILabel>();
		if (label != null)
		{
			label.text = val;
			return;
		}
		UISprite sprite = GetComponent<UISprite>();
		if (sprite != null)
		{
			sprite.spriteName = val;
		}
	}

	static MethodInfo FindLocalize()
	{
		if (s_Localize != null)
		{
			return s_Localize;
		}
		foreach (Assembly asm in System.AppDomain.CurrentDomain.GetAssemblies())
		{
			System.Type type = asm.GetType("Localization", false);
			MethodInfo m = (type != null) ? type.GetMethod("Localize", BindingFlags.Public | BindingFlags.Static, null, new System.Type[] { typeof(string) }, null) : null;
			if (m != null && m.ReturnType == typeof(string))
			{
				s_Localize = m;
				return m;
			}
		}
		return null;
	}
}
