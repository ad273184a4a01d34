/*
 * Runs the card-get presentation. Init finds the card and the per-rank text, glow and particle
 * objects by scene path, attaches animation components to them, and must run before Play. Play
 * fades in the black overlay, pauses the game and starts UICardAnim, whose load callback shows the
 * rank's text and glow and starts the step machine. Update then waits for the glow, the card flip
 * and a touch, and tears the effects down. It returns to eWait once the text's after phase ends.
 */
using UnityEngine;


/// <summary>
/// UICardGet
/// </summary>
public class UICardGet : MonoBehaviour
{
	/// <summary>
	/// アニメーション時間
	/// </summary>
	private const float ANIM_GLOW_TIME = 0.8333333f;
	
	/// <summary>
	/// There is one text and one glow object per rank prefix in ANIM_NAME, so this must match that
	/// array's length.
	/// </summary>
	private const int ANIM_MAX_COUNT = 4;
	
	private const string ANIM_2D_PATH = "UIEffect/2DCamera/CardGet/";
	private const string ANIM_3D_PATH = "UIEffect/3DCamera/CardGet/";
	private const string ANIM_TEXT = "Text_";
	private const string ANIM_GLOW = "Glow_";
	private const string ANIM_PARTICLE = "Particle";
	
	/// <summary>
	/// ステップ
	/// </summary>
	private enum EStep
	{
		/// <summary>
		/// 待機中
		/// </summary>
		eWait,
		
		/// <summary>
		/// Glowアニメーション待機中
		/// </summary>
		eGlowWait,

		/// <summary>
		/// カードアニメーション待機中
		/// </summary>
		eCardWait,
		
		/// <summary>
		/// タッチ待機中
		/// </summary>
		eTouchWait,

		/// <summary>
		/// アニメーション終了後
		/// </summary>
		eAnimEnd,

		/// <summary>
		/// 敵生成待機中
		/// </summary>
		eCreateEnemyWait,
	}

	/// <summary>
	/// ステップ
	/// </summary>
	private EStep m_Step;
	
	/// <summary>
	/// Rank prefixes used both in object paths and as child-name prefixes; Play picks one through
	/// m_Idx.
	/// </summary>
	private string[] ANIM_NAME = { "N", "R", "S", "U"};
	
	/// <summary>
	/// レア度
	/// </summary>
	private CardDefine.ERank m_Rank = CardDefine.ERank.eRankMax;

	/// <summary>
	/// 時間
	/// </summary>
	private float m_Time;

	/// <summary>
	/// 黒
	/// </summary>
	private UIBlack m_UIBlack;

	/// <summary>
	/// カードアニメーション
	/// </summary>
	private UICardAnim m_UICardAnim;

	/// <summary>
	/// テキストアニメーション
	/// </summary>
	private UICardEffectAnim[] m_TextAnim = new UICardEffectAnim[ANIM_MAX_COUNT];

	private UICardEffectAnim[] m_GlowAnim = new UICardEffectAnim[ANIM_MAX_COUNT];

	private UICardEffectAnim m_ParticleAnim;

	private int m_Idx;





	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(UIBlack uiblack)
	{
		m_UIBlack = uiblack;
		
		string folderCard = ANIM_3D_PATH;
		GameObject obj;

		obj = GameObject.Find( folderCard + "CardParent" );
		m_UICardAnim = obj.AddComponent<UICardAnim>();
		m_UICardAnim.Init();
		
		for( int i = 0; i < ANIM_MAX_COUNT; ++i ) {
			// For index 1 this finds "UIEffect/2DCamera/CardGet/Text_R", whose effect child is
			// "R_CardGet".
			m_TextAnim[i] = GameObject.Find( ANIM_2D_PATH + ANIM_TEXT + ANIM_NAME[i] ).AddComponent<UICardEffectAnim>();
			m_TextAnim[i].Init( UICardEffectAnim.EEffect.eCardGet, ANIM_NAME[i] );
			m_TextAnim[i].SetDisp(false);
		}
		for( int i = 0; i < ANIM_MAX_COUNT; ++i ) {
			// Glow objects sit under the 3D camera path; for example, "Glow_S" has the child
			// "S_CardGet_Glow".
			m_GlowAnim[i] = GameObject.Find( folderCard + ANIM_GLOW + ANIM_NAME[i] ).AddComponent<UICardEffectAnim>();
			m_GlowAnim[i].Init( UICardEffectAnim.EEffect.eGlow, ANIM_NAME[i] );
			m_GlowAnim[i].SetDisp(false);
		}
		
		// There is a single particle object, and the N prefix makes its child "N_cardget_loop".
		m_ParticleAnim = GameObject.Find( ANIM_2D_PATH + ANIM_PARTICLE).AddComponent<UICardEffectAnim>();
		m_ParticleAnim.Init( UICardEffectAnim.EEffect.eParticle, ANIM_NAME[0] );
		m_ParticleAnim.SetDisp(false);
		
		m_Step = EStep.eWait;
	}

