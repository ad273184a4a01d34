/*
 * Plays one card-get effect object (text, particle or glow) by wrapping every Animation under a
 * named child in a NonTimeScaleAnim. Init must run first, because it fills the parallel controller
 * and clip-name arrays that every Play, Stop and Update loop walks. Text effects run in two
 * phases. Play(eBefore) plays the Take 0010 clip, and Update stops it on its own when that clip
 * ends. Stop(eBefore) followed by Play(eAfter) then switches to Take 0011. The m_IsPlay flag gates
 * both Play overloads, and IsEnd reports its inverse.
 */
using UnityEngine;

/// <summary>
/// UICardEffectAnim
/// </summary>
public class UICardEffectAnim : MonoBehaviour
{
	/// <summary>
	/// Unity側アニメーション名
	/// </summary>
	private const string ANIM_DEFAULT_NAME = "Take 001";

	/// <summary>
	/// Values index s_EffectName, so the first three members must stay in the same order as that
	/// array.
	/// </summary>
	public enum EEffect
	{
		eCardGet = 0,
		
		eParticle,
		
		eGlow,
		
		eMax,
	}
	
	/// <summary>
	/// The integer value is appended to the clip base name, so eBefore selects "Take 0010" and
	/// eAfter selects "Take 0011".
	/// </summary>
	public enum EMode
	{
		eBefore,
		eAfter,
		eMax,
	}
	
	/// <summary>
	/// 初期化済みか
	/// </summary>
	private bool m_Init;
	
	/// <summary>
	/// 再生済みか
	/// </summary>
	private bool m_IsPlay;

	/// <summary>
	/// 演出モード
	/// </summary>
	private EMode m_Mode = EMode.eMax;
	
	private EEffect m_Effect = EEffect.eMax;
	
	/// <summary>
	/// アニメーションを制御する
	/// </summary>
	private NonTimeScaleAnim m_ParentAnimCtrl, m_AfterAnimCtrl;

	/// <summary>
	/// アニメーションを制御する
	/// </summary>
	private NonTimeScaleAnim[] m_AnimCtrl;

	/// <summary>
	/// アニメーション名
	/// </summary>
	private string[] m_AnimName;

	private string[] s_EffectName = 
	{
		"_CardGet",
		"_cardget_loop",
		"_CardGet_Glow"
	};

	/// <summary>
	/// 再生中のアニメーション名
	/// </summary>
	private string m_PlayAnimName = string.Empty;
	
	/// <summary>
	/// ゲームオブジェクトの元の位置
	/// </summary>
	private Vector3 m_BasePos = Vector3.zero;
	
	
	/// <summary>
	/// ここではGlow用
	/// </summary>
	private TweenScale m_Ts;
	
	/// <summary>
	/// Length of the Take 0010 clip, set only for eCardGet effects and left at zero for the others.
	/// The other clips are passed this value when the after phase starts and are paused at it when
	/// the before phase stops.
	/// </summary>
	private float m_AfterAnimTime = 0.0f;
	
	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(EEffect effect, string animName = "")
	{
		// Repeat calls are ignored, so the first call fixes the effect and the child prefix.
		if (m_Init)
		{
			return;
		}
		
		m_Effect = effect;
		
		// 元の位置
		m_BasePos = gameObject.transform.localPosition;
		
		// 子までのアニメーションを登録する
		GameObject childObj = gameObject.transform.FindChild(animName + s_EffectName[(int)effect]).gameObject;
		// The child's name is the prefix plus the effect suffix; for example, "N" with eCardGet
		// gives "N_CardGet". Every Animation under it, including its own, gets a controller and
		// its default clip name at the same index.
		Animation[] animations = childObj.transform.GetComponentsInChildren<Animation>();
		m_AnimCtrl = new NonTimeScaleAnim[animations.Length];
		m_AnimName = new string[animations.Length];
		for (int i = 0; i < animations.Length; i++) {
			m_AnimCtrl[i] = animations[i].gameObject.AddComponent<NonTimeScaleAnim>();
			m_AnimCtrl[i].Init(animations[i]);
			m_AnimName[i] = animations[i].clip.name;
		}

		
		if( effect == EEffect.eCardGet ) {
			// Appending 0 gives "Take 0010", the same before-phase name that Play(EMode.eBefore)
			// builds; its length is read from the child's own Animation.
			string paramAnimName = ANIM_DEFAULT_NAME + (0).ToString();
			AnimationClip clip = childObj.GetComponent<Animation>().GetClip(paramAnimName);
			m_AfterAnimTime = clip.length;
		}
		

		// ここではGlow用
		if (effect == EEffect.eGlow) {
			// Glow starts at zero scale. ScalePlay enables the tween, which grows it to full size
			// over 0.5 s after a 0.5 s delay.
			gameObject.transform.localScale = Vector3.zero;
			m_Ts = gameObject.AddComponent<TweenScale>();
			m_Ts.from = Vector3.zero;
			m_Ts.to = Vector3.one;
			m_Ts.enabled = false;
			
			m_Ts.method = UITweener.Method.EaseIn;//アニメートメソッド
			m_Ts.style = UITweener.Style.Once;
			
			m_Ts.delay = 0.5f;//ディレイ
			m_Ts.duration = 0.5f;//アニメートタイム
			
			m_Ts.eventReceiver = this.gameObject;//コールバック受け取り
			
			m_Ts.Reset();
		}
		
		// Puts the object back at the position captured above.
		SetPosition(false);

		m_Init = true;
	}

