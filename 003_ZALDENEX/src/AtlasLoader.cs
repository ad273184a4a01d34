using UnityEngine;
using System;

/// <summary>
/// UIアセットパックのアトラスを読み込み、この GameObject の UISprite と _Widgets のスプライトに設定する.
/// With AtlasFileName set and no Load call before Start, the atlas loads by itself at Start.
/// </summary>
public class AtlasLoader : MonoBehaviour
{
	/// <summary>
	/// A sprite that takes the loaded atlas, shown as _SpriteName when it is set.
	/// </summary>
	[Serializable]
	public class Widget
	{
		public UISprite _Sprite;
		public string _SpriteName;
	}

	/// <summary>
	/// アトラス名 (or its common start, when callers add a suffix).
	/// </summary>
	public string AtlasFileName = string.Empty;

	/// <summary>
	/// アトラスを設定するスプライト.
	/// </summary>
	public Widget[] _Widgets = new Widget[0];

	/// <summary>
	/// true: the atlas is released from the UI asset cache when this object is destroyed.
	/// </summary>
	public bool _isClearOnDestroy = false;

	/// <summary>
	/// 最後のロードが成功したか.
	/// </summary>
	public bool isSuccess { get; private set; }

	// ロード中の数 (all loaders)
	private static int s_LoadingCount = 0;

	// 読み込んだアトラス名
	private string m_LoadedName = null;

	/// <summary>
	/// いずれかのローダーがロード中か.
	/// </summary>
	public static bool IsLoading()
	{
		return s_LoadingCount > 0;
	}

	void Start()
	{
		if (m_LoadedName == null && !string.IsNullOrEmpty(AtlasFileName))
		{
			Load(AtlasFileName);
		}
	}

	void OnDestroy()
	{
		if (_isClearOnDestroy && m_LoadedName != null)
		{
			ZALDENEXApp.SharedInstance.ItemIconAssets.UnloadUIAtlas(m_LoadedName);
		}
	}

	/// <summary>
	/// Loads the atlas and sets it on the sprites; didLoad receives whether it loaded.
	/// </summary>
	public void Load(string fileName, Action<bool> didLoad = null)
	{
		m_LoadedName = fileName;
		isSuccess = false;
		++s_LoadingCount;
		ZALDENEXApp.SharedInstance.ItemIconAssets.LoadAtlas(fileName, false, (UIAtlas atlas) =>
		{
			--s_LoadingCount;
			// The loader may be gone by the time the atlas arrives.
			if (this == null)
			{
				return;
			}
			isSuccess = (atlas != null);
			if (isSuccess)
			{
				SetAtlas(atlas);
			}
			if (didLoad != null)
			{
				didLoad(isSuccess);
			}
		});
	}

	private void SetAtlas(UIAtlas atlas)
	{
		UISprite sprite = GetComponent<UISprite>();
		if (sprite != null)
		{
			sprite.atlas = atlas;
		}
		foreach (Widget widget in _Widgets)
		{
			if (widget._Sprite == null)
			{
				continue;
			}
			widget._Sprite.atlas = atlas;
			if (!string.IsNullOrEmpty(widget._SpriteName))
			{
				widget._Sprite.spriteName = widget._SpriteName;
			}
		}
	}
}
