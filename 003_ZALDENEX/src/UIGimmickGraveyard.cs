/*
 * Runs the full-screen sequences for gaining and losing the graveyard gimmick and owns its meter
 * display. Create instantiates the prefab, and Init binds the left or right side to the player's
 * hand setting and wraps every clip in a NonTimeScaleAnim. PlayGetGimmick and PlayEndGimmick only
 * set a step, and Update then drives it. The gain path pauses the game, plays all clips, briefly
 * pauses and resumes them, and when the white effect ends starts the gimmick and resumes play. The
 * end path fades a white sprite over 0.8 s and then ends the gimmick.
 */
using UnityEngine;

public class UIGimmickGraveyard : MonoBehaviour
{
	//========================================================================//
	//	定数
	//========================================================================//
	//------------------------------------------------------------------------//
	//	クラス定数
	//------------------------------------------------------------------------//
	/// <summary>
	/// きるもん終了前秒数
	/// </summary>
	private const float FLAME_BEFORE_END_TIME	= 0.8f;

	/// <summary>
	/// 光タイム
	/// </summary>
	private const float	FLASH_TIME				= 0.1f;

	/// <summary>
	/// スパーク点滅演出開始
	/// </summary>
	private const float	SPARK_IN_TIME			= 1.4f;

	/// <summary>
	/// ホワイトイン演出開始
	/// </summary>
	private const float	WHITE_IN_TIME			= 3.85f;

	//------------------------------------------------------------------------//
	//	Private 定数
	//------------------------------------------------------------------------//
	/// <summary>
	/// 解放演出ステップ
	/// </summary>
	private enum EStep
	{
		/// <summary>
		/// Idle step: Update does nothing, and IsPlaying reports false only here.
		/// </summary>
		eWait,						///< 待機
		eAnimStart,					///< ギミック開始
		eSparkIn,					///< スパーク演出
		eWhiteIn,					///< ホワイトイン
		eResumeAnim,				///< アニメの再生再開
		eEnd,						///< 終了
		/// <summary>
		/// End-of-gimmick fade, entered only through PlayEndGimmick.
		/// </summary>
		eFlash,						///< 点滅演出
	};

	//========================================================================//
	//	変数
	//========================================================================//
	//------------------------------------------------------------------------//
	//	Inspectorに公開
	//------------------------------------------------------------------------//
	[SerializeField]
	private GameObject		m_FlameTextObj			= null;
	/// <summary>
	/// Spark roots for each side. Init keeps the one matching the configured hand position and
	/// deactivates the other.
	/// </summary>
	[SerializeField]
	private GameObject		m_SparkObjL				= null;
	[SerializeField]
	private GameObject		m_SparkObjR				= null;
	[SerializeField]
	private GameObject		m_EffectObj				= null;
	[SerializeField]
	private GameObject		m_BlackFlame			= null;
	[SerializeField]
	private GameObject		m_WhiteEffect			= null;
	/// <summary>
	/// Anchors for each side; the chosen one gets the UI camera from UIMng.
	/// </summary>
	[SerializeField]
	private UIAnchor		m_AnchorL				= null;
	[SerializeField]
	private UIAnchor		m_AnchorR				= null;
	/// <summary>
	/// Meters for each side. Only the chosen one is initialised, but both are hidden in Init.
	/// </summary>
	[SerializeField]
	private UIFlameMeter	m_UIFlameMeterL			= null;
	[SerializeField]
	private UIFlameMeter	m_UIFlameMeterR			= null;
	[SerializeField]
	private UISprite		m_UISpriteWhite			= null;
	/// <summary>
	/// Shown in place of the main scoop sprite while the meter is displayed.
	/// </summary>
	[SerializeField]
	private UISprite		m_UISpriteScoopF		= null;

	//------------------------------------------------------------------------//
	//	Private 変数
	//------------------------------------------------------------------------//
	private SceneHunt			m_Scene				= null;
	private EStep				m_Step				= EStep.eWait;

	/// <summary>
	/// Set while the end fade runs, so further PlayEndGimmick calls are ignored until it finishes.
	/// </summary>
	private bool				m_IsFlash			= false;
	
