/*
 * Runs the startup load: it checks the app and data versions, downloads each content pack's
 * version list, and then queues localization, parameters, pack data, assets, auto-login and an
 * optional hunt retry as steps of an MCCoroutineChain. Run starts the sequence and reports through
 * its didEnd callback, with false after LoadComplete and true after LoadError. ToCoroutineMethod
 * wraps each loader and shares m_bNowLoading with DidCoroutineEnd, so a step waits for its own
 * callback. Once IsError is set, every later step skips itself. Dispose restores the network
 * settings changed for loading and tears down the screen, the chain and the pack storages.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using ZALDENEX.Net;
using ZALDENEX.IO;

using ZALDENEX;
using ElbeRix.Unity.Net;

public class BootLoad : MonoBehaviour, IDisposable
{
	const float WaitTimeAfterComplete = 1f;
	/// <summary>
	/// Set by Run and called once: with true from LoadError or with false from LoadComplete.
	/// </summary>
	System.Action<bool> m_didEnd = null;
	public bool IsError { get; private set; }
	/// <summary>
	/// Cleared only by DidCoroutineEnd. Every wrapped step polls this single flag, so only one
	/// callback-style step can be awaited at a time.
	/// </summary>
	bool m_bNowLoading = false;
	/// <summary>
	/// Set in OnDestroy, so callbacks that arrive later return without acting.
	/// </summary>
	bool m_bDestroyed = false;
	/// <summary>
	/// Built in InitDownloadProgress before the data chain is queued. Steps read this field when
	/// they run, and LoadComplete dereferences it.
	/// </summary>
	DownloadingProgessData m_loadingProgress = null;
	MCCoroutineChain m_loadChain = null;
	BootProgress m_screen = null;
	ZALDENEX.Net.CardPackLocalStorage m_CardPackStorage = null;
	ZALDENEX.Net.MapPackLocalStorage m_MapPackStorage = null;
	ZALDENEX.Net.ItemIconPackLocalStorage m_ItemIconPackStorage = null;
	ZALDENEX.Net.ModelPackLocalStorage m_ModelPackStorage = null;
	ZALDENEX.Net.BattleEffectPackLocalStorage m_BattleEffectPackStorage = null;
	ZALDENEX.Net.CharaPackLocalStorage m_CharaPackLocalStorage = null;
	ZALDENEX.Net.CharaIconPackLocalStorage m_CharaIconPackLocalStorage = null;
	ZALDENEX.Net.SilhouetteIconPackLocalStorage m_SilhouetteIconPackLocalStorage = null;
	ZALDENEX.Net.AttributeIconPackLocalStorage m_AttributeIconPackLocalStorage = null;
	ZALDENEX.Net.EventPackLocalStorage m_EventPackLocalStorage = null;
	readonly PackDataVersionListDB m_packVersionListDB = null;
	/// <summary>
	/// The one database instance is read in InitVersionList, handed to every storage, and written
	/// after StorageCheckVersion and again after the version lists download.
	/// </summary>
	public BootLoad() { m_packVersionListDB = new PackDataVersionListDB(ClientDefine.VersionDirectoryPath + "0v_v0.dat"); }

	public void Dispose()
	{
		// Coroutines are stopped first so that no queued step resumes against storages that are
		// about to be disposed.
		StopAllCoroutines();

		StorageDispose();

		if (m_loadChain != null)
		{
			m_loadChain.Reset();
			Destroy(m_loadChain);
			m_loadChain = null;
		}

		if (m_screen != null)
		{
			Destroy(m_screen.gameObject);
			m_screen = null;
		}

		// Restores the connection limit that Run lowers to 1.
		MCNetManager.SharedInstance.MAX_CONNET_COUNT = 2;
		if (ZALDENEXNetManager.SharedInstance.IsEnableLoadingDisp == false)
		{
			ZALDENEXNetManager.SharedInstance.IsEnableLoadingDisp = true;
		}
		Destroy(this);
	}

	public IEnumerator Run(System.Action<bool> didEnd)
	{
		m_didEnd = didEnd;

		// Waits one frame before touching the file system and the UI.
		yield return null;

		InitVersionList();

		m_screen = MCUIManager.CreateChild(GameMng.Inst.Scene.UIBase, MCSceneAssets.Load<GameObject>("Boot/BootProgress")).AddComponent<BootProgress>();
		m_screen.Init();

		// Boot downloads use a single connection. Dispose sets the limit back to 2.
		MCNetManager.SharedInstance.MAX_CONNET_COUNT = 1;
		ZALDENEXNetManager.SharedInstance.IsEnableLoadingDisp = false;

		ZALDENEXApp.SharedInstance.VersionManager.BootLoad((bool bError) =>
		{
			// A result that arrives after OnDestroy is ignored.
			if (m_bDestroyed == true) return;
			if (bError == true)
			{
				LoadError(true);
				return;
			}

			// RunEx is started 0.1 s later through Invoke by method name, so renaming RunEx would
			// stop it from being called.
			Invoke("RunEx", 0.1f);
		});
	}

	void RunEx()
	{
		// When an app update is required, loading stops here. Closing the dialog leads to
		// LoadError(false), which reports true without a second dialog.
		if (CheckAppVersion() == false) return;
		if (ZALDENEXApp.SharedInstance.VersionManager.ResolveAccessServer() == false)
		{
			ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.Fatal);
			return;
		}
		// Storages compare their versions against the database before their version-list downloads
		// are queued.
		StorageCheckVersion();

		// The chain is added on first use and reset so that nothing from an earlier pass stays
		// queued.
		if (m_loadChain == null) m_loadChain = gameObject.AddComponent<MCCoroutineChain>();
		m_loadChain.Reset();
		StorageDownVerList();
		System.GC.Collect();

		StartCoroutine(m_loadChain.Run(() =>
		{
			// CheckVersion always returns true, so RunDataAsset always follows 0.005 s after the
			// version lists finish.
			if (CheckVersion() == true)
			{
				Invoke("RunDataAsset", 0.005f);
			}
		}));
	}

	void Awake()
	{
		// Stays true from Awake until OnDestroy clears it.
		FileIOHelper.IsBootLoad = true;
		// The storages are created here so that they exist before Run and RunEx use them.
		StoregeCreate();
	}
	void OnDestroy()
	{
		// The guard makes the cleanup run only once.
		if (m_bDestroyed == true) return;
		m_bDestroyed = true;
		FileIOHelper.IsBootLoad = false;

		// Only the map storage is a component on this object. The other storages are released
		// through the static Dispose calls in StorageDispose.
		Destroy(m_MapPackStorage);
		m_MapPackStorage = null;
	}

	IEnumerator test()
	{
		yield return null;
	}

	void RunDataAsset()
	{
		ZALDENEXNetManager.SharedInstance.IsEnableLoadingDisp = false;

		// Download counts are gathered before any step is queued, so the progress bar's total is
		// known from the start.
		InitDownloadProgress();

		if (m_loadChain == null) m_loadChain = gameObject.AddComponent<MCCoroutineChain>();
		m_loadChain.Reset();

		Localization.instance.Reset();
		// The overload of ToCoroutineMethod is picked by the loader's delegate signature.
		// LoadLocalizeData takes the progress data.
		m_loadChain.Push(ToCoroutineMethod(LoadLocalizeData));
		m_loadChain.Push(ToCoroutineMethod(((ParamManagerBase)ZALDENEXApp.SharedInstance.ParamManager).BootLoad));
		StorageBootLoad();

		AssetsBootLoad();

		m_loadChain.Push(ToCoroutineMethod(ZALDENEXApp.SharedInstance.LoginControl.StartAutoLogin));
		// The hunt retry step is queued only if HuntControl.Inst exists at the moment the chain is
		// built.
		if (null != HuntControl.Inst) m_loadChain.Push(ToCoroutineMethod(HuntControl.RetryRequestHuntEnd));

		// Calling LoadComplete only creates the iterator. Its body runs when the chain reaches it.
		m_loadChain.Push(LoadComplete());
		System.GC.Collect();
		StartCoroutine(m_loadChain.Run());
	}

	/// <summary>
	/// An iterator body does not run until the chain iterates it, so this IsError check sees
	/// failures from earlier steps, not the state at push time. If a loader never calls back, the
	/// loop keeps yielding.
	/// </summary>
	IEnumerator ToCoroutineMethod(System.Action<System.Action<bool>> loadMethod)
	{
		if (IsError == true)
		{
			yield break;
		}
		m_bNowLoading = true;

		loadMethod(DidCoroutineEnd);
		while (m_bNowLoading == true) yield return null;
		Memory.GCCollect();
	}
	/// <summary>
	/// Passes m_loadingProgress as it stands when the step runs, which is the instance made by
	/// InitDownloadProgress.
	/// </summary>
	IEnumerator ToCoroutineMethod(System.Action<DownloadingProgessData, System.Action<bool>> loadMethod)
	{
		if (IsError == true)
		{
			yield break;
		}
		m_bNowLoading = true;

		loadMethod(m_loadingProgress, DidCoroutineEnd);
		while (m_bNowLoading == true) yield return null;
		Memory.GCCollect();
	}
	/// <summary>
	/// Used for loaders that take the shared version-list database.
	/// </summary>
	IEnumerator ToCoroutineMethod(System.Action<PackDataVersionListDB, System.Action<bool>> loadMethod)
	{
		if (IsError == true)
		{
			yield break;
		}
		m_bNowLoading = true;

		loadMethod(m_packVersionListDB, DidCoroutineEnd);
		while (m_bNowLoading == true) yield return null;
		Memory.GCCollect();
	}

	/// <summary>
	/// Waits on the inner coroutine itself rather than on m_bNowLoading.
	/// </summary>
	IEnumerator ToCoroutineMethodEx(System.Func<DownloadingProgessData, System.Action<bool>, IEnumerator> loadMethod)
	{
		if (IsError == true)
		{
			yield break;
		}
		m_bNowLoading = true;

		yield return StartCoroutine(loadMethod(m_loadingProgress, DidCoroutineEnd));
		Memory.GCCollect();
	}

	/// <summary>
	/// The flag is cleared even on error so that the waiting step can exit. An error then calls
	/// LoadError with a dialog, unless the object has already been destroyed.
	/// </summary>
	void DidCoroutineEnd(bool bError)
	{
		m_bNowLoading = false;
		if (bError == false || m_bDestroyed == true) return;
		LoadError();
	}

	void LoadError(bool bDispDialog = true)
	{
		// The first failure wins. Later calls return immediately.
		if (IsError == true) return;

		IsError = true;
		// All network requests are stopped before the error is shown.
		MCNetManager.SharedInstance.StopAll();
		if (bDispDialog == true)
		{
			// Teardown and the true report are deferred until the player closes the error dialog.
			BootProgress.SetDispError(() =>
			{
				Dispose();
				Destroy(this);
				m_didEnd(true);
			});
		}
		else
		{
			Dispose();
			Destroy(this);
			m_didEnd(true);
		}
	}

	IEnumerator LoadComplete()
	{
		if (IsError == true)
		{
			yield break;
		}
		m_screen.EndProgressBar();
		// Holds the finished progress bar on screen for WaitTimeAfterComplete, which is 1 s.
		yield return new WaitForSeconds(WaitTimeAfterComplete);

		// The screen is hidden only when a download bar was shown.
		if (m_loadingProgress.IsNeedDownlaoding == true) m_screen.gameObject.SetActive(false);

		yield return Resources.UnloadUnusedAssets();
		Memory.GCCollect();
		// Collects, waits for finalizers, then collects again, so objects released by finalizers
		// are freed in the second pass.
		System.GC.WaitForPendingFinalizers();
		Memory.GCCollect();

		Dispose();
		// Dispose runs before the caller is told that loading succeeded.
		m_didEnd(false);
	}

	bool CheckAppVersion()
	{
		if (ZALDENEXApp.SharedInstance.VersionManager.IsAppVersionUp() == true)
		{
			ZALDENEXApp.SharedInstance.DispAppVersionUpDialog(() =>
			{
				LoadError(false);
			});
			return false;
		}
		return true;
	}

	bool CheckVersion()
	{
		VersionManager vm = ZALDENEXApp.SharedInstance.VersionManager;

		// Each data kind whose version went up has its local copy cleared, and the new versions
		// are recorded afterwards.
		if (vm.IsVersionUp(VersionType.param_game)) ZALDENEXApp.SharedInstance.ParamManager.ClearLocalCache(VersionType.param_game);
		if (vm.IsVersionUp(VersionType.param_other)) ZALDENEXApp.SharedInstance.ParamManager.ClearLocalCache(VersionType.param_other);
		if (vm.IsVersionUp(VersionType.localize)) Localization.instance.ClearLocalStorage();
		vm.UpdateCurrentVersion();
		return true;
	}

	void InitDownloadProgress()
	{
		m_loadingProgress = new DownloadingProgessData();

		// If any counter throws, LoadError is raised with a dialog. RunDataAsset still queues its
		// steps, but each one skips because IsError is set.
		try
		{
			CheckLocalizeDownloadingNum(m_loadingProgress);
			ZALDENEXApp.SharedInstance.ParamManager.CheckDownloadingNum(m_loadingProgress);
			StorageCheckNum();
		}
		catch (System.Exception)
		{
			LoadError();
			return;
		}

		// The progress bar appears only when at least one download is needed.
		if (m_loadingProgress.IsNeedDownlaoding == true) m_screen.DispProgressBar(m_loadingProgress);
	}

	void CheckLocalizeDownloadingNum(DownloadingProgessData progressData)
	{
		Localization local = Localization.instance;
		if (Directory.Exists(local.DataDirectoryPath) == false)
		{
			Directory.CreateDirectory(local.DataDirectoryPath);
		}

		if (local.IsExistLocalStorage() == false)
		{
			// A missing local localization file counts as one download.
			progressData.AddNeedDownlaodNum(1);
		}
	}

	void LoadLocalizeData(DownloadingProgessData progressData, System.Action<bool> didEnd)
	{
		Localization local = Localization.instance;

		// Existence is captured before BootLoad runs. A successful load of previously missing data
		// then adds 1 finished, matching the 1 counted in CheckLocalizeDownloadingNum: needed 1,
		// done 1.
		bool bExistLocalData = local.IsExistLocalStorage();
		local.BootLoad(ZALDENEXApp.SharedInstance.VersionManager.GetAccessURL(VersionType.localize, FileType.file), (bool bError) =>
		{
			if (bError == false && bExistLocalData == false) progressData.AddDownloadEndNum(1);
			didEnd(bError);
		});
	}

	void StoregeCreate()
	{
		m_CardPackStorage = new ZALDENEX.Net.CardPackLocalStorage();
		// MapPack storage is added as a component. Every other storage is created with new.
		m_MapPackStorage = gameObject.AddComponent<ZALDENEX.Net.MapPackLocalStorage>();
		m_ItemIconPackStorage = new ZALDENEX.Net.ItemIconPackLocalStorage();
		m_ModelPackStorage = new ZALDENEX.Net.ModelPackLocalStorage();
		m_BattleEffectPackStorage = new ZALDENEX.Net.BattleEffectPackLocalStorage();
		m_CharaPackLocalStorage = new ZALDENEX.Net.CharaPackLocalStorage();
		m_CharaIconPackLocalStorage = new ZALDENEX.Net.CharaIconPackLocalStorage();
		m_SilhouetteIconPackLocalStorage = new ZALDENEX.Net.SilhouetteIconPackLocalStorage();
		m_AttributeIconPackLocalStorage = new ZALDENEX.Net.AttributeIconPackLocalStorage();
		m_EventPackLocalStorage = new ZALDENEX.Net.EventPackLocalStorage();
	}

	void StorageDispose()
	{
		// Disposal goes through static Dispose methods on each storage type, not through the
		// instance fields.
		ZALDENEX.Net.CardPackLocalStorage.Dispose();
		ZALDENEX.Net.MapPackLocalStorage.Dispose();
		ZALDENEX.Net.ItemIconPackLocalStorage.Dispose();
		ZALDENEX.Net.ModelPackLocalStorage.Dispose();
		ZALDENEX.Net.BattleEffectPackLocalStorage.Dispose();
		ZALDENEX.Net.CharaPackLocalStorage.Dispose();
		ZALDENEX.Net.CharaIconPackLocalStorage.Dispose();
		ZALDENEX.Net.SilhouetteIconPackLocalStorage.Dispose();
		ZALDENEX.Net.AttributeIconPackLocalStorage.Dispose();
		ZALDENEX.Net.EventPackLocalStorage.Dispose();
	}

	void StorageCheckVersion()
	{
		m_CardPackStorage.CheckVersion(m_packVersionListDB);
		m_MapPackStorage.CheckVersion(m_packVersionListDB);
		m_ItemIconPackStorage.CheckVersion(m_packVersionListDB);
		m_ModelPackStorage.CheckVersion(m_packVersionListDB);
		m_BattleEffectPackStorage.CheckVersion(m_packVersionListDB);
		m_CharaPackLocalStorage.CheckVersion(m_packVersionListDB);
		m_CharaIconPackLocalStorage.CheckVersion(m_packVersionListDB);
		m_SilhouetteIconPackLocalStorage.CheckVersion(m_packVersionListDB);
		m_AttributeIconPackLocalStorage.CheckVersion(m_packVersionListDB);
		m_EventPackLocalStorage.CheckVersion(m_packVersionListDB);
		// A write failure is reported through SetError, and RunEx continues afterwards.
		try
		{
			m_packVersionListDB.WriteTo();
		}
		catch (System.Exception e)
		{
			ZALDENEXApp.SharedInstance.SetError(e);
		}

	}

	void InitVersionList()
	{
		if (Directory.Exists(ClientDefine.VersionDirectoryPath) == false)
		{
			Directory.CreateDirectory(ClientDefine.VersionDirectoryPath);
		}
		// The directory is guaranteed to exist before the database is read.
		m_packVersionListDB.ReadFrom();
	}

	void StorageDownVerList()
	{
		m_loadChain.Push(ToCoroutineMethod(m_CardPackStorage.DownloadVersionList));
		m_loadChain.Push(ToCoroutineMethod(m_MapPackStorage.DownloadVersionList));
		m_loadChain.Push(ToCoroutineMethod(m_ItemIconPackStorage.DownloadVersionList));
		m_loadChain.Push(ToCoroutineMethod(m_ModelPackStorage.DownloadVersionList));
		m_loadChain.Push(ToCoroutineMethod(m_BattleEffectPackStorage.DownloadVersionList));
		m_loadChain.Push(ToCoroutineMethod(m_CharaPackLocalStorage.DownloadVersionList));
		m_loadChain.Push(ToCoroutineMethod(m_CharaIconPackLocalStorage.DownloadVersionList));
		m_loadChain.Push(ToCoroutineMethod(m_SilhouetteIconPackLocalStorage.DownloadVersionList));
		m_loadChain.Push(ToCoroutineMethod(m_AttributeIconPackLocalStorage.DownloadVersionList));
		m_loadChain.Push(ToCoroutineMethod(m_EventPackLocalStorage.DownloadVersionList));

		// Queued last, so the database is written after every storage's version-list step.
		m_loadChain.Push(ToCoroutineMethod(DownloadVersionListEnd));
	}
	void DownloadVersionListEnd(System.Action<bool> didEnd)
	{
		try
		{
			m_packVersionListDB.WriteTo();
		}
		catch (System.Exception e)
		{
			ZALDENEXApp.SharedInstance.SetError(e);
			return;
		}
		// Completion is reported only after the write succeeds.
		didEnd(false);
	}

	void StorageBootLoad()
	{

		// IsNeedDownload is read while the chain is being built, after StorageCheckVersion and
		// InitDownloadProgress, not after the storage's BootLoad has run. A GCProc step is then
		// queued behind that storage.
		m_loadChain.Push(ToCoroutineMethod(m_CardPackStorage.BootLoad)); if (m_CardPackStorage.IsNeedDownload == true) { m_loadChain.Push(GCProc()); }
		m_loadChain.Push(ToCoroutineMethod(m_MapPackStorage.BootLoad)); if (m_MapPackStorage.IsNeedDownload == true) { m_loadChain.Push(GCProc()); }
		m_loadChain.Push(ToCoroutineMethod(m_ItemIconPackStorage.BootLoad)); if (m_ItemIconPackStorage.IsNeedDownload == true) { m_loadChain.Push(GCProc()); }
		m_loadChain.Push(ToCoroutineMethod(m_ModelPackStorage.BootLoad)); if (m_ModelPackStorage.IsNeedDownload == true) { m_loadChain.Push(GCProc()); }
		m_loadChain.Push(ToCoroutineMethod(m_BattleEffectPackStorage.BootLoad)); if (m_BattleEffectPackStorage.IsNeedDownload == true) { m_loadChain.Push(GCProc()); }
		m_loadChain.Push(ToCoroutineMethod(m_CharaPackLocalStorage.BootLoad)); if (m_CharaPackLocalStorage.IsNeedDownload == true) { m_loadChain.Push(GCProc()); }
		m_loadChain.Push(ToCoroutineMethod(m_CharaIconPackLocalStorage.BootLoad)); if (m_CharaIconPackLocalStorage.IsNeedDownload == true) { m_loadChain.Push(GCProc()); }
		m_loadChain.Push(ToCoroutineMethod(m_SilhouetteIconPackLocalStorage.BootLoad)); if (m_SilhouetteIconPackLocalStorage.IsNeedDownload == true) { m_loadChain.Push(GCProc()); }
		m_loadChain.Push(ToCoroutineMethod(m_AttributeIconPackLocalStorage.BootLoad)); if (m_AttributeIconPackLocalStorage.IsNeedDownload == true) { m_loadChain.Push(GCProc()); }
		m_loadChain.Push(ToCoroutineMethod(m_EventPackLocalStorage.BootLoad)); if (m_EventPackLocalStorage.IsNeedDownload == true) { m_loadChain.Push(GCProc()); }
	}

	static IEnumerator GCProc()
	{
		yield break;
	}

	void StorageCheckNum()
	{
		// Each storage adds its own counts to the same progress object.
		m_CardPackStorage.CheckDownloadingNum(m_loadingProgress);
		m_MapPackStorage.CheckDownloadingNum(m_loadingProgress);
		m_ItemIconPackStorage.CheckDownloadingNum(m_loadingProgress);
		m_ModelPackStorage.CheckDownloadingNum(m_loadingProgress);
		m_BattleEffectPackStorage.CheckDownloadingNum(m_loadingProgress);
		m_CharaPackLocalStorage.CheckDownloadingNum(m_loadingProgress);
		m_CharaIconPackLocalStorage.CheckDownloadingNum(m_loadingProgress);
		m_SilhouetteIconPackLocalStorage.CheckDownloadingNum(m_loadingProgress);
		m_AttributeIconPackLocalStorage.CheckDownloadingNum(m_loadingProgress);
		m_EventPackLocalStorage.CheckDownloadingNum(m_loadingProgress);
	}

	void AssetsBootLoad()
	{
		m_loadChain.Push(ToCoroutineMethod(ZALDENEXApp.SharedInstance.CardAssets.BootLoad));
		m_loadChain.Push(ToCoroutineMethod(ZALDENEXApp.SharedInstance.MapAssets.BootLoad));
		m_loadChain.Push(ToCoroutineMethod(ZALDENEXApp.SharedInstance.ModelAssets.BootLoad));
		m_loadChain.Push(ToCoroutineMethod(ZALDENEXApp.SharedInstance.ItemIconAssets.BootLoad));
		m_loadChain.Push(ToCoroutineMethod(ZALDENEXApp.SharedInstance.BattleEffectAssets.BootLoad));
		m_loadChain.Push(ToCoroutineMethod(ZALDENEXApp.SharedInstance.CharaAssets.BootLoad));
		m_loadChain.Push(ToCoroutineMethod(ZALDENEXApp.SharedInstance.SilhouetteIconAssets.BootLoad));
		m_loadChain.Push(ToCoroutineMethod(ZALDENEXApp.SharedInstance.AttributeIconAsset.BootLoad));
	}
}
