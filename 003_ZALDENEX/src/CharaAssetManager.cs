/*
 * Gives callers one entry point for character art. Awake creates a CharaTextureManager for full
 * textures and a CharaIconAtlasManager for the shared face-icon atlas, and this class passes load,
 * stop and clear calls on to them. LoadAsset puts a loaded texture on a UITexture, which stays
 * hidden until the texture arrives. LoadIcon points a UISprite at a named sprite inside the single
 * icon atlas.
 */
using UnityEngine;

public class CharaAssetManager : AssetManagerBase
{
	// ----------------------------------------
	// Define..
	// ----------------------------------------
	public CharaAssetManager()
	{
		;
	}
	
	public CharaTextureManager Chara { get; private set; }
	public CharaIconAtlasManager Icon { get; private set; }
	
	private System.Action<bool> m_didEndDelegate;
	
	/// <summary>
	/// Memory caps: 10 character textures, and 1 icon atlas, which is the one file named by
	/// ICON_ATLAS_FILE_NAME.
	/// </summary>
	private readonly uint CHARA_CAPACITY = 10;
	private readonly uint CHARA_ICON_CAPACITY = 1;
	readonly string ICON_ATLAS_FILE_NAME = "AT_Chara_face";
	
	// ----------------------------------------
	// Public method.
	// ----------------------------------------
	public void ClearMemCache()
	{
		//全部消す前に操作が来てしまった場合のケアのため
		StopLoad();
		
		// Chara.ClearMemCache keeps the textures its own list marks as never cleared.
		Chara.ClearMemCache();
		
		Icon.ClearMemCache();
	}

	public void ClearAll()
	{
		ClearMemCache();
	}
	public void StopLoad()
	{
		Chara.StopLoad();
		Icon.StopLoad();
	}
	
	public void LoadNoClearCache(System.Action didEnd)
	{
		Chara.LoadNoClearCache(didEnd);
	}
	
	public void LoadAsset(GameObject obj, string name, bool invert = false, System.Action didLoad = null)
	{
		//ロード前からUITextureが付いてるならそのまま使う
		UITexture uiTexture = obj.GetComponent<UITexture>();
		// A UITexture already on the object is reused; otherwise one is added.
		if(uiTexture == null)
		{
			uiTexture = obj.AddComponent<UITexture>();
		}
		//ロードが終わるまでは表示しない
		uiTexture.enabled = false;
		
		Chara.Load(name, delegate(Texture texture)
		{
			//リクエストチェック
			if(uiTexture == null)
			{
				return;
			}
			
			uiTexture.enabled = true;
			uiTexture.shader = Shader.Find("Unlit/Transparent Colored");
			
			if(invert)
			{// 右向き用
				// Starting at u = 1 with a width of -1 mirrors the texture horizontally.
				uiTexture.uvRect = new Rect(1.0f, 0.0f, -1.0f, 1.0f);
			}
			else
			{
				uiTexture.uvRect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);
			}
			uiTexture.color = Color.white;
			uiTexture.mainTexture = texture;
			// MakePixelPerfect sizes the widget from the new texture, so it runs after mainTexture
			// is set.
			uiTexture.MakePixelPerfect();
			
			if(didLoad != null)
			{
				didLoad();
			}
		});
	}
	
	public void LoadIcon(System.Action didEnd)
	{
		// The atlas argument is ignored, so didEnd fires once the icon atlas has loaded, failed or
		// was already cached.
		Icon.Load(ICON_ATLAS_FILE_NAME, delegate(UIAtlas atlas)
		{
			didEnd();
		});
	}
	
	public void LoadIcon(UISprite uiSprite, string spriteName)
	{
		Icon.Load(ICON_ATLAS_FILE_NAME, delegate(UIAtlas atlas)
		{
			//リクエストチェック
			if(uiSprite == null || uiSprite.gameObject == null)
			{
				return;
			}
			
			uiSprite.atlas = atlas;
			uiSprite.spriteName = spriteName;
		});
	}
	
	public void LoadAsset(string fileName, System.Action<Texture> didLoad)
	{
		Chara.Load(fileName, delegate(Texture texture)
		{
			if(didLoad != null)
			{
				didLoad(texture);
			}
		});
	}
	
	// 起動時のロード.
	public void BootLoad(ZALDENEX.Net.DownloadingProgessData progressData, System.Action<bool> didEnd)
	{
		// didEnd is called at once with false, right after both memory caches are cleared.
		m_didEndDelegate = didEnd;
		
	    // 全部消す.
		Chara.ClearMemCache();
		Icon.ClearMemCache();
		
		m_didEndDelegate(false);
	}
	
	// ----------------------------------------
	// Unity event.
	// ----------------------------------------
	void Awake()
	{
		// Both managers are added as components on this GameObject, so each runs its own Update
		// queue.
		Chara = gameObject.AddComponent<CharaTextureManager>();
		Chara.Init(ZALDENEX.Net.CharaPackLocalStorage.LocalPathOfChara, GetCharaCacheSize());

		Icon = gameObject.AddComponent<CharaIconAtlasManager>();
		Icon.Init(ZALDENEX.Net.CharaIconPackLocalStorage.LocalPathOfCharaIcon, GetCharaIconCacheSize());
	}
	void Start()
	{
		
	}

	// ----------------------------------------
	// Private method.
	// ----------------------------------------
	// キャラクターのメモリキャッシュ容量.
	private uint GetCharaCacheSize()
	{
		uint ret = CHARA_CAPACITY;
		
		return ret;
	}
	// キャラアイコンのメモリキャッシュ容量.
	private uint GetCharaIconCacheSize()
	{
		uint ret = CHARA_ICON_CAPACITY;
	
		return ret;
	}
}
