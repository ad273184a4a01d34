using UnityEngine;
using System;
using System.Collections;

using ElbeRix.Unity.Net;

using ZALDENEX;
using ZALDENEX.Net;

/// <summary>
/// The central application object on the "AppMng" root. It owns the version, parameter, local
/// save and asset managers, starts the boot sequence (BootLoad) once the first scene is up, and
/// handles fatal errors, connection retries and reboots.
/// </summary>
public class ZALDENEXApp : MonoBehaviour
{
	/// <summary>
	/// Kinds of error that end the current flow; each leads back to the title through a reboot.
	/// </summary>
	public enum ErrorStateType
	{
		None,
		Fatal,
		Exception,
		NetworkError,
		LackOfLocalStorage,
	}

	/// <summary>
	/// OS number sent with every request and used in the asset paths: 1 iOS, 2 Android.
	/// </summary>
	public const int OS_IOS = 1;
	public const int OS_ANDROID = 2;

	static bool s_IsExitingApp = false;

	public static ZALDENEXApp SharedInstance { get; private set; }

	/// <summary>
	/// True once the boot sequence has finished and the instance is usable by scenes.
	/// </summary>
	public static bool IsReady { get { return SharedInstance != null && SharedInstance.IsStartEnd; } }

	/// <summary>
	/// The OS number of the running platform (see OS_IOS, OS_ANDROID).
	/// </summary>
	public static int RuntimeOS
	{
		get
		{
			return (Application.platform == RuntimePlatform.IPhonePlayer) ? OS_IOS : OS_ANDROID;
		}
	}

	public VersionManager VersionManager { get; private set; }
	public ParamManager ParamManager { get; private set; }
	public LocalData LocalData { get; private set; }
	public LoginControl LoginControl { get; private set; }

	public CardAssetManager CardAssets { get; private set; }
	public MapAssetManager MapAssets { get; private set; }
	public ModelAssetManager ModelAssets { get; private set; }
	public ItemIconAssetManager ItemIconAssets { get; private set; }
	public BattleEffectAssetManager BattleEffectAssets { get; private set; }
	public CharaAssetManager CharaAssets { get; private set; }
	public SilhouetteIconAssetManager SilhouetteIconAssets { get; private set; }
	public AttributeIconAssetManager AttributeIconAsset { get; private set; }
	public BannerAssetManager BannerAsset { get; private set; }

	/// <summary>
	/// True once BootLoad has ended without error.
	/// </summary>
	public bool IsStartEnd { get; private set; }

	/// <summary>
	/// The last error set, None while none happened.
	/// </summary>
	public ErrorStateType ErrorState { get; private set; }

	/// <summary>
	/// Seconds counted by CountTimer since the last ResetTimer.
	/// </summary>
	public float Timer { get; private set; }

	bool m_IsRebooting = false;

	void Awake()
	{
		SharedInstance = this;
		IsStartEnd = false;
		ErrorState = ErrorStateType.None;

		VersionManager = new VersionManager();
		ParamManager = new ParamManager();
		LocalData = new LocalData();
		LocalData.Init();
		LoginControl = new LoginControl();

		CardAssets = gameObject.AddComponent<CardAssetManager>();
		MapAssets = gameObject.AddComponent<MapAssetManager>();
		ModelAssets = gameObject.AddComponent<ModelAssetManager>();
		ItemIconAssets = gameObject.AddComponent<ItemIconAssetManager>();
		BattleEffectAssets = gameObject.AddComponent<BattleEffectAssetManager>();
		CharaAssets = gameObject.AddComponent<CharaAssetManager>();
		SilhouetteIconAssets = gameObject.AddComponent<SilhouetteIconAssetManager>();
		AttributeIconAsset = gameObject.AddComponent<AttributeIconAssetManager>();
		BannerAsset = gameObject.AddComponent<BannerAssetManager>();
	}

	/// <summary>
	/// Reads the local save and starts the boot sequence. Start runs after the title scene's Awake,
	/// so the scene, its UI root and the UI manager (which error dialogs need) exist by then.
	/// </summary>
	void Start()
	{
		LocalData.ReadFromFile();
		StartBootLoad();
	}

	void StartBootLoad()
	{
		BootLoad boot = gameObject.AddComponent<BootLoad>();
		StartCoroutine(boot.Run((bool bError) =>
		{
			if (bError)
			{
				// An error that opened its dialog (a server error, maintenance) reboots when it is
				// answered; any other boots again from the title now.
				if (ErrorState == ErrorStateType.None)
				{
					Reboot();
				}
				return;
			}
			IsStartEnd = true;
		}));
	}

