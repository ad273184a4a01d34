/*
 * Runs the casino slot panel. Create instantiates a prefab, and Init picks the left or right slot
 * from the configured position, hides the other one and deactivates this object. Play queues medal
 * cards, and a card starts the slot at once only if the slot is idle and the queue was empty.
 * Update steps through eSlot until the slot stops, a 0.15 s eInterval, and then eEffect. eEffect
 * waits for the card-get UI, spawns the head card's effect, records its drum index and removes the
 * card. It then goes to eWait, or to eWaitInterval when cards remain, which starts the next spin
 * after 1 second. Once the hunt timer ends, Update only calls SetHuntEnd.
 */
using UnityEngine;
using System.Collections;

public class UIGimmickCasino : MonoBehaviour {
	// ---------------------------------------------
	// Serialize 
	// ---------------------------------------------
	[SerializeField]
	private UICasinoSlot	m_LeftSlot	= null;
	[SerializeField]
	private UICasinoSlot	m_RightSlot	= null;
	private UICasinoSlot	m_UISlot	= null;
	[SerializeField]
	private HuntStageDefine.EDrumEffect		m_EffectType	= HuntStageDefine.EDrumEffect.eNone;	// 発動効果
	[SerializeField]
	private bool	m_IsRotateSlot	= true;

	// ---------------------------------------------
	// public プロパティ
	// ---------------------------------------------

	// ---------------------------------------------
	// private 変数
	// ---------------------------------------------
	private UIMng	m_UIMng		= null;
	private bool	m_Init		= false;	// 初期化済みか？
	private bool	m_IsDebug	= false;	// デバッグ中か？
	/// <summary>
	/// A first-in, first-out queue of HuntCardInfo. The head card is the one spinning or awaiting
	/// its effect, and it is removed only in Effect.
	/// </summary>
	private ArrayList			m_HuntCardList	= new ArrayList();	
	private float	m_Time;
	/// <summary>
	/// AddCoin raises this count and each spin start lowers it; the slot shows the current value.
	/// </summary>
	private int		m_CoinCount;

	private enum EStep {
		eWait,			// 待機
		eWaitInterval,
		eSlot,			// スロット演出
		eInterval,
		eEffect			// エフェクト
	};
	private EStep	m_Step;

	private const float	WAIT_INTERVAL	= 1.0f;
	private const float	EFFECT_INTERVAL	= 0.15f;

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
	public static UIGimmickCasino Create(UIMng uimng) {
		GameObject		gameObject	= Instantiate(MCSceneAssets.Load("Hunt/Gimmick/Casino/UI_Slot")) as GameObject;
		UIGimmickCasino	p_Inst		= gameObject.GetComponent<UIGimmickCasino>();

		p_Inst.Init(uimng);

		return p_Inst;
	}


	public void InVisible() {
		gameObject.SetActive(false);
	}

	public void Play(HuntCardInfo huntCardInfo) {
		if(huntCardInfo.IsMedal == false) return;

		m_HuntCardList.Add(huntCardInfo);

		// A second card that arrives while the first is in the queue makes Count 2, so it waits
		// for eWaitInterval instead of starting.
		if(!m_UISlot.IsPlay() && m_HuntCardList.Count <= 1) {
			m_UISlot.Play(huntCardInfo.CasinoInfo.EffectID);
			m_UISlot.SetEffect(false);

			// Pre-decrement, so the slot shows the count after one coin is spent: 3 becomes 2.
			m_UISlot.AddCoin(--m_CoinCount);
			m_Step	= EStep.eSlot;
		}
	}

	public void AddCoin(HuntCardInfo huntCardInfo) {
		if(huntCardInfo.IsMedal == false) return;

		m_UISlot.AddCoin(++m_CoinCount);
	}

	// ---------------------------------------------
	// コルーチン
	// ---------------------------------------------

	new void Start() {
	}

	new void Update() {
		if(!m_Init) return;

		// Checked before the step switch, so no spin or effect advances after time is up.
		if(m_UIMng.Timer.IsEnd()) {
			m_UISlot.SetHuntEnd();
			return;
		}

		switch(m_Step) {
			case EStep.eWait: break;
			case EStep.eWaitInterval:
				WaitInterval();
				break;
			case EStep.eSlot:
				Slot();
				break;
			case EStep.eInterval:
				Interval();
				break;
			case EStep.eEffect:
			// In debug mode eEffect never calls Effect, so the step stays there and the queue is
			// not drained.
			if(!m_IsDebug)
				Effect();
				break;
		}
	}

