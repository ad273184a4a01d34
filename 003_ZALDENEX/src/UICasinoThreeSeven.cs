/*
 * A casino "777" effect. Create instantiates a prefab, adds this component and calls Init. Init
 * sets up the inherited neon effect, adds the given time to the UI timer outside debug, and spawns
 * a hidden text effect. Update then spends 2 seconds in eSeven calling ExecSound each frame, shows
 * the text, waits 3 more seconds in e60Sec, and disposes itself.
 */
using UnityEngine;

public class UICasinoThreeSeven : UICasinoBase {
	// 演出モード
	public enum EMode {
		eSeven,
		e60Sec
	};

	// ---------------------------------------------
	// Serialize 
	// ---------------------------------------------

	// ---------------------------------------------
	// public プロパティ
	// ---------------------------------------------

	// ---------------------------------------------
	// private 変数
	// ---------------------------------------------
	private const float	MAX_ANIM_TIME1		= 2.0f;	// 演出時間
	private const float	MAX_ANIM_TIME2		= 3.0f;	// 演出時間

	// フラグ	
	private bool	m_Init;						// 初期化済みか？

	// 演出
	private enum EStep {
		eWait,			// 待機

		eSeven,			// 777演出
		e60Sec			// 60秒追加演出
	};
	private EStep	m_Step;	// 現在の演出ステップ

	// エフェクト
	private GameObject	m_TextEffect;

	// ---------------------------------------------
	// プロパティ
	// ---------------------------------------------


	// ---------------------------------------------
	// 公開メソッド
	// ---------------------------------------------
	// オーバーライド可能なメソッド
	// ---------------------------------------------
	

	// ---------------------------------------------
	// メソッド
	// ---------------------------------------------

	public static UICasinoThreeSeven Create(UIMng uimng, float time, bool isDebug = false) {
		GameObject		gameObject	= Instantiate(MCSceneAssets.Load("Hunt/Gimmick/Casino/Text_777")) as GameObject;
		UICasinoThreeSeven	p_Inst		= gameObject.AddComponent<UICasinoThreeSeven>();

		// Init runs straight after AddComponent, before Unity's Start, so the effect is ready in
		// the same frame.
		p_Inst.Init(uimng, time, isDebug);

		return p_Inst;
	}

	/// <summary>
	/// The text and neon effects are destroyed first, then the base class disposes the rest.
	/// </summary>
	public override void Dispose() {
		Destroy(m_TextEffect);
		Destroy(m_NeonEffect);
		base.Dispose();
	}


	protected void Init(UIMng uimng, float time, bool isDebug = false) {
		if(m_Init) return;

		base.Init(uimng, "Neon_777", isDebug);

		if(!m_IsDebug) {
			// In debug runs the timer is left unchanged and the text is not parented.
			m_UIMng.Timer.Add(time);
		}

		m_TextEffect	= Instantiate(MCSceneAssets.Load("Hunt/Gimmick/Casino/Text_ThreeSeven")) as GameObject;

		if(!m_IsDebug) {
			ParentChild.MakeParentChild(gameObject.transform.parent.gameObject, m_TextEffect);
		}
		// The text stays hidden until the eSeven phase ends.
		m_TextEffect.SetActive(false);

		m_Step			= EStep.eSeven;
		
		m_Init	= true;
	}

	protected bool IsAnimPlaying(EMode mode) {
		switch(mode) {
			// eSeven lasts 2 seconds and e60Sec lasts 3; any other mode returns false, which ends
			// its step at once.
			case EMode.eSeven:return m_Time < MAX_ANIM_TIME1;
			case EMode.e60Sec:return m_Time < MAX_ANIM_TIME2;
		}
		return false;
	}

	// ---------------------------------------------
	// コルーチン
	// ---------------------------------------------

	new void Start() {
	}

	new void Update() {
		if(!m_Init) return;
		
		switch(m_Step) {
			case EStep.eWait: break;
			case EStep.eSeven:
				m_Time += Time.deltaTime;
				ExecSound(true);
				if(!IsAnimPlaying(EMode.eSeven)) {
					m_TextEffect.SetActive(true);
					// m_Time is reset so that e60Sec counts its own 3 seconds, about 5 seconds in
					// total.
					m_Time = 0.0f;
					m_Step = EStep.e60Sec;
				}
				break;
			case EStep.e60Sec:
				m_Time += Time.deltaTime;
				if(!IsAnimPlaying(EMode.e60Sec)) {
					m_Step = EStep.eWait;
					// The step is set to eWait before Dispose, so Update does nothing more on this
					// object.
					Dispose();
				}
				break;
		}
	}
}
