using UnityEngine;

/// <summary>
/// My-room scene ("Azito"): the access device menu (profile, mail, trade, presents, friends,
/// information, config). Coming from the home mail or present buttons, the device opens that page
/// at once. Returning leaves for home.
/// </summary>
public class SceneAzito : SceneBase
{
	private UIAcDevice m_Device;

	/// <summary>
	/// Back from the device's top page: to home.
	/// </summary>
	public static void SetPrevScene()
	{
		SceneHomeBase.GoToHome( ( bool success ) =>
		{
			if( success )
			{
				AppMng.Inst.SetNextScene( Define.EScene.eHome, 0.3f, 0.1f, 0.3f, null, false );
			}
		});
	}

	private void Start()
	{
		AccessMng access = GameMng.Inst.AccessMng;
		access.AccessStart();
		m_Device = UIAcDevice.Open();
		m_Device.DidProfile	= () => UIAcProfile.Open( true );
		m_Device.DidMail	= () => UIAcMailRecieve.Open();
		m_Device.DidTrade	= () => UIAcTradeRequest.Open();
		m_Device.DidPresent	= () => UIAcPresentRecieve.Open();
		m_Device.DidFriend	= () => UIAcFriend.Open();
		m_Device.DidInfo	= () => UIAcInformation.Open();
		m_Device.DidConfig	= () => UIAcConfig.Open();
		if( access.isBootMail )
		{
			m_Device.DidMail();
		}
		else if( access.isBootPresent )
		{
			m_Device.DidPresent();
		}
		else if( access.isBootProfile )
		{
			m_Device.DidProfile();
		}
		AppMng.Inst.ManualFadeInAndLoadingL();
	}

	private void OnDestroy()
	{
		if( GameMng.Inst != null && GameMng.Inst.AccessMng != null )
		{
			GameMng.Inst.AccessMng.Reflesh();
		}
	}
}
