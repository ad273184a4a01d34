/*
 * Colors an enemy's body materials to show its break and bonus states. Init reads the card, sets
 * up the break timer and the bonus flag, and collects the materials whose names contain
 * MATRIAL_NAME; until Init runs, Update does nothing. Each frame the break timer advances, then
 * one handler runs for m_State. Normal switches to Break when the timer reports a break. Break
 * holds red for a delay, then fades to black and returns to Normal. Bonus blinks yellow, and no
 * code here leaves Bonus. The break and bonus flags are copied into m_Status for GetStatus.
 */
using UnityEngine;
using System;
using System.Collections;

public class HEnemyModelConfig : MonoBehaviour {
	private const float BONUS_BLINK_RATE = 2.5f;
	private const float BREAK_WAIT_ANIM_TIME = 1.0f;
	private const float DEAD_ANIM_TIME = 0.8f;
	private readonly Color BONUS_YELLOW_COLOR = new Color( 0.33f, 0.33f, 0.00f, 1.0f );
	private readonly Color BREAK_RED_COLOR = new Color( 0.35f, 0.0f, 0.00f, 1.0f );
	private const string MATRIAL_NAME = "tex01";

	private enum EState{
		eNormal,
		eBreak,
		eBonus,
	}
	private EState m_State;

	private enum EBreak{
		eWait,
		eDelay,
		eFade,
	}
	private EBreak m_Break;

	private SkinnedMeshRenderer[] m_RendList;
	private ArrayList m_SkinMat = new ArrayList();
	private bool m_Init;

	private float m_Time;
	private float m_BreakTime;

	private HEnemyBreakState m_BreakState = new HEnemyBreakState();
	private HEnemyStatus m_Status = new HEnemyStatus();

	//----------------
	//	初期化
	//----------------
	public void Init( int stageIdx, HuntCardInfo huntCardInfo )
	{
		m_BreakState.Init( stageIdx, huntCardInfo.BreakInterval, huntCardInfo.BreakSec );
		m_State = huntCardInfo.IsBonus ? EState.eBonus : EState.eNormal;
		if( m_State == EState.eBonus ){
			m_Status.SetBonus( true );
		}
		if( huntCardInfo.IsBreak == false ){
			m_BreakState.LockBreak();
		}
		GetBodyMaterials();
		m_Init = true;
	}

	//モデル表示
	public void SetActiveObject( bool isActive ){
		foreach( SkinnedMeshRenderer rend in m_RendList ){
			rend.gameObject.SetActive( isActive );
		}
	}

	//モデル表示
	public bool IsActiveObject(){
		bool ret = false;
		// True if any renderer's object is active, and false for an empty list. m_RendList must
		// already be filled by Init.
		foreach( SkinnedMeshRenderer rend in m_RendList ){
			ret |= rend.gameObject.activeSelf;
		}
		return ret;
	}

	//ブレイク
	public bool IsBreak()
	{
		return m_BreakState.IsBreak();
	}

	//ボーナス
	public bool IsBonus()
	{
		return m_Status.GetBonus();
	}

	//ブレイクロック
	public void LockBreak()
	{
		m_BreakState.LockBreak();
	}

	//常時状態
	public bool IsAlwaysBreak()
	{
		return m_BreakState.IsAlwaysBreak();
	}

	//常時ロック
	public void AlwaysLockBreak()
	{
		m_BreakState.AlwaysLockBreak();
		// Runs the normal-state check right away, whatever m_State is, instead of waiting for the
		// next Update.
		NormalAnim();
		m_Status.SetAllBreak( true );
	}

	//敵の状態取得
	public int GetStatus()
	{
		return m_Status.GetStatus();
	}

	//スタン状態時
	public void SetStatusStun( bool flag )
	{
		m_Status.SetStun( flag );
	}

	// Use this for initialization
	void Start()
	{}

	// Update is called once per frame
	void Update() {
		if( m_Init == false ){
			return;
		}
		m_BreakState.Exec();

		switch( m_State ){
		case EState.eNormal:
			NormalAnim();
			break;
		case EState.eBreak:
			BreakAnim();
			break;
		case EState.eBonus:
			BonusAnim();
			break;
		}
	}

	void SetMaterialsColor( Color color )
	{
		if( m_SkinMat != null ){
			foreach( Material mat in m_SkinMat ){
				mat.color = color;
			}
		}
	}

	void GetBodyMaterials()
	{
		m_RendList = this.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach( SkinnedMeshRenderer rend in m_RendList ){
			// Reading .materials gives this renderer's own material instances, so recoloring
			// doesn't reach other enemies that share the asset.
			foreach( Material mt in rend.materials ){
				if( mt.name.IndexOf( MATRIAL_NAME ) >= 0 ){
					m_SkinMat.Add( mt );
				}
			}
		}
	}

	void NormalAnim()
	{
		if( m_BreakState.IsAlwaysBreak() == true ||
			m_BreakState.IsBreak() == true )
		{
			m_Time = 0.0f;
			m_BreakTime = m_BreakState.BreakTime();

			m_State = EState.eBreak;
			m_Break = EBreak.eDelay;
			m_Status.SetBreak( true );

			SetMaterialsColor( BREAK_RED_COLOR );
		}
	}

	void BreakAnim()
	{
		// While always-break holds, the red set on entry stays and no timing runs.
		if( m_BreakState.IsAlwaysBreak() == true ){
			return;
		}

		//計算
		m_Time += Time.deltaTime;

		//モデル状態
		switch( m_Break ){
			//待たない場合
		case EBreak.eWait:
			//何もしない
			break;

			//エフェクト時間
		case EBreak.eDelay:
			if( m_Time >= BREAK_WAIT_ANIM_TIME ){
				m_Time = 0.0f;
				m_Break = EBreak.eFade;
			}
			break;

			//ブレイク解除に向けてフェード
		case EBreak.eFade:

			// The fade spans the break time left after the 1 s delay. With a BreakTime of 5 it
			// lasts 4 s, and halfway through (m_Time 2) red is 0.35 − 0.175 = 0.175. A BreakTime
			// of 1 or less ends the fade on its first frame.
			float time = m_BreakTime - BREAK_WAIT_ANIM_TIME;
			if( m_Time >= time ){
				SetMaterialsColor( Color.black );
				m_Time = 0.0f;

				m_State = EState.eNormal;
				m_Break = EBreak.eWait;
				m_Status.SetBreak( false );
			}
			else{
				//剥がれてくる
				float red = BREAK_RED_COLOR.r - ( BREAK_RED_COLOR.r * ( m_Time / time ));
				float green = BREAK_RED_COLOR.g - ( BREAK_RED_COLOR.g * ( m_Time / time ));
				float blue = BREAK_RED_COLOR.b - ( BREAK_RED_COLOR.b * ( m_Time / time ));

				SetMaterialsColor( new Color( red, green, blue, 1.0f ));
			}
			break;
		}
	}

	void BonusAnim()
	{
		//点滅
		Color color = UnityEngine.Color.Lerp( Color.black, BONUS_YELLOW_COLOR, Mathf.Abs( Mathf.Cos( BONUS_BLINK_RATE * Time.time )));
		color.a = 1.0f;

		SetMaterialsColor( color );
	}
}
