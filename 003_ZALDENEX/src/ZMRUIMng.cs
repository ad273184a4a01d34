/*
 * Runs the result animations of the merge screen in two kinds, merge and ReDeath, chosen by
 * m_Type. Init sets up the child UIs from a MergeCardInfo and adds a TweenPosition to the 2D and
 * 3D objects. Update then advances either the merge step machine or the ReDeath step machine each
 * frame. StartMixedAnim, StartReDeathAnim and SetSlideUI start those machines, and the skip
 * methods shorten them. IsAnimEnd reports whether the active machine is back at eWait. A slide
 * step finishes once onFinishedTweenPos has counted two completed tweens.
 */
using UnityEngine;


/// <summary>
/// ゾンビ合成画面でのUIを管理するクラス
/// </summary>
public class ZMRUIMng : MonoBehaviour
{
	#region define
	/// <summary>
	/// 合成モードの進捗ステップ
	/// </summary>
	enum EMergeStep
	{
		eWait,	//ビュー外と行われていない時間
		eMix,	//内取り込み
		eOutput,	//排出
		eMove,	//移動
		eEnd,	//終端
	}


	/// <summary>
	/// 死者の宴モードの進捗ステップ
	/// </summary>
	enum EReDeathStep
	{
		eWait,	//ビュー外と行われていない時間
		eAddPoint,	//加算ポイント
		eReDeath,	//死者の宴成功
		eInterval,	//死者の宴の表示
		eMove,	//移動
		eEnd,	//終端
	}


	/// <summary>
	/// ゾンビ合成画面のチェンジ用オブジェクトタイプ
	/// </summary>
	enum ETweenObj
	{
		eCard,	//カード等
		eText,	//各テキスト(レベルMax)	
		eNum,	//レベルMax値とか
	}


    /// <summary>
    /// 死者の宴のエフェクト最大時間
    /// </summary>
    private const float REDEATH_WAIT_TIME_MAX = 1f;
	#endregion


	#region serialize variable
	[SerializeField] private GameObject m_Tween2DObj;
	[SerializeField] private GameObject m_Tween3DObj;
	[SerializeField] private ZMRUIMergeResult m_MergeResult;
	[SerializeField] private ZMRUIMergeCard m_MergeCard;
	[SerializeField] private ZMRUIResultParams m_UIResultParams;
    [SerializeField] private ZMRUINewAbility m_UINewAbility;

    [SerializeField] private ZMRUIReDeathResult m_ReDeathResult;
    [SerializeField] private ZMRUIReDeathCard m_ReDeathCard;

    [SerializeField] private UnityEngine.Collider m_Panel;
	#endregion


	#region private variable
	/// <summary>
	/// With eNone, Update advances nothing and IsAnimEnd returns true.
	/// </summary>
	private ZombieMergeDefine.EType m_Type = ZombieMergeDefine.EType.eNone;
	private EMergeStep m_MergeStep = EMergeStep.eWait;
    private EReDeathStep m_ReDeathStep = EReDeathStep.eWait;
    private MergeCardInfo m_CardInfo = null;
	/// <summary>
	/// Indexed by ETweenObj: slot 0 (eCard) holds the 3D object's tween, slot 1 (eText) the 2D one.
	/// m_toPosX uses the same index. The array has two slots, so eNum is never used as an index
	/// here.
	/// </summary>
	private TweenPosition[] m_Tween = new TweenPosition[2];
	private float[] m_toPosX = new float[] { 570f, -253f };
	/// <summary>
	/// Number of slide tweens finished since SetSlideUI last reset it.
	/// </summary>
	private int m_TpEndNum = 0;
	private bool m_IsLevelUp = false;
    private float m_Timer = 0f;
	#endregion


	#region property methods
	public ZMRUIMergeResult ResultUI { get { return m_MergeResult; } private set { m_MergeResult = value; } }
	public ZMRUIMergeCard CardUI { get { return m_MergeCard; } private set { m_MergeCard = value; } }
	public ZMRUIResultParams ParamUI { get { return m_UIResultParams; } }
	public ZMRUINewAbility AbilityUI { get { return m_UINewAbility; } }
	public ZMRUIReDeathResult ReDeathResult { get { return m_ReDeathResult; } }
	public ZMRUIReDeathCard ReDeathCard { get { return m_ReDeathCard; } }
	public UnityEngine.Collider Panel { get { return m_Panel; } private set { m_Panel = value; } }
	#endregion


