// Replacement for NGUI 2.x UIAtlas: a texture holding many named sprites, each with its rectangle.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sprite atlas: a material (with the atlas texture) and the list of sprites cut from it.
/// </summary>
public class UIAtlas : MonoBehaviour
{
	/// <summary>
	/// One sprite of the atlas: its name and its rectangles in pixels.
	/// </summary>
	[System.Serializable]
	public class Sprite
	{
		public string name = "Unity Bug";
		public Rect outer = new Rect(0f, 0f, 1f, 1f);
		public Rect inner = new Rect(0f, 0f, 1f, 1f);
	}

	[SerializeField] Material m_Material;
	[SerializeField] List<Sprite> m_Sprites = new List<Sprite>();

	/// <summary>
	/// Material the sprites are drawn with.
	/// </summary>
	public Material spriteMaterial
	{
		get { return m_Material; }
		set { m_Material = value; }
	}

	/// <summary>
	/// The sprites of the atlas.
	/// </summary>
	public List<Sprite> spriteList
	{
		get { return m_Sprites; }
		set { m_Sprites = value; }
	}

	/// <summary>
	/// Texture of the atlas (the material's main texture).
	/// </summary>
	public Texture texture
	{
		get { return (m_Material != null) ? m_Material.mainTexture : null; }
	}

	/// <summary>
	/// The sprite of that name, or null when the atlas has none.
	/// </summary>
	public Sprite GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return null;
		}
		return m_Sprites.Find(s => s.name == name);
	}
}
