using UnityEngine;

/// <summary>
/// HP and MP gauge of a fighter in the card battle. A new value first waits its delay, then the
/// bar slides to it; the swap flash (HP and MP exchanging) lights the gauge for FlushDelay
/// seconds. Quick (skip) mode halves every time.
/// </summary>
public class CBUIHealthGage : MonoBehaviour
{
	private const float ANIM_TIME = 0.5f;
	private const float QUICK_RATE = 0.5f;
	private const float FLUSH_TIME = 0.3f;

	[SerializeField] private UISprite m_HpBar;
	[SerializeField] private UISprite m_MpBar;

	private class Bar
	{
		public float Now = 1f;
		public float From = 1f;
		public float To = 1f;
		public float Delay;
		public float Time;
		public float AnimTime;
		public bool IsMove;
	}

	private Bar m_Hp = new Bar();
	private Bar m_Mp = new Bar();
	private float m_FlushRest;

	/// <summary>Seconds the swap flash lasts.</summary>
	public float FlushDelay
	{
		get { return FLUSH_TIME; }
	}

	/// <summary>A bar is waiting or moving.</summary>
	public bool isAnim
	{
		get { return m_Hp.IsMove || m_Mp.IsMove; }
	}

	/// <summary>A bar is still in the delay before it moves.</summary>
	public bool isDelay
	{
		get { return ( m_Hp.IsMove && m_Hp.Delay > 0f ) || ( m_Mp.IsMove && m_Mp.Delay > 0f ); }
	}

	/// <summary>
	/// ratio: HP left (0..1). isAnim false sets the bar at once after the delay.
	/// </summary>
	public void SetHp( bool isQuick, float ratio, float delay, bool isAnim )
	{
		Set( m_Hp, isQuick, ratio, delay, isAnim );
	}

	public void SetMp( bool isQuick, float ratio, float delay, bool isAnim )
	{
		Set( m_Mp, isQuick, ratio, delay, isAnim );
	}

	public void PlaySwapFlush( bool isQuick )
	{
		m_FlushRest = isQuick ? FLUSH_TIME * QUICK_RATE : FLUSH_TIME;
	}

	private void Set( Bar bar, bool isQuick, float ratio, float delay, bool isAnim )
	{
		float rate		= isQuick ? QUICK_RATE : 1f;
		bar.From		= bar.Now;
		bar.To			= Mathf.Clamp01( ratio );
		bar.Delay		= delay * rate;
		bar.Time		= 0f;
		bar.AnimTime	= isAnim ? ANIM_TIME * rate : 0f;
		bar.IsMove		= true;
	}

	private void Update()
	{
		float dt = AppMng.DeltaTime;
		Step( m_Hp, m_HpBar, dt );
		Step( m_Mp, m_MpBar, dt );
		if( m_FlushRest > 0f )
		{
			m_FlushRest -= dt;
		}
	}

	private static void Step( Bar bar, UISprite sprite, float dt )
	{
		if( !bar.IsMove )
		{
			return;
		}
		if( bar.Delay > 0f )
		{
			bar.Delay -= dt;
			return;
		}
		bar.Time += dt;
		float rate = ( bar.AnimTime <= 0f ) ? 1f : Mathf.Clamp01( bar.Time / bar.AnimTime );
		bar.Now = Mathf.Lerp( bar.From, bar.To, rate );
		if( rate >= 1f )
		{
			bar.IsMove = false;
		}
		if( sprite != null )
		{
			sprite.fillAmount = bar.Now;
		}
	}
}
