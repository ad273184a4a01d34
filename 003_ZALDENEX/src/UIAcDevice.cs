/*
 * Runs the device menu. Each tab button fires its public callback, becomes the only disabled
 * button and triggers a garbage collection, while a box collider on the panel blocks input
 * whenever control is off. Content windows can be parked in a suspend list: they are hidden per
 * type, then reactivated with Standby or destroyed with SuspendClear. DeviceHide moves the
 * collider's center, runs a fade, and in the fade callback restores control and shows or hides the
 * panel. UIAcDeviceFrontPanel shows a set of per-tab panels with the tapped tab's panel hidden.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIAcDevice : MCView
{
	public Action	DidProfile;
	public Action	DidMail;
	public Action	DidTrade;
	public Action	DidPresent;
	public Action	DidFriend;
	public Action	DidInfo;
	public Action	DidConfig;

	public GameObject PSP2BlackPanel;
	public UIAcDeviceFrontPanel PSP2BlackButton;
	BoxCollider m_Col;
	UIPanel m_Panel;
	/// <summary>
	/// Holds at most one hidden content per concrete type, because Suspend and Standby match on
	/// GetType.
	/// </summary>
	List<IUIAcDeviceContents> m_Suspend 	= new List<IUIAcDeviceContents>();

	/// <summary>
	/// The blocking collider is enabled when control is off, so both the getter and the setter
	/// negate it.
	/// </summary>
	public bool isCtrl
	{
		get{ return !m_Col.enabled; }
		set
		{
			m_Col.enabled = !value;
			UIInfobar.SetBtnValid( value );
		}
	}

	/// <summary>
	/// Collider center offsets. The first is the normal one; DeviceHide uses the second while a
	/// fade runs.
	/// </summary>
	Vector3 DeviceBlockCol		{ get{ return new Vector3( 0, 0,  -50 ); } }
	Vector3 DeviceAllBlockCol	{ get{ return new Vector3( 0, 0, -450 ); } }
	
	public static UIAcDevice Open()
	{
		GameObject prefab = null;
		
		prefab = Instantiate( MCSceneAssets.Load( AccessDefine.PrefabRoot + "UIDevice") ) as GameObject;

		UIAcDevice device = prefab.GetComponent<UIAcDevice>();
		device.Init();

		return device;
	}
	
	
	public void UpdateNotice()
	{
		UIDeviceNoticeMark[] marks = transform.GetComponentsInChildren<UIDeviceNoticeMark>();

		foreach( UIDeviceNoticeMark mark in marks )
		{
			mark.UpdateNum();
		}
	}
	
	
	void Init()
	{
		InitInternalButton( false );
		InitInternalPSP2Cursor();
		m_Panel = transform.GetComponentInChildren<UIPanel>();
		m_Col = m_Panel.GetComponent<BoxCollider>();
		m_Col.center = DeviceBlockCol;
		// Turning control on here disables the blocking collider. Setting enabled to false then
		// stops Unity's per-frame callbacks for this component.
		isCtrl = true;
		enabled = false;

		NowDisableBtn = string.Empty;
		
		UIDeviceNoticeMark[] marks = transform.GetComponentsInChildren<UIDeviceNoticeMark>();
		
		foreach( UIDeviceNoticeMark mark in marks )
		{
			mark.Init();
		}
	}
	
	
	public void Dispose()
	{
		DidProfile	= null;
		DidMail		= null;
		DidTrade	= null;
		DidPresent  = null;
		DidFriend	= null;
		DidInfo		= null;
		DidConfig	= null;
	}
	
	
	
	public void Suspend< AcContetnts >( AcContetnts inst ) where AcContetnts : IUIAcDeviceContents
	{
		if( inst == null ){ return; }
		// Matches the exact runtime type against the type argument, so a second Suspend of the
		// same type is ignored, even for a different instance.
		IUIAcDeviceContents find = m_Suspend.Find( item => item.GetType() == typeof( AcContetnts ) );
		if( find != null ){ return; }
		 
		inst.gameObject.SetActive( false );
		m_Suspend.Add( inst );
	}



	public void Standby< AcContetnts >() where AcContetnts : IUIAcDeviceContents
	{
		IUIAcDeviceContents find = m_Suspend.Find( item => item.GetType() == typeof( AcContetnts ) );
		// If nothing of that type is suspended, the call does nothing.
		if( find == null ){ return; }
		
		find.gameObject.SetActive( true );
		m_Suspend.Remove( find );
	}



	public void SuspendClear()
	{
		IUIAcDeviceContents[] destroyList = m_Suspend.ToArray();

		foreach( IUIAcDeviceContents content in destroyList )
		{
			Destroy( content.gameObject );
		}
	
		m_Suspend.Clear();
	}
	


	public void DeviceHide( bool isHide, Action didFade )
	{
		// Input stays blocked until the fade callback runs.
		m_Col.center = DeviceAllBlockCol;
		isCtrl = false;

		AppMng.Inst.GraphicsMng.Fade.OutIn
		(
			() =>
			{
				m_Col.center = DeviceBlockCol;
				isCtrl = true;

				m_Panel.alpha = isHide ? 0 : 1;
				// Overrides the collider state that isCtrl just set: hiding leaves it disabled
				// with alpha 0, and showing enables it with alpha 1.
				m_Col.enabled = !isHide;

				if( didFade != null ){ didFade(); }
			}
			, 0.3f, 0.3f
		);
	}
	
	public string NowDisableBtn { get; private set; }
	
	void SetBtnDisable( string btnKey )
	{
		foreach( UIButtonMessage button in Buttons.Values )
		{
			// Exactly the button named btnKey is disabled and every other one is re-enabled, so
			// onMail leaves only btn_mail disabled.
			if(button.gameObject.name == btnKey)
			{
				UIButtonExtension.SetEnable( button, false );
				continue;
			}
			
			UIButtonExtension.SetEnable( button, true );
		}
		
		NowDisableBtn = btnKey;
	}


	public void onProfile()
	{
		if( DidProfile != null ){ DidProfile(); }
		SetBtnDisable( "btn_profile" );
		GCCollect();
	}
	
	
	public void onMail()
	{
		if( DidMail != null ){ DidMail(); }
		SetBtnDisable( "btn_mail" );
		PSP2KeyInput.SetCurrentCursor(null);
		GCCollect();
	}


	void onTrade()
	{
		if( GameMng.Inst.AccessMng.IsAccessLock() )
		{
			Dialog_SystemOk wnd = Dialog_SystemOk.Open( string.Format( Localization.Localize( "SYSTEMPOP_ACCESS_TRADE_27" ), 20 ), true, true, true );

			wnd.DidOk += () =>
			{
				wnd.Dispose();
			};
			
			return;
		}

		if( DidTrade != null ){ DidTrade(); }
		SetBtnDisable( "btn_trade" );
		PSP2KeyInput.SetCurrentCursor(null);
		GCCollect();
	}
	
	
	public void onPresent()
	{
		if( DidPresent != null ){ DidPresent(); }
		SetBtnDisable( "btn_present" );
		PSP2KeyInput.SetCurrentCursor(null);
		GCCollect();
	}


	void onFriend()
	{
		if( DidFriend != null ){ DidFriend(); }
		SetBtnDisable( "btn_friend" );
		GCCollect();
	}


	void onInfo()
	{
		if( DidInfo != null ){ DidInfo(); }
		SetBtnDisable( "btn_info" );
	}
	
	
	void onConfig()
	{
		if( DidConfig != null ){ DidConfig(); }
		SetBtnDisable( "btn_config" );
		PSP2KeyInput.SetCurrentCursor(null);
		GCCollect();
	}


	void GCCollect()
	{
		GC.Collect();
	}
}


public class UIAcDeviceFrontPanel : MonoBehaviour
{
	public GameObject[]	ButtonPanelList;
	
	
	public enum ButtonType
	{
		Profile,
		Mail,
		Trade,
		Present,
		Friend,
		Info,
		Config,
	}
	


	public void DispOn( string tapType )
	{
		// Converts a lowercase name to the enum spelling, so "trade" becomes "Trade". Enum.Parse
		// throws ArgumentException for a name that matches no member.
		tapType = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase( tapType );
		ButtonType type = ( ButtonType )Enum.Parse( typeof( ButtonType ), tapType);
		DispOn(type);
	}


	public void DispOn( ButtonType tapType )
	{
		for( int i = 0; i < ButtonPanelList.Length; i++)
		{
			// Relies on ButtonPanelList being ordered like ButtonType: Trade (2) hides index 2 and
			// shows the rest.
			ButtonPanelList[ i ].SetActive( i != ( int )tapType );
		}
		gameObject.SetActive( true );
	}


	public void DispOff()
	{
		gameObject.SetActive( false );
		for( int i = 0; i < ButtonPanelList.Length; i++ )
		{
			ButtonPanelList[ i ].SetActive( true );
		}
	}


	void Awake()
	{
		// Starts hidden, with every sub-panel active.
		DispOff();
	}
}
