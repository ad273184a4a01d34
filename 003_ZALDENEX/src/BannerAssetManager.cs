using UnityEngine;
using System.Collections;
using ElbeRix.Unity;
using ElbeRix.Unity.Net;

public class BannerAssetManager : ResourceManagerBase
{
	public enum EBanner
	{
		eColosseum = 0,
		eCampaign,
		eEventBillbord,
		
		eMax
	}

	/// <summary>
	/// Prefixes indexed by EBanner, so their order must match the enum. eMax has no entry.
	/// </summary>
	private readonly string[]	s_FileName = { "Coliseum_", "Campaign_", "EventIcon" };
	
	/// <summary>
	/// Name of the most recent banner file. LoadFromLocal reads it when called without a path.
	/// </summary>
	private string	m_FileName			= "";

	/// <summary>
	/// Set after the first clearing, so the local directory is wiped at most once per instance,
	/// even if later calls pass bFileClear true.
	/// </summary>
	private bool	m_bClearLocalDir	= false;
	
	public BannerAssetManager() { IsError = false; }

	public string GetFileName(EBanner type, int templateId)
	{
		// Example: eCampaign with templateId 255 gives "Campaign_000000ff.dat". A negative ID
		// leaves out the hex part, giving "Campaign_.dat".
		string strTempID = (templateId >= 0)? templateId.ToString("x8") : "";
		return s_FileName[(int)type] + strTempID + DataExt(type);
	}

	public void LoadFromServer(	EBanner	banner, 
								System.Action<bool> didLoad,
								string filePath = null,
								bool bFileClear = true	)
	{
		// Every exit that finishes must release this lock again; the return in the catch below
		// also releases it and reports failure through didLoad.
		View_NowLoading.SharedInstance.IsVisibleLock = true;
		
		IsError = false;
		
		string serverPath= "";
		string fileName	 = "";

		// Without a path, the name comes from the banner type and the current game state. With a
		// path, the segment after the last '/' is the file name and the whole path is the download
		// address.
		if( filePath == null )
		{
			m_FileName = s_FileName[(int)banner];
			
			string	strTempID;
			if( GetTempID(banner, out strTempID) == false )
			{
				// With no current campaign there is nothing to fetch, and this is reported as
				// success.
				didLoad(true);
				View_NowLoading.SharedInstance.IsVisibleLock = false;
				return;
			}
			
			m_FileName += strTempID;
		
			m_FileName	+= DataExt(banner);
			
			serverPath = BannerFilePath + m_FileName;
		}
		else
		{
			string[] splitPath = filePath.Split('/');
			m_FileName = splitPath[splitPath.Length - 1];

			serverPath = filePath;
		}

		fileName = m_FileName;

		bool bFileDeleted = false;
		try
		{
			if (bFileClear && !m_bClearLocalDir)
			{
				// Setting bFileDeleted forces a download below even if the file was there before
				// the clearing.
				ClearLocalFile();
				
				bFileDeleted = true;
				m_bClearLocalDir = true;
			}
			
			if(ZALDENEX.IO.Directory.Exists(LocalDirectoryPath) == false)
			{
				ZALDENEX.IO.Directory.CreateDirectory(LocalDirectoryPath);
			}
		}
		catch (System.Exception)
		{
			IsError = true;
			didLoad(false);
			View_NowLoading.SharedInstance.IsVisibleLock = false;
			return;
		}
		
		// A local copy that survived is reused with no network call.
		if(bFileDeleted == false && ZALDENEX.IO.File.Exists(LocalDirectoryPath + fileName))
		{
			didLoad(true);
			View_NowLoading.SharedInstance.IsVisibleLock = false;
			return;
		}
		
		// Error dialogs stay on for colosseum downloads and are hidden for campaign and billboard
		// downloads. The response callback sets the flag back to false.
		switch (banner) {
			case EBanner.eColosseum: ZALDENEXNetManager.SharedInstance.IsNoDisplayErrorDialog = false;
				break;
			case EBanner.eCampaign: ZALDENEXNetManager.SharedInstance.IsNoDisplayErrorDialog = true;
				break;
			case EBanner.eEventBillbord: ZALDENEXNetManager.SharedInstance.IsNoDisplayErrorDialog = true;
				break;
		}

		MCDownloadDataType type = MCDownloadDataType.Other;
		// The request is tagged with this object's ToString() and uses the priority of the Other
		// download type.
		MCNetManager.SharedInstance.StartConnectGet(this.ToString(), type.GetNetPriority(), serverPath, type.ToString()
				, con => {
					ZALDENEXNetManager.SharedInstance.IsNoDisplayErrorDialog = false;
					if(con.IsError) {
						IsError = true;
						didLoad(false);
						View_NowLoading.SharedInstance.IsVisibleLock = false;
						return;
					}
	
					// The bytes are written in DownloadEndProc, which waits one frame before it
					// reports.
					StartCoroutine(DownloadEndProc(LocalDirectoryPath + fileName, con.WWW.bytes, didLoad));
				});
	}

	IEnumerator DownloadEndProc(string filePath, byte[] data, System.Action<bool> didLoad)
	{
		System.Exception error = null;
		try
		{
			ZALDENEX.IO.File.WriteAllBytes(filePath, data);
		}
		catch (System.Exception e)
		{
			error = e;
		}
		
		yield return null;
		
		// Only an exception of exactly type IOException counts as lack of storage. That path sets
		// the app error and ends without calling didLoad.
		if(error != null && error.GetType() == typeof(System.IO.IOException))
		{
			ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.LackOfLocalStorage);
			View_NowLoading.SharedInstance.IsVisibleLock = false;
			yield break;
		}
		
