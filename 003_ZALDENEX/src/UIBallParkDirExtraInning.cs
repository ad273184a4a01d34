/*
 * Shows the in-game extra-inning notice: a text sprite plus one of six added-seconds sprites whose
 * names are built from a per-stage base time. Init reads that base from the stage's extension
 * effect and hides everything. SetDispTimeCount then shows the sprite for the current count.
 */
using UnityEngine;

public class UIBallParkDirExtraInning : MCView {
	#region 定数
	//================================
	// 定数
	//================================
	private const int TIME_COUNT_MAX = 6;
	#endregion

	#region シリアライズ変数
	[SerializeField]
	private UISprite m_TextExtraInning = null;
	#endregion

	#region メンバ変数
	//================================
	// メンバ変数
	//================================
	private float	m_AddBaseTime;
	#endregion

	//================================
	// public関数
	//================================
	/**
	 * 初期化.
	 */
	public void Init(){
		InitInternalSprite();

		int stageId = GameMng.Inst.HuntInfo.StartHuntTempleteID;
		// value0 of this stage's extension effect, divided by 1000, becomes the base step used in
		// the sprite names.
		ZALDENEX.Net.Tm_hunt_extension_effect_list	effect	= ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntExtensionEffectList( stageId, 1 );

		// 加算する基本時間を格納しておく.
		m_AddBaseTime = effect.value0 / 1000;

		m_TextExtraInning.enabled = false;
		// Sprite names are multiples of the base; with a base of 10 they run from Text_10sec to
		// Text_60sec.
		for( int index = 1; index <= TIME_COUNT_MAX; index++ ){
			Sprites[ "Text_" + ( index * (int)m_AddBaseTime ).ToString() + "sec" ].enabled = false;
		}
	}

	/**
	 * 表示非表示.
	 */
	public void SetDisp(bool disp){
		gameObject.SetActive(disp);
	}

	/**
	 * 加算時間の表示.
	 */
	public void SetDispTimeCount(int addTimeCount){
		// Counts above six are ignored and leave the current display as it is; otherwise all six
		// sprites are hidden before the one for count × base is shown.
		if (addTimeCount > TIME_COUNT_MAX) return;

		for( int index = 1; index <= TIME_COUNT_MAX; index++ ){
			Sprites[ "Text_" + ( index * (int)m_AddBaseTime ).ToString() + "sec" ].enabled = false;
		}

		m_TextExtraInning.enabled = true;
		Sprites[ "Text_" + ( addTimeCount * (int)m_AddBaseTime ).ToString() + "sec" ].enabled = true;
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
}
