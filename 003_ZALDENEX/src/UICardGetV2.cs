/*
 * Runs the card-get presentation. Init attaches a UICardAnim to the card object, plus effect
 * components to one text and one glow object per rank and to one particle object, and hides them
 * all. Play pauses the game, fades in the black overlay and starts the card. The card's callback
 * shows the rank's text and glow and starts the step machine in Update. That machine waits for the
 * glow, then for the card to finish, then for a touch release, and finally for the text's closing
 * animation before going back to eWait.
 */
using UnityEngine;

public class UICardGetV2 : MonoBehaviour
{
	private enum EStep
	{
		eWait,
		eGlowWait,
		eCardWait,
		eTouchWait,
		eAnimEnd,
	}

	private const int ANIM_MAX_COUNT = 4;

	private EStep m_Step;
	private float m_Time;
	private int m_Idx;

	private const float ANIM_GLOW_TIME	= 0.8333333f;
		
	private const string ANIM_2D_PATH	= "UIEffect/2DCamera/CardGet/";
	private const string ANIM_3D_PATH	= "UIEffect/3DCamera/CardGet/";
	
	/// <summary>
	/// Indexes 0 to 3 give one name per rank, which picks the text and glow objects, for example
	/// "Text_N" under the 2D path.
	/// </summary>
	private string[] ANIM_NAME = 
	{
		"N",
		"R",
		"S",
		"U"
	};

	private const string ANIM_TEXT		= "Text_";
	private const string ANIM_GLOW		= "Glow_";
	private const string ANIM_PARTICLE	= "Particle";
	
	private CardDefine.ERank m_Rank = CardDefine.ERank.eRankMax;

	private UIMng m_UIMng;

	private UICardAnim m_UICardAnim;
	
	private UICardEffectAnim[] m_TextAnim = new UICardEffectAnim[ANIM_MAX_COUNT];
	private UICardEffectAnim[] m_GlowAnim = new UICardEffectAnim[ANIM_MAX_COUNT];
	private UICardEffectAnim m_ParticleAnim = new UICardEffectAnim();

	/*
	 * @brief	初期化
	 * @param	uiMng	UIマネージャ
	 * 
	 * カード演出
	 */
	public void Init(UIMng uiMng)
	{
		m_UIMng		= uiMng;

		GameObject cardObj = GameObject.Find("UIEffect/3DCamera/CardGet/CardParent");
		
		// カードを初期化
		m_UICardAnim	= cardObj.AddComponent<UICardAnim>();
		m_UICardAnim	.Init();
		
		int idx;
		
		// Textエフェクトを初期化
		for(idx = 0; idx < ANIM_MAX_COUNT; idx++)
		{
			m_TextAnim[idx]	= GameObject.Find(ANIM_2D_PATH + ANIM_TEXT + ANIM_NAME[idx]).AddComponent<UICardEffectAnim>();
			m_TextAnim[idx]	.Init(UICardEffectAnim.EEffect.eCardGet, ANIM_NAME[idx]);
			m_TextAnim[idx]	.SetDisp(false);
		}
		
		// Glowエフェクトを初期化
		for(idx = 0; idx < ANIM_MAX_COUNT; idx++)
		{
			m_GlowAnim[idx]	= GameObject.Find(ANIM_3D_PATH + ANIM_GLOW + ANIM_NAME[idx]).AddComponent<UICardEffectAnim>();
			m_GlowAnim[idx]	.Init(UICardEffectAnim.EEffect.eGlow, ANIM_NAME[idx]);
			m_GlowAnim[idx]	.SetDisp(false);
		}
		
		// Particleエフェクトを初期化
		m_ParticleAnim		= GameObject.Find(ANIM_2D_PATH + ANIM_PARTICLE).AddComponent<UICardEffectAnim>();
		m_ParticleAnim		.Init(UICardEffectAnim.EEffect.eParticle, ANIM_NAME[0]);
		m_ParticleAnim		.SetDisp(false);
		
		m_Step = EStep.eWait;
	}

