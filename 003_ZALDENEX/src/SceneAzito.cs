using UnityEngine;

/// <summary>
/// My-room scene ("Azito"): the access device menu (profile, mail, trade, presents, friends,
/// information, config); the trade button opens the trades under way, whose "new" page starts one.
/// Coming from the home mail or present buttons, the device opens that page at once. Returning
/// leaves for home.
/// </summary>
public class SceneAzito : SceneBase
{
	private UIAcDevice m_Device;

	/// <summary>
	/// Back from the device's top page: to home.
	/// </summary>
	public static void SetPrevScene()
	{
		AppMng.Inst.SetNextScene( Define.EScene.eHome, 0.3f, 0.1f, 0.3f, null, false );
	}

	private void Start()
	{
		// The info bar with its back button: each page the device shows binds it to its way back.
		UIInfobar.Attach( INFO_BAR, GameObject.Find( "UI_Azito/Camera/Anchor/Panel" ) ).Init( true );
		AccessMng access = GameMng.Inst.AccessMng;
		access.AccessStart();
		m_Device = UIAcDevice.Open();
		m_Device.DidProfile	= () => Show( () => UIAcProfile.Open( true ) );
		m_Device.DidMail	= () => Show( () => UIAcMailRecieve.Open() );
		m_Device.DidTrade	= () => Show( () => UIAcTradeBehaving.Open() );
		m_Device.DidPresent	= () => Show( () => UIAcPresentRecieve.Open() );
		m_Device.DidFriend	= () => Show( () => UIAcFriend.Open() );
		m_Device.DidInfo	= () => Show( () => UIAcInformation.Open() );
		m_Device.DidConfig	= () => Show( () => UIAcConfig.Open() );
		// The pages that pick the player's cards and items to send or trade read the client's lists: they are synced on arrival.
		// The mail or present page opens once the sync has answered: the request queue drops its list's request sent while the sync's waits.
		AccessMng.RequestSynchroPlayerData( ( bool success ) =>
		{
			if( access.isBootMail )
			{
				m_Device.DidMail();
			}
			else if( access.isBootPresent )
			{
				m_Device.DidPresent();
			}
		} );
		if( access.isBootProfile )
		{
			m_Device.DidProfile();
		}
		AppMng.Inst.ManualFadeInAndLoadingL();
	}

	/// <summary>
	/// Opens a page and switches to it, as every page opened inside the device does: the page shown
	/// goes down (saving and closing) and the new one boots (the info bar's back button returns from it).
	/// </summary>
	private static void Show( System.Action open )
	{
		open();
		IUIAcDeviceContents.ChangeLayout();
	}

	private void OnDestroy()
	{
		if( GameMng.Inst != null && GameMng.Inst.AccessMng != null )
		{
			GameMng.Inst.AccessMng.Reflesh();
		}
	}
}
