/*
 * Loads a mission area's field prefab, builds the matching field controller and applies that
 * area's fog, light and camera clip values, then drives walking and camera angle each frame.
 * InitField is polled: the first call starts the asset load, and it returns true only after the
 * InitFieldEx coroutine has built the controller and set fog and step sounds. The block methods
 * and StartAnim use the controller, so they need InitField to have returned true first.
 */
using UnityEngine;
using System.Collections;

//==============================
//! @brief ミッションフィールド管理
//==============================
public class MissionFieldMng : MonoBehaviour 
{
	// FOG
	public bool SWITCH_FOG = false;
	public float FOG_START;
	public float FOG_DENSITY = 0.04f;
	public float FOG_END = 15f;
	public Color FOG_COLOR = new Color( 0.1f, 0.1f, 0.1f, 0 );
	public Color FOG_AMB_LIGHT = new Color( 0f, 0f, 0f );
	
	public int Anim_Max_Frame = 20;
	public float Anim_Camera_Bounce = 0.0625f;
	
	Camera m_Camera;
	Light m_Light;
	
	IMissionFieldCtrl m_FieldCtrl = null;		//!< ゲームフィールドコントローラー
	
	bool m_bWalk = false;
	public bool isWalk{ get{ return m_bWalk; } }
	
	public bool isAngle { get; private set; }
	public IMissionFieldCtrl FieldCtrl { get{ return m_FieldCtrl; } }
	public MFCameraCtrl CameraCtrl { get{ return FieldCtrl.CameraCtrl; } }
	
	public float AnimTime {
		// Frames at 30 per second; the default 20 frames gives about 0.67 seconds.
		get{ return FieldCtrl.AnimMaxFrame / 30f; }
	}
	
	//--------------------------------------------
	void Start () 
	{
		RenderSettings.fogMode = FogMode.Linear;
		m_Camera = GameObject.Find( "MBG01/Camera" ).gameObject.GetComponent<Camera>();
		// The scene's current ambient light is used until SetFogParamater replaces it with the
		// area's value.
		FOG_AMB_LIGHT = RenderSettings.ambientLight;
	}
	
	void Update()
	{
		// Runs before the null check, so the fog toggle applies even before a field exists.
		SetFog();
		
		if( m_FieldCtrl == null ){ return; }
		
		// Inspector values are copied every frame, so edits take effect during a walk.
		m_FieldCtrl.AnimMaxFrame = Anim_Max_Frame;
		m_FieldCtrl.CameraCtrl.Walk_Bounce_Rate = Anim_Camera_Bounce;
		
		m_bWalk = m_FieldCtrl.UpdateWalk();
		isAngle = CameraCtrl.UpdateAngle();
	}
	
	private void SetFog()
	{
		RenderSettings.fog = SWITCH_FOG;
		
		if( SWITCH_FOG )
		{
			GraphicsMng.Inst.Fog.Density( FOG_START ).Distance( FOG_START, FOG_END ).Color( FOG_COLOR ).AmbientLight( FOG_AMB_LIGHT );
			m_Camera.backgroundColor = FOG_COLOR;
		}
	}
	
