// Replacement for NGUI 2.x UITexture: a widget showing a whole texture.
using UnityEngine;

/// <summary>
/// Shows <see cref="mainTexture"/> through <see cref="uvRect"/>.
/// </summary>
public class UITexture : UIWidget
{
	[SerializeField] Texture m_Texture;
	[SerializeField] Shader m_Shader;
	[SerializeField] Rect m_Rect = new Rect(0f, 0f, 1f, 1f);

	/// <summary>
	/// Texture shown.
	/// </summary>
	public Texture mainTexture
	{
		get { return m_Texture; }
		set { m_Texture = value; }
	}

	/// <summary>
	/// Shader the texture is drawn with.
	/// </summary>
	public Shader shader
	{
		get { return m_Shader; }
		set { m_Shader = value; }
	}

	/// <summary>
	/// Part of the texture shown, in UV units.
	/// </summary>
	public Rect uvRect
	{
		get { return m_Rect; }
		set { m_Rect = value; }
	}

	/// <summary>
	/// Scales the widget to the pixel size of the shown part of the texture.
	/// </summary>
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (m_Texture == null)
		{
			return;
		}
		Vector3 scale = transform.localScale;
		scale.x = Mathf.Round(m_Texture.width * m_Rect.width);
		scale.y = Mathf.Round(m_Texture.height * m_Rect.height);
		scale.z = 1f;
		transform.localScale = scale;
	}
}
