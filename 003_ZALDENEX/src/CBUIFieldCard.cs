/*
 * Shows one side's card on the field. Entry swaps in a card texture, fades the main sprite in and
 * fades the level label in. Defeat moves the last card's texture onto a separate defeat sprite and
 * fades it out. m_LastEntry remembers the most recent card for ReEnrty, Defeat and SetDeform. Init
 * wires the fades and the action for this side and runs only once.
 */
using UnityEngine;

public class CBUIFieldCard : MonoBehaviour
{
    enum EPos
    {
        Left,
        Right,
    };

	[SerializeField]
	private EPos m_Pos;

	/// <summary>カードのテクスチャロード.</summary>
	[SerializeField]
	private EditCardTex m_TexLoad;
	/// <summary>カードのスプライト.</summary>
	[SerializeField]
	private UISprite m_MainSpr;
	/// <summary>やられたときにおいてあるカードのスプライト.</summary>
	[SerializeField]
	private UISprite m_DefeatSpr;
	/// <summary>カードの登場と退場の演出管理.</summary>
	[SerializeField]
	private CBUICardFeed m_MainFead;
	/// <summary>リベンジの時のカードの演出管理.</summary>
	[SerializeField]
	private CBUICardFeed m_DefaetFead;

	/// <summary>カードのアクションの演出管理.</summary>
	[SerializeField]
	private CBUICardAction m_Action;

	[SerializeField]
	private TweenAlpha m_LvAlpha;
	[SerializeField]
	private UILabel m_LvLabel;

	//初期化に成功したかどうか.
	private bool m_isInit = false;

	/// <summary>前のカード情報</summary>
	private CardInfo m_LastEntry = null;

	/// <summary>カードのスケールを取得する.</summary>
	public Vector3 CardScale { get { return m_MainSpr != null ? m_MainSpr.transform.localScale : Vector3.zero; } }
	/// <summary>カードのスプライトを取得する.</summary>
	public UISprite CardSprite { get { return m_MainSpr; } }
	/// <summary>カードアクションクラスの取得.</summary>
	public CBUICardAction Action { get { return m_Action; } }
	/// <summary>カードの処理が終わったら.</summary>
	public bool isDeadAnim { get { return m_MainFead.isAlpha; } }
	/// <summary>カードの出現が終わったら.</summary>
	public bool isEntryAnim { get { return m_MainFead.isAlpha && m_MainFead.isWait; } }
    /// <summary>呼び出したのが左か右か</summary>
    public bool isLeft { get { return m_Pos == EPos.Left; } }


	/// <summary>初期化処理</summary>
	public void Init()
	{
		// Repeated calls do nothing, so the fades and the action are not set up twice.
		if (m_isInit) { return; }
		
		// The texture loader comes from the inspector, this object, or a new component, in that
		// order.
		if (m_TexLoad == null) {
			m_TexLoad = GetComponent<EditCardTex>();
			if (m_TexLoad == null) {
				m_TexLoad = gameObject.AddComponent<EditCardTex>();
			}
		}
		if (m_MainFead != null)
		{
			m_MainFead.Init();
		}
		if (m_DefeatSpr != null)
		{
			m_DefeatSpr.enabled = false;
		}
		if (m_DefaetFead != null) 
		{
			// The defeat fade is set up as invisible until Defeat plays it.
			m_DefaetFead.Init(false);
		}
		if (m_Action != null)
		{
            m_Action.Init(isLeft);
		}
		if (m_LvAlpha != null)
		{
			m_LvAlpha.enabled = false;
			m_LvAlpha.Reset();
		}
		m_isInit = true;
		
	}

	public void SetDeform(CardInfo deformCard)
	{
		// Later Defeat and ReEnrty calls use the deformed card.
		m_LastEntry = deformCard;
		SetLevel(deformCard.Level);
	}

	public void SetLevel(int level)
	{
		// A level of 5 gives "Lv5".
		m_LvLabel.text = "Lv" + level;
	}

	/// <summary>やられたカードを残すように設定する.</summary>
	/// <param name="isQuick"></param>
	public void Defeat(bool isQuick)
	{
		// If no card was entered yet, SetCardTexture does nothing, and the defeat sprite keeps
		// whatever texture it had.
		m_DefeatSpr.enabled = true;
		SetCardTexture(m_DefeatSpr, m_LastEntry);
		m_MainSpr.enabled = false;
		m_DefaetFead.StartHide(isQuick);
		LvFadeOut(isQuick);
	}


	/// <summary>カードを登場させる.</summary>
	/// <param name="info"></param>
	/// <param name="isQuick"></param>
	public void Entry(CardInfo info, bool isQuick, bool isMove)
	{
		// With a null info, the texture and level are left as they were, but the sprite is still
		// enabled and both fades still play.
		SetCardTexture(m_MainSpr, info);
		m_MainSpr.enabled = true;
		m_MainFead.StartAppear(isQuick, isMove);

		m_LastEntry = info;

		LvFadeIn( isQuick );
		if (info != null)
		{
			SetLevel(info.Level);
		}
	}

	/// <summary>前のカードを利用して再度登場させる.</summary>
	public void ReEnrty(bool isQuick, bool isMove)
	{
		Entry(m_LastEntry, isQuick, isMove);
	}

	#region 仮関数

	private bool SetCardTexture(UISprite target, CardInfo info)
	{
		// Returns false without loading when info is null; otherwise loads the card's sliced
		// sprite into target.
		if (info == null) {return false;}

        m_TexLoad.LoadToSetAtlas(CardResourceDefine.ESpriteType.eCard, CardResources.GetPrefabPath(info.BaseCardID), ref target, CardResources.GetResourceData(info.BaseCardID).GetSlicedName( CardResourceDefine.ESpriteType.eCard ), null );

		return true;

	}

	private void LvFadeOut(bool isQuick)
	{
		PlayLvFade(isQuick, false);
	}
	private void LvFadeIn(bool isQuick)
	{
		PlayLvFade(isQuick, true);
	}
	private void PlayLvFade(bool isQuick, bool isAppear)
	{
		m_LvAlpha.from = isAppear ? 0f : 1f;
		m_LvAlpha.to = isAppear ? 1f : 0f;
		// A quick fade takes 0.125 seconds, a normal one 0.25.
		m_LvAlpha.duration = 0.5f * (isQuick ? 0.25f : 0.5f);
		m_LvAlpha.enabled = true;
		m_LvAlpha.Reset();
		m_LvAlpha.Play(true);
	}

	#endregion

	private void Start()
	{
	}

	private void Update()
	{
	}

}
