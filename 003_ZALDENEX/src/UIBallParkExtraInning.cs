/*
 * Adds extra time to the hunt timer behind a full-screen notice. Each Play increments a counter
 * and refreshes the small direction panel. Only the first Play of a round locks the end judgement
 * and starts ExecExtraInning. That coroutine waits for the timer to end, pauses the game, shows
 * the total and adds base × count seconds. It then unlocks, unpauses and resets the counter, so a
 * later Play starts a new round.
 */
using UnityEngine;
using System.Collections;

public class UIBallParkExtraInning : UIBallParkBase {
	#region 定数
	//================================
	// 定数
	//================================
	private const int TIME_COUNT_MAX = 6;
	#endregion

	#region メンバ変数
	//================================
	// メンバ変数
	//================================
	private UIBallParkDirection m_Direction;

	private float	m_AddBaseTime;
	/// <summary>
	/// Number of Plays since the last extra inning; reset to 0 when the coroutine finishes.
	/// </summary>
	private int m_AddTimeCount;

	// エクストライニング演出中かのフラグ
	private bool m_IsPlayExtraInnings;
	#endregion

	#region プロパティ
	//================================
	// プロパティ
	//================================
	/**
	 * エクストライニング演出中のフラグ
	 */
	public bool IsPlayExtraInnings { get { return m_IsPlayExtraInnings; } }
	#endregion

	//================================
	// public関数
	//================================
	/**
	 * 初期化.
	 */
	public void Init(UIMng uimng, UIBallParkDirection direction){
		InitBase (uimng);

		m_Direction = direction;

		int stageId = GameMng.Inst.HuntInfo.StartHuntTempleteID;
		ZALDENEX.Net.Tm_hunt_extension_effect_list	effect	= ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntExtensionEffectList( stageId, 1 );

		// 加算するタイマーを格納しておく.
		m_AddTimeCount = 0;
		// value0 divided by 1000 gives the base step used both for the sprite names and for the
		// added time.
		m_AddBaseTime = effect.value0 / 1000;

		Sprites ["Text_GetExtraInnings"].enabled = false;
		Sprites ["Text_Sec"].enabled = false;
		for( int index = 1; index <= TIME_COUNT_MAX; index++ ){
			Sprites[ "Text_" + ( index * (int)m_AddBaseTime ).ToString() ].enabled = false;
		}
	}

	/**
	 * 再生.
	 */
	public void Play(){
		// ディレクションの表示.
		m_Direction.SetDispExtraInning( true, ++m_AddTimeCount );

		// タイマーの追加数がインクリメント以外の場合はコルーチンを起動しない.
		if (m_AddTimeCount != 1) return;

		// シーンの演出を流す.
		m_UIMng.LockEndJudge = true;
		// Play pre-increments the count, so the first call passes 1 to the panel and is the only
		// call that reaches this line; the LockEndJudge set just above stays on until the
		// coroutine clears it.
		StartCoroutine( "ExecExtraInning" );
	}
	
	//================================
	// 継承関数
	//================================
	/**
	 * 開始.
	 */
	void Start(){
	}

	/**
	 * 更新.
	 */
	void Update(){
	}

	//================================
	// private関数
	//================================
	/**
	 * エクストライニング演出.
	 */
	private IEnumerator ExecExtraInning(){
		// Waits at least one frame, then until the timer reports that it has ended; further Plays
		// in the meantime raise the count.
		do {
			yield return null;
		} while( m_UIMng.Timer.IsEnd(false) == false );

		// 演出中のフラグ
		m_UIMng.Locked = true;
		// The UI lock and the pause hold the game still for the whole notice, including the wait
		// that ignores time scale.
		GameMng.Inst.SetPause( true );

		m_IsPlayExtraInnings = true;

		// SEを再生する.
		SoundMng.Inst.SE.Play( SoundDefine.SE.SND2029, false, false );

		// 黒背景.
		m_UIMng.Black.Disp( true );

		// Total added seconds, capped at six steps: with a base of 10 and three Plays this is 30,
		// shown as Text_30.
		int addTime = (int)m_AddBaseTime * Mathf.Clamp (m_AddTimeCount, 0, TIME_COUNT_MAX);
		Sprites ["Text_GetExtraInnings"].enabled = true;
		Sprites[ "Text_" + addTime.ToString() ].enabled = true;
		Sprites ["Text_Sec"].enabled = true;

		m_Direction.SetDispExtraInning( false );

		// 待機.
		yield return StartCoroutine( WaitForSecondsIgnoreTimeScale(2.0f) );

		// 時間を足す.
		m_UIMng.Timer.Add( addTime );
			
		// 黒背景を戻す.
		m_UIMng.Black.Disp( false );

		Sprites [ "Text_GetExtraInnings" ].enabled = false;
		Sprites [ "Text_" + addTime.ToString() ].enabled = false;
		Sprites [ "Text_Sec" ].enabled = false;

		// タイマーの追加をカウントするものの初期化
		m_AddTimeCount = 0;

		// 演出の解除.
		m_UIMng.Locked = false;
		// Unlocks in the reverse of the locking order, then clears the flag and resumes the game.
		m_UIMng.LockEndJudge = false;

		m_IsPlayExtraInnings = false;

		GameMng.Inst.SetPause( false );
	}
}