	/// <summary>
	/// 時間
	/// </summary>
	private float				m_Time				= 0.0f;

	/// <summary>
	/// Chosen-side references set in Init; the other methods use these rather than the per-side
	/// fields.
	/// </summary>
	private GameObject			m_SparkObj			= null;
	private UIAnchor			m_Anchor			= null;
	private UISprite			m_UISpriteScoop		= null;
	private UIFlameMeter		m_UIFlameMeter		= null;
	/// <summary>
	/// Parallel arrays: index i of each clip array pairs a NonTimeScaleAnim with the clip name it
	/// plays, pauses and resumes.
	/// </summary>
	private NonTimeScaleAnim[]	m_AnimFlame			= null;
	private NonTimeScaleAnim[]	m_AnimSpark			= null;
	private NonTimeScaleAnim	m_AnimWhiteEffect	= null;
	private string[]			m_AnimNameFlame		= null;
	private string[]			m_AnimNameSpark		= null;
	private string				m_AnimNameWhiteEffect	= null;
	private int					m_AnimFlameCount	= 0;
	private int 				m_AnimSparkCount	= 0;

	//========================================================================//
	//	関数
	//========================================================================//
	//------------------------------------------------------------------------//
	//	public 関数
	//------------------------------------------------------------------------//
	/// <summary>
	/// フレームメーター
	/// </summary>
	public UIFlameMeter FlameMeter { get { return m_UIFlameMeter; } }

	//------------------------------------------------------------------------//
	//	クラス関数
	//------------------------------------------------------------------------//
	/// <summary>
	/// インスタンスの生成
	/// </summary>
	/// <param name="uimng"></param>
	/// <returns></returns>
	public static UIGimmickGraveyard Create( UIMng uimng )
	{
		// Loads the prefab by asset path and initialises it with the given UIMng before returning
		// it.
		GameObject obj			= Object.Instantiate( MCSceneAssets.Load( "Hunt/Gimmick/Grave/UI_Graveyard" ) ) as GameObject;
		UIGimmickGraveyard ui	= obj.GetComponent<UIGimmickGraveyard>();
		ui.Init( uimng );
		return ui;
	}

	//------------------------------------------------------------------------//
	//	public 関数
	//------------------------------------------------------------------------//
	/// <summary>
	/// 初期化処理
	/// </summary>
	/// <param name="uimng"></param>
	public void Init( UIMng uimng )
	{
		m_Scene				= GameMng.Inst.ThisScene<SceneHunt>();
		m_Step				= EStep.eWait;
		m_IsFlash			= false;

		// 自分の持ち方にあわせてアンチャーをセット
		if ( ZALDENEXApp.SharedInstance.LocalData.Config.Position == GameDefine.EConfigPos.eLeft )
		{
			// Left position picks the left anchor, meter and sparks; any other value takes the
			// else branch and picks the right ones.
			m_Anchor		= m_AnchorL;
			m_UIFlameMeter	= m_UIFlameMeterL;
			m_SparkObj		= m_SparkObjL;
			m_SparkObjR.SetActive(false);
		}
		else
		{
			m_Anchor		= m_AnchorR;
			m_UIFlameMeter	= m_UIFlameMeterR;
			m_SparkObj		= m_SparkObjR;
			m_SparkObjL.SetActive(false);
		}
		m_Anchor.uiCamera	= uimng.UICamera;

		// アニメーションのセット
		Animation[] animFlame	= m_FlameTextObj.GetComponentsInChildren<Animation>();
		Animation[] animSpark	= m_SparkObj.GetComponentsInChildren<Animation>();
		m_AnimFlameCount		= animFlame.Length;
		m_AnimSparkCount		= animSpark.Length;
		m_AnimFlame				= new NonTimeScaleAnim[m_AnimFlameCount];
		m_AnimSpark				= new NonTimeScaleAnim[m_AnimSparkCount];
		m_AnimNameFlame			= new string[m_AnimFlameCount];
		m_AnimNameSpark			= new string[m_AnimSparkCount];
		for ( int i = 0; i < m_AnimFlameCount; i++ )
		{
			// Automatic play is turned off so clips start only when eAnimStart plays them.
			animFlame[i].playAutomatically	= false;
			m_AnimFlame[i]					= animFlame[i].gameObject.GetComponent<NonTimeScaleAnim>();
			m_AnimFlame[i].Init( animFlame[i] );
			// The Animation's default clip name is stored for later Play, Pause and Resume calls.
			m_AnimNameFlame[i]				= animFlame[i].clip.name;
		}
		for ( int i = 0; i < m_AnimSparkCount; i++ )
		{
			animSpark[i].playAutomatically	= false;
			m_AnimSpark[i]					= animSpark[i].gameObject.GetComponent<NonTimeScaleAnim>();
			m_AnimSpark[i].Init( animSpark[i] );
			m_AnimNameSpark[i]				= animSpark[i].clip.name;
		}
		Animation anime				= m_WhiteEffect.GetComponent<Animation>();
		m_AnimNameWhiteEffect		= anime.clip.name;
		m_AnimWhiteEffect			= m_WhiteEffect.GetComponent<NonTimeScaleAnim>();
		m_AnimWhiteEffect.Init( anime );

		// フラッシュを透明にする
		Color color				= m_UISpriteWhite.color;
		color.a					= 0.0f;
		m_UISpriteWhite.color	= color;

		// Main scoop sprite from the bullet manager, toggled against m_UISpriteScoopF by
		// SetDisplayFlame.
		m_UISpriteScoop			= uimng.BulletMng.MainScoop;

		// きるもんゲージ初期化
		m_UIFlameMeter.Init();

		// きるもんメーター隠す
		m_UIFlameMeterR.SetDisp(false);
		m_UIFlameMeterL.SetDisp(false);

		InVisible();
	}
	
