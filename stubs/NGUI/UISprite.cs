// Replacement for NGUI 2.x UISprite: a widget showing one named sprite of an atlas.
using UnityEngine;

/// <summary>
/// Shows the sprite <see cref="spriteName"/> of <see cref="atlas"/>.
/// </summary>
public class UISprite : UIWidget
{
	[SerializeField] UIAtlas m_Atlas;
	[SerializeField] string m_SpriteName = string.Empty;
	[SerializeField] float m_FillAmount = 1.0f;
	string m_FinalSpriteName = string.Empty;

	/// <summary>
	/// Atlas the sprite comes from.
	/// </summary>
	public UIAtlas atlas
	{
		get { return m_Atlas; }
		set { m_Atlas = value; }
	}

	/// <summary>
	/// Name of the sprite inside the atlas.
	/// </summary>
	public string spriteName
	{
		get { return m_SpriteName; }
		set { m_SpriteName = value; }
	}

	/// <summary>
	/// Name of the sprite last asked for by an asynchronous load; the load's callback checks it is still the newest request.
	/// </summary>
	public string finalSpriteName
	{
		get { return m_FinalSpriteName; }
		set { m_FinalSpriteName = value; }
	}

	/// <summary>
	/// Part of the sprite that is shown, 0 to 1.
	/// </summary>
	public float fillAmount
	{
		get { return m_FillAmount; }
		set { m_FillAmount = Mathf.Clamp01(value); }
	}

	/// <summary>
	/// The atlas entry of the sprite, or null when the atlas has none of that name.
	/// </summary>
	public UIAtlas.Sprite GetAtlasSprite()
	{
		return (m_Atlas != null) ? m_Atlas.GetSprite(m_SpriteName) : null;
	}

	/// <summary>
	/// True when the atlas holds the named sprite.
	/// </summary>
	public bool isValid
	{
		get { return GetAtlasSprite() != null; }
	}

	/// <summary>
	/// Scales the widget to the pixel size of its sprite.
	/// </summary>
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		UIAtlas.Sprite sp = GetAtlasSprite();
		if (sp == null)
		{
			return;
		}
		Vector3 scale = transform.localScale;
		scale.x = Mathf.Round(sp.outer.width);
		scale.y = Mathf.Round(sp.outer.height);
		scale.z = 1f;
		transform.localScale = scale;
	}
}