	void OnApplicationQuit()
	{
		s_IsExitingApp = true;
	}

	/// <summary>
	/// True while the application is shutting down.
	/// </summary>
	public static bool IsExitingApp()
	{
		return s_IsExitingApp;
	}

	public void Dispose()
	{
		StopAllCoroutines();
		if (SharedInstance == this)
		{
			SharedInstance = null;
		}
		IsStartEnd = false;
	}

	/// <summary>
	/// Records the error and shows a dialog; closing it reboots the application.
	/// </summary>
	public void SetError(ErrorStateType type)
	{
		SetError(type, ErrorMessageKey(type));
	}

	/// <summary>
	/// Records the error and shows message (a localisation key or text); closing it reboots the
	/// application.
	/// </summary>
	public void SetError(ErrorStateType type, string message)
	{
		Debug.LogError("[ZALDENEXApp] Error: " + type + " " + message);
		// Only the first error of a run opens a dialog; a reboot is already on its way.
		if (ErrorState != ErrorStateType.None) return;
		ErrorState = type;

		View_NowLoading.SharedInstance.ForceVisibleOff();
		Dialog_SystemOk dialog = Dialog_SystemOk.Open(message, true, true, true);
		dialog.DidOk += () =>
		{
			dialog.Dispose();
			Reboot();
		};
	}

	/// <summary>
	/// An exception from file access: a full storage is reported as such, anything else as an
	/// exception.
	/// </summary>
	public void SetError(Exception e)
	{
		Debug.LogError("[ZALDENEXApp] " + e);
		SetError(e is System.IO.IOException ? ErrorStateType.LackOfLocalStorage : ErrorStateType.Exception);
	}

	static string ErrorMessageKey(ErrorStateType type)
	{
		return "SYSTEM_ERROR_" + type.ToString().ToUpper();
	}

	/// <summary>
	/// Asks whether to retry after a failed request. didEnd(true) means retry; declining goes back
	/// to the title. offset moves the dialog from its usual place.
	/// </summary>
	public void ConnectRetryCheck(Action<bool> didEnd, Vector3 offset = default(Vector3))
	{
		View_NowLoading.SharedInstance.ForceVisibleOff();
		Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open("SYSTEM_CONNECT_RETRY", true, true, true);
		dialog.transform.localPosition += offset;
		dialog.DidYes += () =>
		{
			dialog.Dispose();
			didEnd(true);
		};
		dialog.DidNo += () =>
		{
			dialog.Dispose();
			didEnd(false);
			Reboot();
		};
	}

	/// <summary>
	/// Tells the player a newer application version is required and opens the store page.
	/// </summary>
	public void DispAppVersionUpDialog(Action didClose)
	{
		Dialog_SystemOk dialog = Dialog_SystemOk.Open("SYSTEM_APP_VERSION_UP", true, true, true);
		dialog.DidOk += () =>
		{
			dialog.Dispose();
			Application.OpenURL(VersionManager.GetStoreURL());
			if (didClose != null) didClose();
		};
	}

	/// <summary>
	/// Logs in again with the saved account (after registration or a device transfer).
	/// </summary>
	public void StartAutoLogin(Action<bool> didEnd)
	{
		LoginControl.StartAutoLogin((bool bError) =>
		{
			didEnd(!bError);
		});
	}

	/// <summary>
	/// Registers a new player; didEnd(true) on success.
	/// </summary>
	public void RequestCreatePlayer(string playerName, string inviteCode, Action<bool> didEnd)
	{
		LoginControl.RequestCreatePlayer(playerName, inviteCode, didEnd);
	}

	/// <summary>
	/// Restarts the application from the title through the Reboot scene.
	/// </summary>
	public void Reboot()
	{
		if (m_IsRebooting) return;
		m_IsRebooting = true;
		MCNetManager.SharedInstance.StopAll();
		Application.LoadLevel(Define.SCENE_NAME[(int)Define.EScene.eReboot]);
	}

	public void ResetTimer()
	{
		Timer = 0f;
	}

	public void CountTimer()
	{
		Timer += Time.deltaTime;
	}

	/// <summary>
	/// Reserves the PS Vita memory block before a heavy scene; other platforms need none, so the
	/// callback runs at once.
	/// </summary>
	public static IEnumerator PSP2MemBlockAlloc(Action didEnd)
	{
		if (didEnd != null) didEnd();
		yield break;
	}
}
