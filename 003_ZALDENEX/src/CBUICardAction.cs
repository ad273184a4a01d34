/*
 * Drives one card's action animation. Most Set methods reset the card, then create an ICardAction
 * that Update steps each frame until its isLimit is true, at which point End restores the card.
 * The others start a component found on this object and wait for its DidEnd callback. isAnim stays
 * true while either kind is running. Init must run first, because it captures the base position
 * and scale that ResetState restores and finds the Card and level children.
 */
using UnityEngine;

/// <summary>カードアクションを１つ分担当する.</summary>
public class CBUICardAction : MonoBehaviour
{
	private bool m_isLeft = false;
	private bool m_isReaction = false;
	private ICardAction m_CardAct = null;
	private bool m_isQuick = false;
	private Vector3 m_BasePos = Vector3.zero;
	private Vector3 m_BaseScl = Vector3.one;
	private float m_fMove;
	private UISprite m_CardSpr;
	[SerializeField]
	private GameObject m_LevelLabel;
	private BattleEffectMask m_Mask;
	private bool m_isAnim = false;
	
	public bool isAnim { get { return m_CardAct != null || m_isAnim; } }
	public bool isEnable { get; set; }
	public bool isResult { get { return !isAnim; } }
	public bool isLeft { get { return m_isLeft; } }

	public void Init(bool isLeft)
	{
		m_isLeft = isLeft;
		m_BasePos = transform.localPosition;
		m_BaseScl = transform.localScale;
		m_CardSpr = transform.FindChild("Card").GetComponent<UISprite>();
		// A sixteenth of the card sprite's x scale: a scale of 200 gives 200 * 0.5 * 0.125 = 12.5.
		// Atk and Blink use 1.125 times this, Rush and Vibration the plain value.
		m_fMove = m_CardSpr.transform.localScale.x * 0.5f * 0.125f;

		m_LevelLabel = transform.FindChild("level").gameObject;
		
		isEnable = true;
	}

	#region カードアクション

	public void SetAtk(bool isQuick, float actionRate = 1f, bool isReaction = false)
	{
		// ResetState returns the card to its base transform and rewinds the action being replaced
		// before the new one is created.
		ResetState(true);
		m_isQuick = isQuick;
		m_isReaction = isReaction;
		m_CardAct = new CardActionAtk(m_isLeft, isQuick, transform, m_fMove*1.125f, actionRate);
	}

	public void SetRush(bool isQuick, bool isReaction = false)
	{
		ResetState(true);
		m_isQuick = isQuick;
		m_isReaction = isReaction;
		m_CardAct = new CardActionRush(m_isLeft, transform, m_fMove, isQuick);
		
		BFXRushFlash.Create(transform, true);
	}

	public void SetDef(bool isQuick, CardActionDef.EDefType type)
	{
		ResetState(true);
		m_isQuick = isQuick;
		m_isReaction = false;
		m_CardAct = new CardActionDef(m_isLeft, isQuick, this.transform, type, m_CardSpr.transform.localScale.y );
	}

	public void SetBlink(bool isQuick)
	{
		ResetState(true);
		m_isQuick = isQuick;
		m_isReaction = false;
		m_CardAct = new CardActionBlink(m_isLeft, transform, m_fMove*1.125f);
	}

	public void SetDogde(bool isQuick)
	{
		// Unlike the other setters, this skips ResetState, so the current transform and isEnable
		// are kept. The level label stays hidden until End shows it again.
		m_isQuick = isQuick;
		m_isReaction = false;
		m_CardAct = new CardActionDodge(m_isLeft, transform, m_CardSpr);

		BattleEffectParryMask.Open(transform);
		m_LevelLabel.gameObject.SetActive(false);
	}

	public void SetVibration(float actionRate, bool isQuick)
	{
		ResetState(true);
		m_isReaction = true;
		m_isQuick = isQuick;
		m_CardAct = new CardActionVibration(m_isLeft, isQuick, transform, actionRate, m_fMove);

	}

	public void SetSwing(float actionRate, bool isQuick)
	{
		ResetState(true);
		m_isReaction = true;
		m_isQuick = isQuick;
		m_CardAct = new CardActionSwing(m_isLeft, isQuick, transform, actionRate);
	}