	/*
	 * @brief	再生
	 * @param	baseCardID	カードのベースID
	 * @param	rank		カードのランク
	 * @param	isNew		新規カード？
	 * 
	 * 演出を再生
	 */
	public void Play(int baseCardID, int rank, bool isNew)
	{
		// Ranks from 1 up map to index rank - 1, so rank 1 uses "N" and rank 4 uses "U"; rank 0
		// also maps to index 0.
		m_Idx	= (rank < 1) ? rank : (rank - 1);
		m_Rank	= (CardDefine.ERank)rank;
		
		GameMng.Inst.SetPause(true);
		m_UIMng.Black.FadeIn(0.5f);
		// カード再生
		m_UICardAnim.Play(baseCardID, isNew,
		delegate()
		{
			SoundMng.Inst.SE.Play(SoundDefine.SE.SND2003, false);

			// テキスト再生
			m_TextAnim[m_Idx]	.SetDisp(true);
			m_TextAnim[m_Idx]	.Play(UICardEffectAnim.EMode.eBefore);
			
			// Glow再生
			m_GlowAnim[m_Idx]	.SetDisp(true);
			m_GlowAnim[m_Idx]	.Play();
			m_GlowAnim[m_Idx]	.ScalePlay();

			m_Time = 0.0f;
			m_Step = EStep.eGlowWait;
		});
	}

	public bool IsEnd()
	{
		return m_Step == EStep.eAnimEnd;
	}

	public bool IsWait()
	{
		return m_Step == EStep.eWait;
	}

	private void Start()
	{
	}

	private void Update()
	{
		switch(m_Step)
		{
		case EStep.eWait:
			break;
		case EStep.eGlowWait:
			m_Time += AppMng.DeltaTime;
			// The glow gets 0.833 seconds before the step starts checking whether the card has
			// finished.
			if(m_Time >= ANIM_GLOW_TIME)
			{
				m_Time = 0.0f;
				m_Step = EStep.eCardWait;
			}
			break;
		case EStep.eCardWait:
			if(m_UICardAnim.IsEnd())
			{
				SoundMng.Inst.SE.Play(SoundDefine.SE.SND2004, false);

				PlayVibration();

				// パーティクル再生
				m_ParticleAnim.SetDisp(true);
				m_ParticleAnim.Play();
				
				m_Time = 0.0f;
				m_Step = EStep.eTouchWait;
			}
			break;
		case EStep.eTouchWait:
			if(m_UICardAnim.IsTouchUp())
			{
				// Releasing the touch unpauses the game before the effects are torn down. The text
				// then plays its after mode, and eAnimEnd waits for it to finish.
				GameMng.Inst.SetPause(false);

				// カード終了
				m_UICardAnim		.Stop();
				
				// Textエフェクト終了
				m_TextAnim[m_Idx]	.Stop(UICardEffectAnim.EMode.eBefore);
				m_TextAnim[m_Idx]	.Play(UICardEffectAnim.EMode.eAfter);
				
				// Particleエフェクト終了
				m_ParticleAnim		.Stop();
				m_ParticleAnim		.SetDisp(false);

				// Glowエフェクト終了
				m_GlowAnim[m_Idx]	.Stop();
				m_GlowAnim[m_Idx]	.ScaleStop();
				m_GlowAnim[m_Idx]	.SetDisp(false);

				m_UIMng.Black.FadeOut();

				m_Time = 0.0f;
				m_Step = EStep.eAnimEnd;
			}
			break;
		case EStep.eAnimEnd:
			if(m_TextAnim[m_Idx].IsEnd())
			{
				m_TextAnim[m_Idx].SetDisp(false);
				m_Step = EStep.eWait;
			}
			break;
		}
	}

	private void PlayVibration()
	{
		// ランク以上ならvibrationを鳴らす
		if(GameMng.Inst.HuntInfo.IsNormalHunt)
		{
			// Vibration needs rank 2 or higher in a normal hunt, and rank 3 or higher otherwise.
			if((int)m_Rank >= 2)
			{
				VibrationControl.Open().PlayVibration(1);
			}
		}
		else
		{
			if((int)m_Rank >= 3)
			{
				VibrationControl.Open().PlayVibration(1);
			}
		}
	}
}