		didLoad(true);
		View_NowLoading.SharedInstance.IsVisibleLock = false;
	}

	public void LoadFromLocal(	EBanner banner, 
								System.Action<bool, UIAtlas> didLoad,
								string filePath = null	)
	{
		LoadFromLocal<UIAtlas>(banner, didLoad, filePath);
	}
	
	public void LoadFromLocal<AssetType>(	EBanner banner, 
											System.Action<bool, AssetType> didLoad,
											string filePath = null	) where AssetType : Object
	{
		// A path replaces m_FileName with the part after its last '/'.
		if( filePath != null )
		{
			string[] splitPath = filePath.Split('/');
			m_FileName = splitPath[splitPath.Length - 1];
		}

		string localPath = LocalDirectoryPath + m_FileName;

		if(!ZALDENEX.IO.Directory.Exists(LocalDirectoryPath) || !ZALDENEX.IO.File.Exists(localPath))
		{
			didLoad(false, null);
			return;
		}
		
		StartCoroutine(LoadFromLocalEx<AssetType>(localPath, (success, atlas) => {
			if(didLoad != null) {
				// A null asset turns a successful read into failure for the caller.
				success &= atlas != null;
				didLoad(success, atlas);
			}
		}));
	}

	public void ClearLocalFile()
	{
		if(!ZALDENEX.IO.Directory.Exists(LocalDirectoryPath)) {
			return;
		}

		// If the directory is gone after the delete, it is created again, so the download path has
		// a folder to write into.
		ZALDENEX.IO.Directory.Delete(LocalDirectoryPath, true, false);
		if(!ZALDENEX.IO.Directory.Exists(LocalDirectoryPath)) {
			ZALDENEX.IO.Directory.CreateDirectory(LocalDirectoryPath);
		}
	}

	public bool IsError { get; private set; }

	#region Private
	
	private string LocalDirectoryPath{	get{ return ClientDefine.BannerDirectoryPath; }	}
	private string BannerFilePath	{	get{ return ZALDENEXApp.SharedInstance.VersionManager.GetAccessURL(VersionType.abundle_banner, FileType.asset); } }
	
	/// <summary>
	/// Colosseum and campaign use .dat and the billboard uses .png. Any other value gives no
	/// extension.
	/// </summary>
	private string DataExt(EBanner type)
	{
		switch( type )
		{
			case EBanner.eColosseum:
			case EBanner.eCampaign:
				return ".dat";
			case EBanner.eEventBillbord:
				return ".png";
		}
		
		return "";
	}
	
	private bool GetTempID(EBanner banner, out string strTempID)
	{
		strTempID = "";
					  
		switch( banner )
		{
			case EBanner.eColosseum:
				// While the colosseum is closed, the ID comes from recent data: LastArenaId when
				// isArena is false, otherwise ArenaId. While it is open, the ID is the colosseum's
				// TemplateID.
				if( GameMng.Inst.ColosseumMng.GetState() == ColosseumDefine.EState.eClose )
				{
					if( GameMng.Inst.RecentMng.isArena == false )
					{
						strTempID = GameMng.Inst.RecentMng.LastArenaId.ToString("x8");
					}
					else
					{
						strTempID = GameMng.Inst.RecentMng.ArenaId.ToString("x8");
					}
				}
				else
				{
					strTempID = GameMng.Inst.ColosseumMng.TemplateID.ToString("x8");
				}
				break;
				
			case EBanner.eCampaign:
				if( GameMng.Inst.RecentMng.isCampaign == false )
				{
					return false;
				}
				strTempID = GameMng.Inst.RecentMng.CampaignId.ToString("x8");
				break;
		}
		
		// The billboard keeps strTempID empty, so its file name is just "EventIcon.png".
		return true;
	}

	private IEnumerator LoadFromLocalEx<AssetType>(string fileName, System.Action<bool, AssetType> didEnd) where AssetType : UnityEngine.Object
	{
		// Texture types are read as an image, and anything else as an asset bundle.
		bool isTexture = IsTexture<AssetType>();

		WWW www = new WWW("file://" + fileName);
		
		yield return www;
		
		bool bError = (www.error != null);
		
		if( bError == true )
		{
			if( didEnd != null )
			{
				didEnd(false, null);
			}
		}
		else if( didEnd != null )
		{
			if(isTexture) {
				didEnd(true, www.texture as AssetType);
			} else {
				// The first asset whose name contains .prefab supplies the UIAtlas. Without one,
				// the callback gets true with a null atlas, which LoadFromLocal turns into
				// failure.
				string[] assetPath = www.assetBundle.GetAllAssetNames();
				GameObject game = null;
				for (int i = 0; i < assetPath.Length; i++)
				{
					if (assetPath[i].IndexOf(".prefab") >= 0)
					{
						game = www.assetBundle.LoadAsset<GameObject>(assetPath[i]);
						break;
					}
				}
				UIAtlas atlas = null;
				if(game != null)
					atlas = game.GetComponent<UIAtlas>();
				didEnd(true, atlas as AssetType);
				// Runs after the callback. Unload(false) frees the bundle but keeps the objects
				// already loaded from it.
				www.assetBundle.Unload(false);
			}
		}
		else
		{
			didEnd(false, null);
		}
		
		www.Dispose();
	}

	private bool IsTexture<AssetType>() where AssetType : UnityEngine.Object
	{
		// Only these three exact types count as textures, so other Texture subclasses are read as
		// bundles.
		if(typeof(AssetType) == typeof(Texture)) {
			return true;
		}
		if(typeof(AssetType) == typeof(Texture2D)) {
			return true;
		}
		if(typeof(AssetType) == typeof(Texture3D)) {
			return true;
		}
		return false;
	}

	#endregion Private
}