	/// <summary>
	/// 表示を消す
	/// </summary>
	public void InVisible()
	{
		m_FlameTextObj.SetActive( false );
		m_EffectObj.SetActive( false );
		m_BlackFlame.SetActive( false );
		m_SparkObj.SetActive( false );

		m_UIFlameMeter.SetDisp(false);
		
		m_UISpriteScoopF.enabled		= false;
	}

	/// <summary>
	/// 演出表示の切り替え
	/// </summary>
	private void SetDisplayEffect( bool disp )
	{
		m_FlameTextObj.SetActive( disp );
		m_EffectObj.SetActive( disp );
		m_BlackFlame.SetActive( disp );
		m_SparkObj.SetActive( disp );
	}

	/// <summary>
	/// エフェクトが終了したらきるもんメーターを表示する
	/// </summary>
	public void SetDisplayFlame( bool disp )
	{
		// Showing the meter swaps the plain scoop sprite for the F variant; hiding the meter swaps
		// back.
		m_UISpriteScoop.enabled			= !disp;
		m_UISpriteScoopF.enabled		= disp;

		m_UIFlameMeter.SetDisp(disp);
	}

	/// <summary>
	/// 武器を獲得する演出
	/// </summary>
	public void PlayGetGimmick()
	{
		SetDisplayEffect( true );
		m_IsFlash		= false;
		m_Step			= EStep.eAnimStart;
	}

	/// <summary>
	/// きるもんゲージ終了演出
	/// </summary>
	public void PlayEndGimmick()
	{
		// Repeated calls during the fade return here, so a new fade can start only after the
		// current one has finished.
		if ( m_IsFlash ) return;
		m_IsFlash					= true;
		// Activates this object and the sparks for the fade, and enables the white sprite fully
		// transparent.
		gameObject.SetActive( true );
		m_SparkObj.SetActive( true );
		m_UISpriteWhite.enabled		= true;
		Color color					= m_UISpriteWhite.color;
		color.a						= 0.0f;
		m_UISpriteWhite.color		= color;
		m_Time						= 0;
		m_Step						= EStep.eFlash;
	}

	/// <summary>
	/// アニメーション中かどうか取得する
	/// </summary>
	/// <returns></returns>
	public bool IsPlaying()
	{
		// True during both the gain sequence and the end fade.
		return ( m_Step != EStep.eWait );
	}
	