	public void SetSmash(float actionRate, bool isQuick)
	{
		// actionRate is not used here; a smash plays as a back-away with a 0.1 delay.
		SetBackAway(isQuick, 0.1f);
	}

	/// <summary>ラストにHpとMpを入れ替わる描写を行う.</summary>
	/// <param name="isSkip"></param>
	/// <param name="source"></param>
	public void SetHpMpSawp(bool isSkip, BattleCardInfo source, BattleLogData result)
	{
		// Disabling this component stops Update from stepping m_CardAct, while m_isAnim keeps
		// isAnim true until DidEnd clears both.
		SetAnimDelegate(true);
		CRHpMpSwap swap = GetComponent<CRHpMpSwap>();
		swap.DidEnd = delegate() {
			SetAnimDelegate(false);
		};
		// The swap receives a new BattleCardInfo built from source, together with the log result.
		swap.Play(isSkip, 0f, new object[] { new BattleCardInfo(source), result });
	}
	
	public void SetCounterAtk(bool isSkip)
	{
		SetAnimDelegate(true);
		CRCounterAtk swap = GetComponent<CRCounterAtk>();
		swap.DidEnd = delegate() {
			SetAnimDelegate(false);
		};

		swap.Play(isSkip, 0f);
	}

	/// <summary>カードを奥に引かせる.</summary>
	/// <param name="isQuick"></param>
	public void SetBackAway(bool isQuick, float delay)
	{
		SetAnimDelegate(true);
		CRBackAway backAway = GetComponent<CRBackAway>();
		backAway.DidEnd = delegate() {
			SetAnimDelegate(false);
		};
		backAway.Play(isQuick, delay);
	}

	#endregion

	public void SetDeform( BattleLogData data, bool isQuick )
	{
		SetAnimDelegate( true );
		CRDeform deform = GetComponent<CRDeform>();
		deform.DidEnd = delegate () {
			SetAnimDelegate( false );
		};
		deform.Play( isQuick, 0f, new object[] { data } );
	}


	public void SetScaling(bool isQuick, System.Collections.Generic.List<float> list)
	{
		ResetState(true);
		m_isQuick = isQuick;
		m_isReaction = false;

		m_CardAct = new CardActionScaling(m_isLeft, transform, isQuick, list);
	}

	public float GetCounterWaitTime()
	{
		CRCounterAtk cra = GetComponent<CRCounterAtk>();
		return cra.GetAtkWait() ;
	}

	private void SetAnimDelegate(bool start)
	{
		// Turning the flag on disables this MonoBehaviour, so Update stops; turning it off enables
		// it again.
		enabled = start == false;
		m_isAnim = start;
	}

	public void SetMask(bool isMask, EffectConfigInfo config = null)
	{
		// An existing mask is kept when masking is asked for again and closed otherwise. A new
		// mask is made only when masking is asked for, none exists, and config is not null.
		if (m_Mask != null) {
			if (isMask) { return; }
			m_Mask.Close();
			m_Mask = null;
		}
		if (isMask == false) { return; }
		
		if (config == null) { return; }
		m_Mask = BattleEffectMask.Create(transform, config.MaskColorIdx);
	}

	public void End()
	{
		ResetState(true);

		m_CardAct = null;
		m_isQuick = false;

		m_LevelLabel.gameObject.SetActive( true );
	}

	private void ResetState( bool enable = true)
	{
		transform.localPosition = m_BasePos;
		transform.localScale = m_BaseScl;
		transform.localRotation = Quaternion.AngleAxis(0f, Vector3.forward);

		if (m_CardAct != null) { m_CardAct.ResetTime(); }

		isEnable = enable;
	}
	
	private void Start ()
	{

	}


	// Update is called once per frame
	private void Update ()
	{
		if (m_CardAct == null) { return; }
		// A finished action is cleared through End, which also restores the transform and shows
		// the level label again.
		if (m_CardAct.isLimit)
		{
			End();
			return;
		}
		if (m_isReaction == false)
		{
			m_CardAct.UpdateTransform();
			return;
		}
		// Reaction actions move only while isEnable is true. Otherwise the card is pinned at its
		// base transform each frame, and isEnable stays false.
		if (isEnable)
		{
			m_CardAct.UpdateTransform();
		}
		else
		{
			ResetState(false);
		}
	}

	
}
