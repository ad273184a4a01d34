/*
 * Shows the settings screen: it loads message speed, BGM and SE sliders plus two two-way choices
 * from the stored config, and writes them back when the screen is left. Init fills the slider
 * table and the choice flags from LocalData.Config, and the button handlers flip a flag and
 * refresh that button pair. Btn_Return calls DidDownCall, which turns the sliders into whole
 * percentages, saves the config file and updates the sound volume.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class UIAcConfig : IUIAcDeviceContents
{
	/// <summary>
	/// Sliders found under this object, keyed by GameObject name. Init and DidDownCall look up
	/// MsgSlider, BgmSlider and SeSlider, so a missing name throws KeyNotFoundException.
	/// </summary>
	Dictionary<string, UISlider>	Sliders;
	
	/// <summary>
	/// Pending choices, which reach the config only in DidDownCall.
	/// </summary>
	bool	m_isNormal;
	bool	m_isRight;
	
	[SerializeField] float	SliderAddValue = 0.01f;


	public static UIAcConfig Open()
	{
		GameObject prefab = Instantiate( MCSceneAssets.Load( AccessDefine.PrefabRoot + "UIConfig")) as GameObject;
		UIAcConfig config = prefab.AddComponent<UIAcConfig>();
		config.Init();
		return config;
	}


	void Init()
	{
		InitInternalButton( false );
		InitInternalPSP2Cursor();
		
		Sliders = new Dictionary<string, UISlider>();
		UISlider[] results = transform.GetComponentsInChildren<UISlider>();
		
		foreach( UISlider slider in results )
		{
			Sliders.ContainsKey( slider.gameObject.name );

			// Add throws if two sliders share a GameObject name.
			Sliders.Add( slider.gameObject.name, slider );
		}
		
		Sliders[ "MsgSlider" ].sliderValue = ZALDENEXApp.SharedInstance.LocalData.Config.MsgSpdRatio;
		Sliders[ "BgmSlider" ].sliderValue = ZALDENEXApp.SharedInstance.LocalData.Config.BGMVol;
		Sliders[ "SeSlider" ].sliderValue  = ZALDENEXApp.SharedInstance.LocalData.Config.SEVol;
		
		m_isNormal = ZALDENEXApp.SharedInstance.LocalData.Config.Scope    == GameDefine.EConfigScope.eNormal;
		m_isRight  = ZALDENEXApp.SharedInstance.LocalData.Config.Position == GameDefine.EConfigPos.eRight;
		
		UpdateScopeBtn();
		UpdatePositionBtn();
		
		SetInfoText( "RECENT_FIX_MESSAGE_014", true );
		InitPSP2Cursor();
		
		GC.Collect( 2 );
	}

	private void InitPSP2Cursor()
	{
	}


	protected override void DidDownCall()
	{
		// Slider values become whole percentages by truncation, so 0.756 is stored as 75.
		ZALDENEXApp.SharedInstance.LocalData.Config.MsgSpd	 = ( int )( Sliders[ "MsgSlider" ].sliderValue * 100 );
		ZALDENEXApp.SharedInstance.LocalData.Config.BGM		 = ( int )( Sliders[ "BgmSlider" ].sliderValue * 100 );
		ZALDENEXApp.SharedInstance.LocalData.Config.SE		 = ( int )( Sliders[ "SeSlider" ].sliderValue  * 100 );
		ZALDENEXApp.SharedInstance.LocalData.Config.Scope	 = m_isNormal ? GameDefine.EConfigScope.eNormal : GameDefine.EConfigScope.eRare;
		ZALDENEXApp.SharedInstance.LocalData.Config.Position  = m_isRight  ? GameDefine.EConfigPos.eRight   : GameDefine.EConfigPos.eLeft;

		ZALDENEXApp.SharedInstance.LocalData.WriteToConfigFile();
		
		SoundMng.Inst.UpdateVolume();
	}



	private void UpdateBgmVolume()
	{
		// Sends the BGM slider value to the playing music at once, so the new volume is heard
		// before DidDownCall saves it.
		var vol = (Sliders["BgmSlider"].sliderValue * 100) / 100;
		SoundMng.Inst.BGM.UpdateVolume(vol);
	}
	
	void UpdateScopeBtn()
	{
		// The button for the current choice is disabled and the other is enabled. With m_isNormal
		// true, btn_scopeN is off and btn_scopeR is on.
		UIButtonExtension.SetEnable( Buttons[ "btn_scopeN" ], !m_isNormal );
		UIButtonExtension.SetEnable( Buttons[ "btn_scopeR" ], m_isNormal );
	}

	void UpdatePositionBtn()
	{
		UIButtonExtension.SetEnable( Buttons[ "btn_L" ],  m_isRight );
		UIButtonExtension.SetEnable( Buttons[ "btn_R" ], !m_isRight );
	}


	protected override void Btn_Return()
	{
		// Settings are saved before the base return runs, so leaving through this path stores
		// them.
		DidDownCall();
		base.Btn_Return();
	}



	void onSliderChangeBgm()
	{
		UpdateBgmVolume();
	}

	void onScopeN()
	{
		m_isNormal = true;
		UpdateScopeBtn();
	}

	void onScopeR()
	{
		m_isNormal = false;
		UpdateScopeBtn();
	}

	void onBtnPosL()
	{
		m_isRight = false;
		UpdatePositionBtn();
	}

	void onBtnPosR()
	{
		m_isRight = true;
		UpdatePositionBtn();
	}
}
