/*
 * Fades a card in and out through TweenAlpha and TweenPosition components that Init adds to this
 * object. Init must run before StartAppear or StartHide. Each start sets isAlpha. When the alpha
 * tween finishes, its callWhenFinished message reaches OnAlphaTweenEnd, which clears isAlpha and
 * sets isWait; only Init clears isWait again.
 */
using UnityEngine;

//カードのフェードアニメ管理のクラス
public class CBUICardFeed : MonoBehaviour
{
	public const float NormalDuration = 0.5f; //フェードの通常時間.
	public const float QuickDuration = 0.25f; //フェードの早送り時間.

	//フェード計算のクラス.
	private TweenAlpha m_Alpha;
	//移動計算のクラス.
	private TweenPosition m_Pos;

    enum EPos
    {
        Left,
        Right,
    };
    [SerializeField]
    private EPos m_CardPos;

	/// <summary>フェードの処理が行われているかどうか.</summary>
    public bool isAlpha { get; private set; }
    /// <summary>ウェイトモード中かどうか.</summary>
    public bool isWait { get; private set; }


    private bool isLeft {
        get {
            return m_CardPos == EPos.Left;
        }
    }
	/// <summary>フェードの通常時間.</summary>
	private float DefaultDuration { get { return 0.3f; } }

	/// <summary>フェード初期化.</summary>
	/// <param name="isDefaultDraw">初期フェードの状態で最初に見えているかどうか.</param>
	public void Init(bool isDefaultDraw = true)
	{
		m_Alpha = gameObject.AddComponent<TweenAlpha>();
		// from and to are equal, so the first reset only fixes the starting visibility and shows
		// no visible fade.
		m_Alpha.from = isDefaultDraw ? 1f : 0f;
		m_Alpha.to = isDefaultDraw ? 1f : 0f;
		m_Alpha.duration = DefaultDuration;
		m_Alpha.ignoreTimeScale = false;
		m_Alpha.enabled = false;
		m_Alpha.Reset();
		m_Alpha.eventReceiver = this.gameObject;
		m_Alpha.callWhenFinished = "OnAlphaTweenEnd";

		Vector3 pos = transform.localPosition;
		m_Pos = gameObject.AddComponent<TweenPosition>();
		m_Pos.enabled = false;
		m_Pos.from = pos;
		m_Pos.to = pos;
		m_Pos.duration = DefaultDuration;
		m_Pos.style = UITweener.Style.Once;
		m_Pos.method = UITweener.Method.Linear;
		m_Pos.ignoreTimeScale = false;
		m_Pos.Reset();

		isAlpha = false;
		isWait = false;
	}

	/// <summary>カード出現のフェードを呼ばれた時だけ開始する.</summary>
	/// <param name="isAppear">早送りかどうか.</param>
	public void StartAppear(bool isAppear, bool isMove = false)
	{
		// The appear fade starts at an alpha of 0.25 and rises to 1.
		m_Alpha.from = QuickDuration;
		m_Alpha.to = 1f;
		// Both branches give 0.3 * 0.5 = 0.15 seconds.
		m_Alpha.duration = DefaultDuration * (isAppear ? 0.5f : 0.5f);
		m_Alpha.method = UITweener.Method.Linear;
		m_Alpha.Reset();
		m_Alpha.Play(true);

		isAlpha = true;

		if (isMove == false) { return; }
		Vector3 pos = transform.localPosition;
        if (isLeft)
        {
            // The card slides from half its x scale off to its side toward the position it had at
            // Init; a scale of 200 starts the left card at x = -100.
            m_Pos.from = new Vector3(transform.localScale.x * 0.5f * -1f, pos.y, pos.z);
        }
        else
        {
            m_Pos.from = new Vector3(transform.localScale.x * 0.5f, pos.y, pos.z);
        }
		m_Pos.enabled = true;
		m_Pos.duration = m_Alpha.duration;
		m_Pos.Reset();
		m_Pos.Play(true);
	}

	/// <summary>カード消滅のフェードを呼ばれた時だけ開始する.</summary>
	/// <param name="isAppear">早送りかどうか.</param>
	public void StartHide(bool isAppear)
	{
		m_Alpha.from = 1f;
		m_Alpha.to = 0f;
		m_Alpha.method = UITweener.Method.EaseIn;
		// A quick hide takes 0.075 seconds, a normal one 0.15.
		m_Alpha.duration = DefaultDuration * (isAppear ? 0.25f : 0.5f);
		m_Alpha.Reset();
		m_Alpha.Play(true);

		isAlpha = true;
	}

	private void Start()
	{
		// Only this component is disabled; the tweens are separate components and keep running.
		this.enabled = false;
	}


	private void Update()
	{
	}

	public void OnAlphaTweenEnd()
	{
		isWait = true;
		isAlpha = false;
	}
}
