/*
 * Spawns battle text on screen under this transform, on the player 1 or player 2 side: either a
 * guard badge or up to two stat-change labels per call. The guard path instantiates a
 * CBEffect2DGuard and shortens its tweens when skipping. Its AnimSet coroutine waits out the
 * longest tween and fires DidEnd, which destroys the container node. The stat path builds a node
 * of BattleEffectText labels plus a BattleEffectTextNode, which slides the node between two
 * vertical offsets and destroys it once every label reports isAnimEnd. MultipleAnimeCtrl
 * separately drives every Animation on its object and children, delays a Play requested before
 * Awake until Update, and fires its DidEnd once on Stop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 能力変動を表示するテキスト.
/// </summary>
public class BattleEffectTextCreator : MonoBehaviour
{
    //=================================================================
    // private 変数

	/// アニメ終了時に呼ぶ関数名.
    private string m_callAnimEndFunc = string.Empty;
    /// <summary>
    /// テキストプレハブ.
    /// </summary>
    [SerializeField]
	private GameObject m_TextPrefabs = null;

    /// <summary>
    /// 2D演出プレハブ.
    /// </summary>
    [SerializeField]
    private CBEffect2DGuard _GuardPref;

    //=================================================================
    // public 変数

    /// <summary>
    /// プレイヤー１側に攻撃したときの表示場所.
    /// </summary>
    public Vector3 m_Player1Pos = new Vector3();

    /// <summary>
    /// プレイヤー２側に攻撃したときの表示場所.
    /// </summary>
    public Vector3 m_Player2Pos = new Vector3();

	/// <summary>
	/// Only the y components are used: each is added to GetPosCenter to give the start and end of
	/// the slide, with UP for eEnhance and DOWN for eWeak.
	/// </summary>
	public Vector3 UP_FROM_POS = new Vector3(0f, 0f, 0f);
	public Vector3 UP_TO_POS = new Vector3(0f, 0f, 0f);
	public Vector3 DOWN_FROM_POS = new Vector3(0f, 0f, 0f);
	public Vector3 DOWN_TO_POS = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// Create text. Up.
    /// </summary>
    public float UP_TEXT_MOVE_DERAY_TIME = 0.00f;
	/// <summary>
	/// These values are read through TweenAnimConfig; MOVE_TIME becomes the slide duration in
	/// BattleEffectTextNode, and the fade values go to each label's alpha tween.
	/// </summary>
	public float UP_TEXT_MOVE_TIME = 1.0f;
	public float UP_TEXT_FADE_IN_TIME = 1.0f;
	public float UP_TEXT_FADE_OUT_DERAY = 1.0f;
	public float UP_TEXT_FADE_OUT_TIME = 1.0f;

    /// <summary>
    /// Create text. Down.
    /// </summary>
    public float DOWN_TXT_MOVE_TIME = 1.0f;
	public float DOWN_TXT_MOVE_DELAY = 0.0f;
	public float DOWN_TXT_FADE_IN_TIME = 1.0f;
	public float DOWN_TXT_FADE_OUT_DELAY = 1.0f;
	public float DOWN_TXT_FADE_OUT_TIME = 1.0f;

    /// <summary>
    /// Set in Init; AddText dereferences it, so Init must run before the stat-text CreateText.
    /// </summary>
    BattleEffectMng m_EffectMng;

    public void Init(BattleEffectMng effectMng, string functionName)
    {
        m_EffectMng = effectMng;
        this.m_callAnimEndFunc = functionName;
        // With this value a skipped effect gets a time rate of 1 / 2 = 0.5, so its tween durations
        // and delays are multiplied by 0.5.
        this.FastTimeRate = 2.0f;
    }

		#region -- setup

    /// <summary>
    /// Gets or sets the fast time rate.
    /// </summary>
    /// <value>The fast time rate.</value>
    public float FastTimeRate
    {
        get;
        set;
    }
	#endregion

	#region -- unity events

    /// FU関数.
	void Start()
    {
        // Turns off Update callbacks for this component; neither CreateText overload relies on
        // Update.
        this.enabled = false;
	}

    /// FU関数.
    void Update()
    {
    }
		#endregion

		#region -- public functions

    /// <summary>
    /// 能力のテキスト表示を作成する.
    /// </summary>
    public bool CreateText(BattleDefine.EEffect2DType type, BattleDefine.EBattlePlayer pos, bool bSkip, int effectId)
    {
        bool isLeft = pos == BattleDefine.EBattlePlayer.ePlayer1;

        GameObject node = new GameObject("text_");
        node.transform.parent = this.transform;
        node.transform.localScale = Vector3.one;
        // The effect is placed at GetPosCenter inside this node, so its final local position is
        // the sum, for example m_Player1Pos plus (-156, 0, 0) for player 1.
        node.transform.localPosition = (isLeft ? m_Player1Pos : m_Player2Pos);

        CBEffect2DGuard effect = Instantiate(_GuardPref) as CBEffect2DGuard;
        effect.transform.parent = node.transform;
        effect.transform.localPosition = GetPosCenter(isLeft);
        effect.transform.localScale = Vector3.one;
        effect.Init(type, isLeft);

        // For example, with FastTimeRate 2 and bSkip true, timeRate is 0.5, so a 0.4 s scale tween
        // becomes 0.2 s. Without skip the rate is 1 and the prefab timings stay as they are.
        var timeRate = bSkip ? 1f / FastTimeRate : 1f;
        var scaleAnim = effect.GetComponentInChildren<TweenScale>();
        var alphaAnim = effect.GetComponentInChildren<TweenAlpha>();
        // Timings change only when both a scale and an alpha tween exist; the scale tween's delay
        // is left unchanged.
        if (scaleAnim != null && alphaAnim != null)
        {
            scaleAnim.duration *= timeRate;
            alphaAnim.delay *= timeRate;
            alphaAnim.duration *= timeRate;
        }

        // Destroying the container also destroys the effect instance parented under it.
        effect.DidEnd = () =>
        {
            Destroy(node.gameObject);
        };


        // Must come after the scaling above, because AnimSet reads each tween's duration and delay
        // as soon as Play starts it, so the shortened values also shorten the wait before DidEnd.
        effect.Play(bSkip);
        return true;

    }

    public bool CreateText(BattleDefine.EBattleEnhanceTypeId type,
                           BattleDefine.EBattleEnhanceTextId text1,
                           BattleDefine.EBattleEnhanceTextId text2,
                           BattleDefine.EBattlePlayer pos,
                           bool isSkip,
						   bool isLateEff = false)
    {

		// The node name carries the type, for example "text_eEnhance".
		GameObject node = new GameObject("text_" + type.ToString());
		// Captures the up or down timing fields as they are at call time.
		TweenAnimConfig config = new TweenAnimConfig(type, this);

		float timeRate = isSkip ? (1.0f / FastTimeRate) : 1.0f;

		node.transform.parent = this.transform;
		node.transform.localScale = Vector3.one;

		if (pos == BattleDefine.EBattlePlayer.ePlayer1)
		{
			node.transform.localPosition = m_Player1Pos;
		}
		else
		{
			node.transform.localPosition = m_Player2Pos;
		}

		//Text
		ArrayList textList = new ArrayList();
        // Counts the labels created, from 0 to 2, and gives each AddText its index; when both
        // texts are eNone no label exists and the node destroys itself on its first Update.
        int createCount = 0;
        if (text1 != BattleDefine.EBattleEnhanceTextId.eNone)
        {
			AddText(ref node, createCount++);
            textList.Add(text1);
        }

        if (text2 != BattleDefine.EBattleEnhanceTextId.eNone)
        {
			AddText(ref node, createCount++);
            textList.Add(text2);
        }

		BattleEffectText[] buf = node.GetComponentsInChildren<BattleEffectText>();
		for (int i = 0; i < buf.Length; i++)
		{
			// The i-th label found is paired with the i-th id in textList, and every label is told
			// the total count.
			buf[i].SetConfig(type, (BattleDefine.EBattleEnhanceTextId)textList[i], pos, createCount);
			// The second argument shrinks to one eighth for a late effect: MoveDelay 1.0 with skip
			// and FastTimeRate 2 gives 0.5, or 0.0625 when late.
			buf[i].SetTweenAlpha(config.FadeInTime * timeRate,
			                     (isLateEff == false) ? config.MoveDelay * timeRate : config.MoveDelay * timeRate * 0.125f,
			                     config.FadeOutTime * timeRate,
			                     config.FadeOutDelay * timeRate);
		}

		//Node
		BattleEffectTextNode node_script = node.AddComponent<BattleEffectTextNode>();
		{
			bool isPlayer1 = pos == BattleDefine.EBattlePlayer.ePlayer1;
			Vector3 from = Vector3.zero;
			Vector3 to = Vector3.zero;
			// from and to are offsets from the node's own position, which is already set to the
			// chosen player's side.
			Vector3 centerPos = GetPosCenter(isPlayer1);
			if (type == BattleDefine.EBattleEnhanceTypeId.eEnhance)
			{
				from = centerPos + new Vector3(0, UP_FROM_POS.y, 0);
				to   = centerPos + new Vector3(0, UP_TO_POS.y, 0);
			}
			else
			{
				from = centerPos + new Vector3(0, DOWN_FROM_POS.y, 0);
				to   = centerPos + new Vector3(0, DOWN_TO_POS.y, 0);
			}
			// A late effect starts sliding at once with delay 0, while its labels still keep one
			// eighth of the move delay.
			node_script.SetBufText(isPlayer1, isSkip, config, from, to,
			                       (isLateEff == false) ? config.MoveDelay * timeRate : 0.0f, timeRate);
		}

		return true;
    }
		#endregion

	#region -- pribate functions

    /// <summary>
    /// 表示位置を算出.
    /// </summary>
    private Vector3 GetPosCenter(bool isLeft)
    {
        // Shared by both CreateText overloads, so guard badges and stat labels line up on each
        // side.
        return (isLeft ? new Vector3(-156f, 0, 0) : new Vector3(170f, 0, 0));
    }

	/// <summary>
	/// テキストを追加する.
	/// </summary>
	private void AddText(ref GameObject node, int textIdx)
	{
		// Each label comes from m_TextPrefabs with a BattleEffectText added; its Init gets the
		// effect manager's GameObject and the callback name stored by Init.
		GameObject buf = GameObject.Instantiate(m_TextPrefabs) as GameObject;
		buf.name = "text_" + textIdx;
		buf.transform.parent = node.transform;
		buf.transform.localPosition = Vector3.zero;
		buf.transform.localScale	= Vector3.one;
		BattleEffectText bufTxt = buf.AddComponent<BattleEffectText>();
		bufTxt.Init(textIdx, m_EffectMng.gameObject, m_callAnimEndFunc);
	}

    #endregion

	/// <summary>
	/// Read-only snapshot of one timing set: eEnhance (also eUp) takes the UP_ fields, and eWeak
	/// (also eDown) takes the DOWN_ fields.
	/// </summary>
	public class TweenAnimConfig
	{
		/// 動作遅延時間.
		public float MoveDelay
		{
			get; private set;
		}
		/// 動作時間.
		public float MoveTime
		{
			get; private set;
		}
		/// フェードイン時間.
		public float FadeInTime
		{
			get; private set;
		}
		/// フェードアウト遅延時間.
		public float FadeOutDelay
		{
			get; private set;
		}
		/// フェードアウト時間.
		public float FadeOutTime
		{
			get; private set;
		}
		
		public TweenAnimConfig(BattleDefine.EBattleEnhanceTypeId type, BattleEffectTextCreator creator)
		{
			bool isUp = type == BattleDefine.EBattleEnhanceTypeId.eEnhance;
			MoveDelay = isUp ? creator.UP_TEXT_MOVE_DERAY_TIME : creator.DOWN_TXT_MOVE_DELAY;
			MoveTime = isUp ? creator.UP_TEXT_MOVE_TIME : creator.DOWN_TXT_MOVE_TIME;
			FadeInTime = isUp ? creator.UP_TEXT_FADE_IN_TIME : creator.DOWN_TXT_FADE_IN_TIME;
			FadeOutDelay = isUp ? creator.UP_TEXT_FADE_OUT_DERAY : creator.DOWN_TXT_FADE_OUT_DELAY;
			FadeOutTime = isUp ? creator.UP_TEXT_FADE_OUT_TIME : creator.DOWN_TXT_FADE_OUT_TIME;
		}
	}
}

public class BattleEffectTextNode : MonoBehaviour
{
	private bool isDestroy
	{
		get; set;
	}

	private BattleEffectText[] m_Text;

	public void SetBufText(bool isLeft, bool isQuick,
	                       BattleEffectTextCreator.TweenAnimConfig config,
	                       Vector3 from, Vector3 to,
	                       float delay, float timeRate)
	{
		// Each call adds a fresh TweenPosition that moves linearly from from to to.
		TweenPosition pos		= gameObject.AddComponent<TweenPosition>();
		pos.from = from;
		pos.to	 = to;
		pos.delay				= delay;
		// The delay arrives already scaled by the caller; only the duration is scaled here.
		pos.duration			= config.MoveTime * timeRate;
		pos.method				= UITweener.Method.Linear;

		// Reset and then Play(true) run the tween forward from its start.
		pos.Reset();	//アニメリセット
		pos.Play(true);	//アニメ再生
	}

	void Start()
	{
		// Labels are collected only once here, so labels added after Start are not tracked.
		m_Text = gameObject.GetComponentsInChildren<BattleEffectText>();
	}
	
	void Update()
	{
		// ANDs every label's isAnimEnd; with no labels the flag stays true and the node is
		// destroyed at once.
		isDestroy = true;
		foreach (var text in m_Text)
		{
			isDestroy &= text.isAnimEnd;
		}
		if (isDestroy)
		{
			Destroy(gameObject);
		}
	}
}

/// <summary>
/// アニメを再生する.
/// </summary>
public class MultipleAnimeCtrl : MonoBehaviour
{
    //キュー終了
    public System.Action	DidEnd;

	private List<Animation>	m_AnimList = new List<Animation>();

	/// アニメ状態.
	enum EState
	{
		Init,
		Stop,
		Play,
	}
	/// <summary>
	/// Holds Init, the default, until Awake calls Stop; a Play made before then is only reserved.
	/// </summary>
	private EState m_State;
	
	/// アニメ予約.
	[SerializeField]
	private EState m_Reserve = EState.Stop;
	private float m_reserveStartTime;
	private float m_reserveEndTime;

    /// <summary>
    /// Gets a value indicating whether this instance is anim.
    /// </summary>
    /// <value><c>true</c> if this instance is anim; otherwise, <c>false</c>.</value>
	public bool isAnim
	{
		get { return (m_State == EState.Play); }
	}

    /// <summary>
    /// Gets or sets a value indicating whether this instance is timer.
	/// </summary>
	/// <value><c>true</c> if this instance is timer; otherwise, <c>false</c>.</value>
	private bool isTimer
	{
		get; set;
	}

    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
        //単体アニメーション登録
		Animation buf = GetComponent<Animation>();
		if (buf != null)
		{
			m_AnimList.Add(buf);
		}

        //マルチアニメーション登録
		Animation[] bufArr = GetComponentsInChildren<Animation>();
		foreach (var animation in bufArr)
		{
			m_AnimList.Add(animation);
		}

		Stop();
	}

    /// <summary>
    /// Stop this instance.
    /// </summary>
    public void Stop()
    {
        foreach (var animation in m_AnimList)
        {
            animation.Stop();
        }
        m_State = EState.Stop;

        // Cleared before the call, so each callback fires at most once, and a handler may assign a
        // new DidEnd or call Stop without re-running itself.
        var didEnd = this.DidEnd;
        this.DidEnd = null;
        if (didEnd != null)
        {
            didEnd();
        }
    }

    /// <summary>
    /// Play the specified startTime and endTime.
    /// </summary>
    /// <param name="startTime">Start time.</param>
    /// <param name="endTime">End time.</param>
    public void Play(float startTime = 0f, float endTime = -1f)
    {
		if (m_State == EState.Init)
		{
			m_Reserve = EState.Play;
			m_reserveStartTime = startTime;
			m_reserveEndTime = endTime;
			return;
		}

        foreach (var animation in m_AnimList)
        {
            animation.Play();
		    foreach (AnimationState state in animation)
		    {
		        // Every clip state of each Animation jumps to startTime.
		        animation[state.name].time = startTime;
		    }
        }

		m_State = EState.Play;

		// A positive span starts a timer that stops everything when it runs out; with the default
		// endTime of -1 the span is negative, so playback runs until no Animation is playing and
		// Update stops it. For example, Play(0.5, 2) stops after 1.5 s.
		float time = endTime - startTime;
		isTimer = time > 0f;
        if (isTimer)
        {
            // Stopping by name cancels a pending timer from an earlier Play, so only the newest
            // span counts.
            StopCoroutine("AnimWaitTimer");
            StartCoroutine("AnimWaitTimer", time);
        }
	}

    /// <summary>
    /// Animes the wait timer.
    /// </summary>
	/// <returns>The wait timer.</returns>
	/// <param name="animTime">Animes time.</param>
	private System.Collections.IEnumerator AnimWaitTimer(float animTime)
	{
		// Disabling the component pauses Update so its end check cannot stop playback early; the
		// coroutine itself keeps running while the component is disabled.
		this.enabled = false;
		yield return new WaitForSeconds(animTime);
		this.enabled = true;
		Stop();
	}

    /// <summary>
    /// Determines whether this instance is playing.
    /// </summary>
    /// <returns><c>true</c> if this instance is playing; otherwise, <c>false</c>.</returns>
	private bool IsPlaying()
	{
		bool isPlay = false;
		foreach (var animation in m_AnimList)
		{
			// True if any single Animation is still playing.
			isPlay |= animation.isPlaying;
		}
		return isPlay;
	}

    /// <summary>
    /// FU関数.
    /// </summary>
	void Start()
    {
	}

    /// <summary>
    /// FU関数.
    /// </summary>
    void Update()
    {
		if(m_Reserve == EState.Play)
		{
			// The reservation is cleared first so it is replayed only once.
			m_Reserve = EState.Stop;
			Play(m_reserveStartTime, m_reserveEndTime);
		} 
		else if (m_State == EState.Play && !IsPlaying())
		{
			Stop();
		}
	}

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    void OnDestroy()
	{
		// Drops the callback without firing it, unlike Stop.
		m_AnimList.Clear();
        this.DidEnd = null;
    }
}
/// <summary>
/// 防御エフェクト.
/// </summary>
public class CBEffect2DGuard : ICBEffect2D
{
    /// <summary>
    /// 表示設定.
    /// </summary>
    /// <returns></returns>
    protected override IEnumerator AnimSet(bool isSkip)
    {
        // The wait is the largest delay plus duration over all tweens; for example, 0.4+0 and
        // 0.3+0.2 give 0.5 s.
        float time = 0f;
        //自分自身のチェック
        UITweener[] twlist = GetComponents<UITweener>();
        if (twlist != null)
        {
            foreach (var tw in twlist)
            {
                var sum = tw.duration + tw.delay;
                if (sum > time)
                {
                    time = sum;
                }
            }
        }

        //子要素のチェック
        twlist = GetComponentsInChildren<UITweener>();
        if (twlist != null)
        {
            foreach (var tw in twlist)
            {
                var sum = tw.duration + tw.delay;
                if (sum > time)
                {
                    time = sum;
                }
            }
        }

        //アニメーション終了を待機
        yield return new WaitForSeconds(time);

        AnimEnd();
    }

    /// <summary>
    /// FU関数.
    /// </summary>
    void Start()
    {
    }

    /// <summary>
    /// FU関数.
    /// </summary>
    void Update()
    {
    }
}

    /// <summary>
    /// 2D演出.
    /// </summary>
public abstract class ICBEffect2D : MonoBehaviour
{
    /// <summary>
    /// 終了時通知関数.
    /// </summary>
    public System.Action DidEnd;

    private bool m_isStart;
    /// <summary>
    /// Kept so Play can stop an earlier run before starting a new one, leaving one wait active.
    /// </summary>
    private Coroutine m_AnimCoroutine;

    /// <summary>
    /// 表示アニメ.
    /// </summary>
    /// <returns></returns>
    abstract protected IEnumerator AnimSet(bool isSkip);

    /// <summary>
    /// パーツ.
    /// </summary>
    protected Dictionary<string, UISprite> Sprites = new Dictionary<string, UISprite>();

    /// <summary>
    /// Gets a value indicating whether this instance is anim.
    /// </summary>
    /// <value><c>true</c> if this instance is anim; otherwise, <c>false</c>.</value>
    public bool isAnim
    {
        get { return m_isStart; }
        private set { m_isStart = value; }
    }

    /// 防御側フラグ.
    protected bool isLeft
    {
        get;
        private set;
    }

    /// <summary>
    /// 初期化する.
    /// </summary>
    public virtual void Init(BattleDefine.EEffect2DType type, bool left)
    {
        this.isLeft = left;

        // Sprites are keyed by GameObject name; when names repeat, the first sprite found is kept.
        var sprites = this.GetComponentsInChildren<UISprite>();
        if (sprites != null)
        {
            foreach (var sp in sprites)
            {
                if (!Sprites.ContainsKey(sp.gameObject.name))
                {
                    Sprites.Add(sp.gameObject.name, sp);
                }
            }

            switch (type)
            {
                // Requires a child sprite named "Enhance_Text", or the lookup throws
                // KeyNotFoundException; GUARD sets its sprite, and any other type hides it.
                case BattleDefine.EEffect2DType.GUARD: Sprites["Enhance_Text"].spriteName = "GUARD"; break;
                default: Sprites["Enhance_Text"].enabled = false; break;
            }
            // Resizes the sprite to its native pixel size.
            Sprites["Enhance_Text"].MakePixelPerfect();
        }
    }

    /// <summary>
    /// 再生.
    /// </summary>
    public void Play(bool isSkip)
    {
        this.isAnim = true;
        if (m_AnimCoroutine != null)
        {
            this.StopCoroutine(m_AnimCoroutine);
        }
        m_AnimCoroutine = this.StartCoroutine(this.AnimSet(isSkip));
    }

    /// <summary>
    /// アニメ終了.
    /// </summary>
    protected void AnimEnd()
    {
        this.isAnim = false;
        // The same once-only pattern as MultipleAnimeCtrl.Stop: the field is cleared before the
        // callback is invoked.
        var didEnd = this.DidEnd;
        this.DidEnd = null;
        if (didEnd != null)
        {
            didEnd();
        }
    }

    /// FU関数.
    void OnDestroy()
    {
        this.DidEnd = null;
        this.StopCoroutine("AnimSet");
    }

    /// FU関数.
    void Awake()
    {

    }

    /// FU関数.
    void Start()
    {
    }

    /// FU関数.
    void Update()
    {
    }

}