	/// <summary>
	/// 開始
	/// </summary>
	/// <param name="baseCardID"></param>
	/// <param name="rank"></param>
	/// <param name="isNew"></param>
	public void Play(int baseCardID, int rank, bool isNew, bool isEquipped)
	{
		// Ranks 1 to 4 map to indices 0 to 3 (rank 3 gives 2), and a rank of 0 also uses index 0.
		m_Idx = (rank < 1) ? rank : (rank - 1);
		m_Rank = (CardDefine.ERank)rank;
		m_UIBlack.FadeIn(0.5f);
		
		GameMng.Inst.SetPause(true);
		
		// 表面描いて装備ありのパターン
		m_UICardAnim.Play(baseCardID, isNew, isEquipped, ()=> {
			SoundMng.Inst.SE.Play( SoundDefine.SE.SND2003, false, false );
			m_TextAnim[m_Idx].SetDisp(true);
			m_TextAnim[m_Idx].Play(UICardEffectAnim.EMode.eBefore);
			
			m_GlowAnim[m_Idx].SetDisp(true);
			m_GlowAnim[m_Idx].Play();
			m_GlowAnim[m_Idx].ScalePlay();
			
			m_Time = 0.0f;
			// The glow timer starts here, in the same frame as the card's flip.
			m_Step = EStep.eGlowWait;
		});
	}
	
	/// <summary>
	/// 終了判定
	/// </summary>
	/// <returns>The end.</returns>
	public bool IsEnd()
	{
		return (m_Step == EStep.eAnimEnd);
	}

	/// <summary>
	/// Wait判定
	/// </summary>
	/// <returns>The wait.</returns>
	public bool IsWait()
	{
		return (m_Step == EStep.eWait);
	}

	/// <summary>
	/// Update
	/// </summary>
	void Update()
	{
		switch( m_Step ) {
			case EStep.eWait:
				break;
			case EStep.eGlowWait:
				m_Time += AppMng.DeltaTime;
				// ANIM_GLOW_TIME has the same value as the card's own flip event time, so both
				// timers finish together.
				if( m_Time >= ANIM_GLOW_TIME ) {
					m_Time = 0.0f;
					m_Step = EStep.eCardWait;
				}
				break;
			case EStep.eCardWait:				// 待機中
				// UICardAnim.IsEnd is true only while the card is in its display step, before its
				// animation finishes playing, so this poll must catch that window.
				if( m_UICardAnim.IsEnd() ) {
					SoundMng.Inst.SE.Play( SoundDefine.SE.SND2004, false, false );
					PlayVibration();
					m_ParticleAnim.SetDisp(true);
					m_ParticleAnim.Play();
					m_Time = 0.0f;
					m_Step = EStep.eTouchWait;
				}
				break;
			case EStep.eTouchWait:				// カード演出終了後
				// This is true only once the card has reached its shake step, the input was
				// released, and no yes/no dialog exists.
				if( m_UICardAnim.IsTouchUp() ) {
					m_UICardAnim.Stop();

					// The text's Play ignores calls while its flag is set, so Stop must come first
					// to switch it to the after phase.
					m_TextAnim[m_Idx].Stop(UICardEffectAnim.EMode.eBefore);
					m_TextAnim[m_Idx].Play(UICardEffectAnim.EMode.eAfter);
					
					m_ParticleAnim.Stop();
					m_ParticleAnim.SetDisp(false);

					m_GlowAnim[m_Idx].Stop();
					m_GlowAnim[m_Idx].ScaleStop();
					m_GlowAnim[m_Idx].SetDisp(false);
					
					m_UIBlack.FadeOut();

					m_Time = 0.0f;
					m_Step = EStep.eAnimEnd;
				}
				break;
			case EStep.eAnimEnd:

				// The text reports its end once its Update sees the after-phase clip finish.
				if( m_TextAnim[m_Idx].IsEnd() ) {
					m_TextAnim[m_Idx].SetDisp(false);
					m_Step = EStep.eWait;
				}
				break;
		}
	}
	
	private void PlayVibration()
	{
		// Normal hunts vibrate for every rank except N; other hunts also skip R.
		if(GameMng.Inst.HuntInfo.IsNormalHunt) {
			if (m_Rank != CardDefine.ERank.eNRank) {
				VibrationControl.Open().PlayVibration( VibrationControl.EVibration.eCardGet, false);
			}
		}
		else {
			if ((m_Rank != CardDefine.ERank.eNRank) && (m_Rank != CardDefine.ERank.eRRank)) {
				VibrationControl.Open().PlayVibration( VibrationControl.EVibration.eCardGet, false);
			}
		}
	}
}