	#region public methods
	public void Init(ZombieMergeDefine.EType type, MergeCardInfo card)
	{
		m_Type = type;

        // A null card, or one without Card, falls back to base card ID 1.
        if (card == null || card.Card == null)
        {
            CardUI.Init(1);
        }
        else
        {
            CardUI.Init(card.Card.BaseCardID);
        }
		m_UIResultParams.Init();
		m_UINewAbility.Init();
		ResultUI.Init(card != null ? card.ExpRatio : 0f);
        if (card == null || card.Card == null)
        {
            ReDeathCard.Init(1, false);
        }
        else
        {
            ReDeathCard.Init(card.Card.BaseCardID, card.IsEnableRedeath);
        }
		m_ReDeathResult.Init(card != null ? card.ReincarnatePointRatio : 0f);

		//初期座標
		SetTweenPos(m_Tween2DObj, (int)ETweenObj.eText);
		SetTweenPos(m_Tween3DObj, (int)ETweenObj.eCard);
		m_CardInfo = card;
		m_MergeStep = EMergeStep.eWait;
		m_ReDeathStep = EReDeathStep.eWait;
	}


	/// <summary>
	/// モードのアニメーションが終了しているか
	/// </summary>
	public bool IsAnimEnd()
	{
		switch (m_Type)
		{
            case ZombieMergeDefine.EType.eMerge:
		        return m_MergeStep == EMergeStep.eWait;
            case ZombieMergeDefine.EType.eReDeath:
                return m_ReDeathStep == EReDeathStep.eWait;
            default:
		        return true;
		}
	}


    public void StartReDeathAnim(bool isEnableReDeath)
    {
        // Both start states wait for ReDeathCard.IsEnd and then go to eEnd; only the card
        // animation differs.
        if (isEnableReDeath)
        {
            m_ReDeathStep = EReDeathStep.eReDeath;
        }
        else
        {
            m_ReDeathStep = EReDeathStep.eAddPoint;
        }

        // Gain, ReDeath text and bar are hidden before the card animation starts.
        m_ReDeathCard.InValidEffect();
        m_ReDeathResult.SetDisplayGain(false);
        m_ReDeathResult.SetDisplayReDeath(false);
        m_ReDeathResult.SetDisplayBar(false);

        m_ReDeathCard.Play(isEnableReDeath);
    }


	/// <summary>
	/// 合成演出開始
	/// </summary>
	public void StartMixedAnim(int cardNum)
	{
		CardUI.SetAnim(cardNum);
		m_MergeStep = EMergeStep.eMix;
	}


	/// <summary>
	/// スライドUI
	/// </summary>
	public void SetSlideUI(bool isEnableReDeath)
	{
		// The counter is reset before the replay because each finished tween adds one.
		m_TpEndNum = 0;
		foreach (TweenPosition tp in m_Tween)
		{
            tp.enabled = true;
			tp.Reset();
			tp.Play(true);
		}

        // Only one of the two machines is moved to eMove; the other keeps its step.
        if (isEnableReDeath)
        {
            m_ReDeathStep = EReDeathStep.eMove;
        }
        else
        {
            m_MergeStep = EMergeStep.eMove;
        }
        
	}


	/// <summary>
	/// 演出スキップ(通常合成時)
	/// </summary>
	public void SetMergeSkip(bool isLevelUp)
	{
		m_IsLevelUp = isLevelUp;

		// The callback reads the m_IsLevelUp field when it runs, not when it was created, so a
		// later call can change which result is shown.
		CardUI.SetSkip(delegate
		{
			if (m_IsLevelUp)
			{
				ResultUI.DispLvup(true);
			}
			else
			{
				ResultUI.DispExpup(true);
			}
		});


		// Later slides use 0.1 s; nothing in this class sets the duration back.
		foreach (TweenPosition tp in m_Tween)
		{
			tp.duration = 0.1f;
		}
	}