	bool m_bInit = false;
	bool m_bLoadMap  = false;
	public bool InitField( MissionFieldDefine.EArea field )
	{
		// Once loaded the call returns true; between the first call and the end of the coroutine
		// it returns false without starting another load.
		if( m_bLoadMap ){ return true; }
		if( m_bInit ){ return false; }
		
		// eMax or any larger value falls back to the ruins area.
		if( field >= MissionFieldDefine.EArea.eMax )
		{
			field = MissionFieldDefine.EArea.eRuins;
		}
		System.GC.Collect( 1 );
		
		//ゲームフィールドの設定
		string assetID = "Mission" + ( (int)field ).ToString("000");
		// The area number is padded to three digits, so eStreet (3) loads Mission003; a null
		// prefab sets a fatal application error instead of building a field.
		ZALDENEXApp.SharedInstance.MapAssets.LoadMapPrefab( assetID, (GameObject fieldObj) =>
			{
				if( fieldObj != null )
				{
					// Building runs as a coroutine because it waits on
					// Resources.UnloadUnusedAssets.
					StartCoroutine( InitFieldEx( field, fieldObj ) );
				}
				else
				{
					ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.Fatal);
				}
			}
		);
		m_bInit = true;
		return false;
	}
	
	IEnumerator InitFieldEx( MissionFieldDefine.EArea field, GameObject prefab )
	{
		switch( field ){
		case MissionFieldDefine.EArea.eRuins:	m_FieldCtrl = new MFRuins( prefab, gameObject );			break;
		case MissionFieldDefine.EArea.eStation:	m_FieldCtrl = new MFStation( prefab, gameObject );			break;
		case MissionFieldDefine.EArea.eHospital:	m_FieldCtrl = new MFHospetal( prefab, gameObject );		break;
		case MissionFieldDefine.EArea.eStreet:	m_FieldCtrl = new MFStreet( prefab, gameObject );			break;
		case MissionFieldDefine.EArea.eHotel:	m_FieldCtrl = new MFHotel( prefab, gameObject );			break;
		case MissionFieldDefine.EArea.ePark:	m_FieldCtrl = new MFPark( prefab, gameObject );				break;
		case MissionFieldDefine.EArea.eBill:	m_FieldCtrl = new MFBill( prefab, gameObject );				break;
		case MissionFieldDefine.EArea.eJail:	m_FieldCtrl = new MFPark( prefab, gameObject );				break;
		default:							m_FieldCtrl = new MFRuins( prefab, gameObject );			break;
		}
		m_FieldCtrl.Init( new MissionFloorArea() );
		
		// SetFogParamater below overwrites this with the area's table value.
		FOG_END = m_FieldCtrl.FogEndRange;
		// Dropping the local reference lets UnloadUnusedAssets free the prefab if nothing else
		// holds it.
		prefab = null;
		yield return Resources.UnloadUnusedAssets();
		
		System.GC.Collect( 1 );
		
		SetFogParamater( field );
		SetPlaySe( field );
		
		// Set last so InitField reports ready only after the controller, fog and step sounds are
		// all in place.
		m_bLoadMap = true;
		yield break;
	}
	
	public void SetStartBlock( MissionFieldDefine.EFieldType startType, MissionFloorArea area )
	{
		m_FieldCtrl.Init( startType, area );
	}
	
	public void ReplaceNextBlock( MissionFieldDefine.EFieldType nextType )
	{
		m_FieldCtrl.ReplaceBackBlock( nextType );
	}
	
	public void SetNextBlock( MissionFieldDefine.EFieldType nextType )
	{
		m_FieldCtrl.SetBackBlock( nextType );
	}
	
	public void StartAnim()
	{
		m_FieldCtrl.StartWalk();
	}
	
	private void SetFogParamater( MissionFieldDefine.EArea field )
	{
		int fieldNum = (int)field;
		
		// Areas past the table length use entry 0; the tables hold one entry for each area up to
		// eJail.
		if( MissionEnviromentDefine.s_FogColor.Length <= fieldNum ){
			fieldNum = 0;
		}
		FOG_COLOR = MissionEnviromentDefine.s_FogColor[ fieldNum ];
		FOG_START = MissionEnviromentDefine.s_FogStart[ fieldNum ];
		FOG_END = MissionEnviromentDefine.s_FogEnd[ fieldNum ];
		FOG_AMB_LIGHT = MissionEnviromentDefine.s_FogAmbLight[ fieldNum ];
		
		// The light is looked up here, so it is only configured once a field has loaded.
		m_Light = transform.FindChild( "BGLight" ).gameObject.GetComponent<Light>();
		m_Light.color = MissionEnviromentDefine.s_LightColor[ fieldNum ];
		m_Light.range = MissionEnviromentDefine.s_LightRange[ fieldNum ];
		m_Light.intensity = MissionEnviromentDefine.s_LightIntensity[ fieldNum ];
		
		// The main camera clips at the fog end; the enemy camera sees twice as far, e.g. 26 for
		// the street's 13.
		m_Camera.farClipPlane = FOG_END;
		m_Camera.transform.FindChild( "EnemyCamera" ).GetComponent<Camera>().farClipPlane = FOG_END * 2;
	}
	
	private void SetPlaySe( MissionFieldDefine.EArea field )
	{
		// The controller calls this with isLeftSE; in every area true plays SND1000_a and false
		// plays SND1000_b.
		m_FieldCtrl.SetPlaySe( (bool isLeftSE) =>
		                      {
			switch( field ){
			case MissionFieldDefine.EArea.eStreet:
			case MissionFieldDefine.EArea.ePark:
			case MissionFieldDefine.EArea.eJail:
				if( isLeftSE ){
					AppMng.Inst.SoundMng.SE.Play( SoundDefine.SE.SND1000_a );
				} else {
					AppMng.Inst.SoundMng.SE.Play( SoundDefine.SE.SND1000_b );
				}
				break;
			case MissionFieldDefine.EArea.eStation:
			case MissionFieldDefine.EArea.eHospital:
				if( isLeftSE ){
					AppMng.Inst.SoundMng.SE.Play( SoundDefine.SE.SND1000_a );
				} else {
					AppMng.Inst.SoundMng.SE.Play( SoundDefine.SE.SND1000_b );
				}
				break;
			default:
				if( isLeftSE ){
					AppMng.Inst.SoundMng.SE.Play( SoundDefine.SE.SND1000_a );
				} else {
					AppMng.Inst.SoundMng.SE.Play( SoundDefine.SE.SND1000_b );
				}
				break;
			}
		});
	}
}