	/// <summary>
	/// 表示設定
	/// </summary>
	public void SetDisp(bool disp)
	{
		gameObject.SetActive(disp);
	}

	public void SetPosition(bool dispPosition) {
		// Keeps y and z from the captured position but zeroes x.
		if( dispPosition ) {
			gameObject.transform.localPosition = 
				new Vector3( 0.0f, m_BasePos.y, m_BasePos.z);
		}
		else {
			gameObject.transform.localPosition = m_BasePos; 
		}
	}
	
	/// <summary>
	/// アニメーション開始
	/// </summary>
	public void Play()
	{
		// A second Play before any Stop does nothing.
		if (m_IsPlay)
		{
			return;
		}
		
		m_IsPlay = true;
		
		for (int i = 0; i < m_AnimCtrl.Length; i++) {
			m_AnimCtrl[i].Play(m_AnimName[i]);
		}
	}
	
	/// <summary>
	/// Scaleアニメーション開始
	/// </summary>
	public void ScalePlay()
	{
		// Only glow effects create the tween, so other effects skip this.
		if (m_Effect == EEffect.eGlow) {
			m_Ts.enabled = true;
		}
		
	}
	
	/// <summary>
	/// Scaleアニメーション停止
	/// </summary>
	public void ScaleStop()
	{
		if (m_Effect == EEffect.eGlow) {
			m_Ts.Reset();
			m_Ts.enabled = false;
		}
		
	}
	
	public void Play(EMode mode)
	{
		if (m_IsPlay)
		{
			return;
		}
		
		m_Mode = mode;
		m_IsPlay = true;
		m_PlayAnimName = ANIM_DEFAULT_NAME + ((int)mode).ToString();
		
		switch( m_Mode ) {
			case EMode.eBefore:
				for (int i = 0; i < m_AnimCtrl.Length; i++) {
					// Controllers whose default clip name contains "Take 001" switch to the mode's
					// clip; the rest replay their own clip.
					if( m_AnimName[i].IndexOf( ANIM_DEFAULT_NAME ) >= 0 ) {
						m_AnimCtrl[i].Play(m_PlayAnimName);
					}
					else {
						m_AnimCtrl[i].Play(m_AnimName[i]);
					}
				}
				break;
			case EMode.eAfter:
				for (int i = 0; i < m_AnimCtrl.Length; i++) {
					if( m_AnimName[i].IndexOf( ANIM_DEFAULT_NAME ) >= 0 ) {
						m_AnimCtrl[i].Play(m_PlayAnimName);
					}
					else {
						// In the after phase, the non-Take clips are also passed the before-clip
						// length.
						m_AnimCtrl[i].Play(m_AnimName[i], m_AfterAnimTime);
					}
				}
				break;
		}
	}
	
	/// <summary>
	/// アニメーション停止
	/// </summary>
	public void Stop()
	{
		if( m_ParentAnimCtrl != null ) {
			m_ParentAnimCtrl.Stop( ANIM_DEFAULT_NAME );
		}
		
		for (int i = 0; i < m_AnimCtrl.Length; i++) {
			m_AnimCtrl[i].Stop(m_AnimName[i]);
		}
		// Clearing the flag lets Play run again.
		m_IsPlay = false;
	}
	
	/// <summary>
	/// アニメーション停止
	/// </summary>
	public void Stop(EMode mode)
	{
		m_Mode = mode;
		m_IsPlay = false;
		
		if( m_ParentAnimCtrl != null ) {
			string paramAnimName = ANIM_DEFAULT_NAME + ((int)mode).ToString();
			m_ParentAnimCtrl.Stop(paramAnimName);
		}

		switch( m_Mode ) {
			case EMode.eBefore:
				for (int i = 0; i < m_AnimCtrl.Length; i++) {
					// Ending the before phase pauses the other clips at the before-clip length
					// instead of stopping them.
					m_AnimCtrl[i].Pause(m_AnimName[i], m_AfterAnimTime);
				}
				break;
			case EMode.eAfter:
				for (int i = 0; i < m_AnimCtrl.Length; i++) {
					m_AnimCtrl[i].Stop(m_AnimName[i]);
				}
				break;
		}
	}

	/// <summary>
	/// 終了判定
	/// </summary>
	/// <returns>The end.</returns>
	public bool IsEnd()
	{
		return !m_IsPlay;
	}

	void Start()
	{
	}
	
	/// <summary>
	/// Update
	/// </summary>
	void Update()
	{
		// Skips until Init has built the controller arrays.
		if( m_Init == false )
			return;
		
		if ((m_Effect == EEffect.eCardGet) && m_IsPlay)
		{
			for (int i = 0; i < m_AnimCtrl.Length; i++) {
				if (m_AnimName[i].IndexOf( ANIM_DEFAULT_NAME ) >= 0)
				{
					// Each Take controller in turn overwrites the flag with its playing state.
					// When one reports finished, Stop(m_Mode) pauses or stops every clip for the
					// current phase, and IsEnd then turns true.
					m_IsPlay = m_AnimCtrl[i].IsPlaying();
					
					if( m_IsPlay == false )
					{
						Stop( m_Mode );
					}
				}
			}
		}
	}
}