	private void Start()
	{

	}

	private void Update()
	{
		switch( m_Step )
		{
		case EStep.eWait:
			break;

		case EStep.eAnimStart:
			// The game is paused for the whole gain sequence and unpaused again in eEnd.
			GameMng.Inst.SetPause( true );
			SetDisplayEffect( true );
			for ( int i = 0; i < m_AnimFlameCount; i++ )
			{
				m_AnimFlame[i].Play( m_AnimNameFlame[i] );
			}
			for ( int i = 0; i < m_AnimSparkCount; i++ )
			{
				m_AnimSpark[i].Play( m_AnimNameSpark[i] );
			}
			m_AnimWhiteEffect.Play( m_AnimNameWhiteEffect );
			m_Time		= 0;
			m_Step		= EStep.eWhiteIn;
			break;

		case EStep.eWhiteIn:
			// Waits on the first spark clip only, so the chosen spark object needs at least one
			// Animation. When that clip stops, every clip is paused.
			if ( !m_AnimSpark[0].IsPlaying() )
			{
				for ( int i = 0; i < m_AnimFlameCount; i++ )
				{
					m_AnimFlame[i].Pause( m_AnimNameFlame[i] );
				}
				for ( int i = 0; i < m_AnimSparkCount; i++ )
				{
					m_AnimSpark[i].Pause( m_AnimNameSpark[i] );
				}
				m_AnimWhiteEffect.Pause( m_AnimNameWhiteEffect );
				m_Step		= EStep.eResumeAnim;
			}
			break;

		// Reached on the frame after the pause, so the clips resume one frame later.
		case EStep.eResumeAnim:
			for ( int i = 0; i < m_AnimFlameCount; i++ )
			{
				m_AnimFlame[i].Resume( m_AnimNameFlame[i] );
			}
			for ( int i = 0; i < m_AnimSparkCount; i++ )
			{
				m_AnimSpark[i].Resume( m_AnimNameSpark[i] );
			}
			m_AnimWhiteEffect.Resume( m_AnimNameWhiteEffect );
			m_Step		= EStep.eEnd;
			break;

		case EStep.eEnd:
			// Waits for the white effect clip to end. Then, in this order, the gimmick starts, the
			// pause lifts, the effects hide and the scene resumes.
			if ( !m_AnimWhiteEffect.IsPlaying() )
			{
				m_Scene.StartGimmick();
				GameMng.Inst.SetPause( false );
				SetDisplayEffect( false );
				m_Scene.ResumeGame();
				m_Step		= EStep.eWait;
			}
			break;
			
		case EStep.eFlash:
			// Uses Time.deltaTime, so this fade follows the time scale.
			m_Time		+= Time.deltaTime;
			
			// Once 0.8 s have passed, the gimmick ends, the effects hide, and the white sprite is
			// reset and disabled before the step returns to eWait.
			if ( m_Time >= FLAME_BEFORE_END_TIME )
			{
				m_Scene.EndGimmick();
				// エフェクト終了した時点でエフェクト消す
				SetDisplayEffect( false );
				Color color				= m_UISpriteWhite.color;
				color.a					= 0.0f;
				m_UISpriteWhite.color	= color;
				m_UISpriteWhite.enabled	= false;
				m_IsFlash				= false;
				m_Step					= EStep.eWait;
			}
			else if ( m_Time > 0.7f )
			{
				Color color				= m_UISpriteWhite.color;
				// Second ramp, t / 0.8: just past 0.7 s alpha jumps from 0.5 to about 0.875, and
				// it reaches 1 at 0.8 s.
				color.a					= 1.0f * ( m_Time / FLAME_BEFORE_END_TIME );
				m_UISpriteWhite.color	= color;
			}
			else
			{
				Color color				= m_UISpriteWhite.color;
				// First ramp, reaching 0.5 at 0.7 s; for example, 0.35 s gives 0.25.
				color.a					= 0.5f * ( m_Time / 0.7f );
				m_UISpriteWhite.color	= color;
			}
		
			break;
		}
	}
}
