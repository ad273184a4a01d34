using System;
using UnityEngine;

/// <summary>
/// One event signboard (banner) of the home screen. Loader fetches the image file from the server
/// into the banner folder before the scene opens; the board itself shows that local file in a
/// UITexture once it has been read.
/// </summary>
public class LoadEventBillbord : MonoBehaviour
{
	/// <summary>
	/// Downloads one signboard image; loaders are chained by the caller through setDelegate.
	/// </summary>
	public class Loader
	{
		private string m_FilePath;
		private Action<bool> m_DidLoad;

		/// <summary>
		/// Position of the board in PlayerInfo.SignBoardList.
		/// </summary>
		public int Index { get; private set; }

		public static Loader Create( string filePath, int index )
		{
			Loader loader = new Loader();
			loader.m_FilePath	= filePath;
			loader.Index		= index;
			return loader;
		}

		public void setDelegate( Action<bool> didLoad )
		{
			m_DidLoad = didLoad;
		}

		/// <summary>
		/// Fetches the file; the banner folder was cleared by the caller, so nothing is cleared here.
		/// </summary>
		public void load()
		{
			ZALDENEXApp.SharedInstance.BannerAsset.LoadFromServer( BannerAssetManager.EBanner.eEventBillbord, ( bool success ) =>
			{
				if( m_DidLoad != null )
				{
					m_DidLoad( success );
				}
			}, m_FilePath, false );
		}
	}

	private UITexture m_Texture;
	private Texture2D m_Tex2D;

	public UITexture Texture
	{
		get { return m_Texture; }
	}

	/// <summary>
	/// True once the downloaded image has been put on the texture.
	/// </summary>
	public bool isTextureSetted { get; private set; }

	/// <summary>
	/// Creates the board under parent, hidden until its image is read from the local file.
	/// </summary>
	public static LoadEventBillbord Create( GameObject parent, string filePath )
	{
		GameObject obj = new GameObject( "EventBillbord" );
		obj.layer = parent.layer;
		obj.transform.parent		= parent.transform;
		obj.transform.localPosition	= Vector3.zero;
		obj.transform.localScale	= Vector3.one;
		LoadEventBillbord board = obj.AddComponent<LoadEventBillbord>();
		board.m_Texture = obj.AddComponent<UITexture>();
		board.m_Texture.transform.localScale = new Vector3( HomeUISignBoard.BANNER_SIZE_X, HomeUISignBoard.BANNER_SIZE_Y, 1f );
		board.m_Texture.enabled = false;
		board.Load( filePath );
		return board;
	}

	private void Load( string filePath )
	{
		ZALDENEXApp.SharedInstance.BannerAsset.LoadFromLocal<Texture2D>( BannerAssetManager.EBanner.eEventBillbord, ( success, tex ) =>
		{
			if( !success || tex == null )
			{
				return;
			}
			m_Tex2D = tex;
			m_Texture.mainTexture = tex;
			isTextureSetted = true;
		}, filePath );
	}

	private void OnDestroy()
	{
		if( m_Tex2D != null )
		{
			Destroy( m_Tex2D );
			m_Tex2D = null;
		}
	}
}