    /// <summary>
    /// 死者の宴スキップ
    /// </summary>
    public void SetRedeathSkip(bool isReDeath)
    {
        ReDeathCard.SetSkip(isReDeath, delegate
        {
            if (isReDeath)
            {
                ReDeathResult.SetDisplayReDeath(true);
                ParamUI.PlayReDeath(m_CardInfo);
            }
            else
            {
                ReDeathResult.SetDisplayGain(true);
            }
        });

        // Slides are shortened only when ReDeath happens.
        if (isReDeath)
        {
            foreach (TweenPosition tp in m_Tween)
            {
                tp.duration = 0.1f;
            }
        }

        // IsAnimEnd becomes true at once, without waiting for the skip callback.
        m_ReDeathStep = EReDeathStep.eWait;
    }
	#endregion


	#region MonoBehaviour methods
	//初期化
	void Start()
	{

	}


	//更新
	void Update()
	{
		switch (m_Type)
		{
			case ZombieMergeDefine.EType.eMerge:
				MergeAnim();
				break;
            case ZombieMergeDefine.EType.eReDeath:
                ReDeathAnim();
                break;
			default:
				break;
		}
	}
	#endregion


	#region private methods
	/// <summary>
	/// 合成演出
	/// </summary>
	private void MergeAnim()
	{
		switch (m_MergeStep)
		{
			case EMergeStep.eWait:
				break;
			case EMergeStep.eMix:
			{
				if (CardUI.IsAnim())
				{
					break;
				}
				// eMix moves to eOutput, which returns to eWait on the next frame, so eOutput
				// lasts one frame.
				m_MergeStep++;
				break;
			}
			case EMergeStep.eOutput:
				m_MergeStep = EMergeStep.eWait;
				break;
			case EMergeStep.eMove:
			{
                // eMove moves to eEnd, and eEnd falls back to eWait on the next frame.
                if (m_TpEndNum >= 2)
                {
                    m_MergeStep++;
                }
				break;
			}
			case EMergeStep.eEnd:
			default:
				m_MergeStep = EMergeStep.eWait;
				break;
		}
	}


    /// <summary>
    /// 死者の宴演出
    /// </summary>
    private void ReDeathAnim()
    {
        switch (m_ReDeathStep)
        {
            case EReDeathStep.eWait:
                break;
            case EReDeathStep.eAddPoint:
                // m_Timer is reset only in eMove, so when this state enters eEnd the hold counts
                // on from whatever value m_Timer already has.
                if (ReDeathCard.IsEnd() == true)
                {
                    m_ReDeathStep = EReDeathStep.eEnd;
                }
                break;
            case EReDeathStep.eReDeath:
                if (ReDeathCard.IsEnd() == true)
                {
                    m_ReDeathStep = EReDeathStep.eEnd;
                }
                break;
            case EReDeathStep.eMove:
            {
                if (m_TpEndNum >= 2)
                {
                    // After both slides finish, the ReDeath result and parameter panel are shown,
                    // then held for REDEATH_WAIT_TIME_MAX.
                    ReDeathResult.SetDisplayReDeath(true);
                    ParamUI.PlayReDeath(m_CardInfo);

                    m_Timer = 0;
                    m_ReDeathStep = EReDeathStep.eEnd;
                }
                break;
            }
            case EReDeathStep.eEnd:
            default:
                // With a frame delta of 0.02 s, 50 frames reach the 1 s limit and return to eWait.
                m_Timer += AppMng.DeltaTime;
                if (m_Timer >= REDEATH_WAIT_TIME_MAX)
                {
                    m_ReDeathStep = EReDeathStep.eWait;
                }
                break;
        }
    }


	private void SetTweenPos(GameObject obj, int index)
	{
		Vector3 objPos = obj.transform.localPosition;
		// The new tween stays disabled until SetSlideUI enables it. On finishing it calls
		// onFinishedTweenPos on this manager by name.
		m_Tween[index] = obj.AddComponent<TweenPosition>();
		m_Tween[index].from = objPos;
		m_Tween[index].to = new Vector3(m_toPosX[index] * NGUIUtilAspectCheck.GetScale(), objPos.y, objPos.z);
		m_Tween[index].enabled = false;
		m_Tween[index].eventReceiver = gameObject;
		m_Tween[index].callWhenFinished = "onFinishedTweenPos";
	}


	//演出が終わったときに呼ばれる
	private void onFinishedTweenPos()
	{
		m_TpEndNum++;
	}
	#endregion
}