	// 初期化
	private void Init(UIMng uimng) {

		if(m_Init) return;
		// If either slot is unassigned, m_Init stays false and Update returns early every frame.
		if(m_LeftSlot == null || m_RightSlot == null) return;
		
		m_UIMng	= uimng;

		// Positionの設定に合わせてリールの表示非表示設定
		if(ZALDENEXApp.SharedInstance.LocalData.Config.Position == GameDefine.EConfigPos.eLeft) {
			m_UISlot	= m_LeftSlot;
			m_RightSlot.gameObject.SetActive(false);
		}else{
			m_UISlot	= m_RightSlot;
			m_LeftSlot.gameObject.SetActive(false);
		}
		m_UISlot.Init(false);
		// Unity does not call Update on an inactive object, so Update runs only after this object
		// is activated again.
		InVisible();

		m_Init	= true;
	}

	private void WaitInterval() {
		m_Time += Time.deltaTime;
		// m_Time is shared by all steps and reset at each transition, so this 1-second count
		// starts when eWaitInterval is entered.
		if(m_Time >= WAIT_INTERVAL) {			
			// Uses the head card, which is the next one because Effect has already removed the
			// previous card.
			if(!m_UISlot.IsPlay() && m_HuntCardList.Count > 0) {
				m_UISlot.Play(((HuntCardInfo)m_HuntCardList[0]).CasinoInfo.EffectID);
				m_UISlot.SetEffect(false);
				m_UISlot.AddCoin(--m_CoinCount);
				m_Time	= 0.0f;
				m_Step	= EStep.eSlot;	
			}else{
				m_Time	= 0.0f;
				m_Step	= EStep.eWait;
			}
		}
	}

	private void Slot() {
		// スロットが止まっていたら効果演出へ
		if(!m_UISlot.IsPlay()) {
			m_Time		= 0.0f;
			m_Step		= EStep.eInterval;
		}
	}

	private void Interval() {
		// This step uses AppMng.DeltaTime, while WaitInterval uses Time.deltaTime.
		m_Time += AppMng.DeltaTime;
		if(m_Time >= EFFECT_INTERVAL) {
			m_Time	= 0.0f;
			m_Step	= EStep.eEffect;
		}
	}

	private void Effect() {
		int			effectType		= ((HuntCardInfo)m_HuntCardList[0]).CasinoInfo.EffectID;
		// While the card-get UI is busy, the step stays in eEffect and is retried on the next
		// frame.
		if(!m_UIMng.CardGet.IsWait())
		{
			return;
		}
		// A positive ID turns on the slot's effect display, and the switch then reads the same ID
		// as EDrumEffect.
		if(effectType > 0) {
			m_UISlot.SetEffect(true);
		}
		switch((HuntStageDefine.EDrumEffect)effectType) {
			case HuntStageDefine.EDrumEffect.eNone:break;
			case HuntStageDefine.EDrumEffect.eReload:		UICasinoReload.Create(m_UIMng, false);			break;
			case HuntStageDefine.EDrumEffect.eBonus:		UICasinoBonus.Create(m_UIMng, ((HuntCardInfo)m_HuntCardList[0]).CasinoInfo.SlotValue0, false);			break;
			case HuntStageDefine.EDrumEffect.eStun:			UICasinoAllStun.Create(m_UIMng, ((HuntCardInfo)m_HuntCardList[0]).CasinoInfo.SlotValue1, false);		break;
			case HuntStageDefine.EDrumEffect.eAllBreak:		UICasinoAllBreak.Create(m_UIMng, false);		break;
			case HuntStageDefine.EDrumEffect.eThreeSeven:	UICasinoThreeSeven.Create(m_UIMng, ((HuntCardInfo)m_HuntCardList[0]).CasinoInfo.SlotValue0, false);	break;

		}
		// The drum index is recorded for every processed card, including one whose ID matches no
		// case.
		GameMng.Inst.QuestMng.HuntQuestMng.Add_CasinoDrumIndex( ((HuntCardInfo)m_HuntCardList[0]).CasinoInfo.DrumIndex );

		// Removing the head here is what lets the next queued card start in WaitInterval.
		m_HuntCardList.RemoveAt(0);

		m_Step	= EStep.eWait;
		if(m_HuntCardList.Count > 0) {
			m_Step	= EStep.eWaitInterval;
		}
	}
}
