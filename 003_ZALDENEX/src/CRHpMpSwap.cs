/*
 * Reaction that flips the card to swap its HP and MP. The object spins 180 degrees while the level
 * panel fades out. A rotated copy of the old face then fades over 1 s as the level returns. The
 * side's gauge flashes and animates to the swapped ratios. Init finds that gauge in the scene at
 * Awake.
 */
using UnityEngine;
using System.Collections;

public class CRHpMpSwap : ICardReaction
{
	//=================================================================================
	//定数
	//=================================================================================
	private const float _GageDelayN		= 0.325f;
	/// <summary>
	/// Quick mode shortens the gauge delay: 0.325 * 0.875 = 0.284375 s.
	/// </summary>
	private const float _GageDelayQRate	= 0.875f;
	
	[SerializeField]
	private UISprite m_MainObj;
	[SerializeField]
	private UISprite m_DefeatObj;
	[SerializeField]
	private UIPanel	 m_Level;
	
	private CBUIHealthGage m_Gage;
	protected override IEnumerator SetAnim( bool isQuick, float delay = 0, params object[] args )
	{
		if( delay > 0f )
		{
			yield return new WaitForSeconds( delay );
		}
		BattleCardInfo info		= (BattleCardInfo)args[0];
		BattleLogData res		= (BattleLogData)args[1];

		// The defeat sprite copies the current face so it can stand in for the old image after the
		// flip.
		m_DefeatObj.atlas		= m_MainObj.atlas;
		m_DefeatObj.spriteName	= m_MainObj.spriteName;
		m_DefeatObj.enabled		= true;
		m_DefeatObj.alpha		= 1f;

		TweenRotation rot	= gameObject.AddComponent<TweenRotation>();
		rot.from			= Vector3.zero;
		// Left-side cards spin by -180 degrees and right-side cards by 180 degrees, over 0.25 s.
		rot.to				= new Vector3( 0f, 0f, (m_Dir == EDir.Left)?-180f:180f );
		rot.ignoreTimeScale	= true;
		rot.method = UITweener.Method.EaseIn;
		rot.duration		= 0.25f;
		rot.callWhenFinished = string.Empty;

		TweenAlpha alp		= m_Level.gameObject.AddComponent<TweenAlpha>();
		alp.from			= 1f;
		alp.to				= 0f;
		alp.ignoreTimeScale	= true;
		alp.duration		= 0.125f;
		
		yield return new WaitForSeconds(rot.duration);
		Destroy( rot );
		transform.eulerAngles = Vector3.zero;

		// Once the object's rotation is reset, the copy is turned 180 degrees. It then still looks
		// like the flipped face while it fades out.
		m_DefeatObj.transform.eulerAngles = new Vector3(0f, 0f, 180f);
		m_DefeatObj.enabled = true;

		TweenAlpha defeatAlp	= m_DefeatObj.gameObject.AddComponent<TweenAlpha>();
		defeatAlp.from			= 1f;
		defeatAlp.to			= 0f;
		defeatAlp.ignoreTimeScale= true;
		defeatAlp.duration		= 1f;
		defeatAlp.Play( true );
		// The same alpha tween is reversed so the level panel fades back in.
		alp.from				= 0f;
		alp.to					= 1f;
        alp.enabled = true;
		alp.Reset();
        
		// Gage回復
        m_Gage.PlaySwapFlush( isQuick : isQuick );
		// args[1] may be null. In that case the gauges only flash and keep their values. args[0]
		// must be a BattleCardInfo.
		if( res != null )
		{
			info.SwapHealth( res.Card_Target );
			// 現在は消えてから回復いくので、回復時間を軽減させる
			m_Gage.SetHp( isQuick, info.HPRatio, m_Gage.FlushDelay + ((isQuick)?_GageDelayN*_GageDelayQRate:_GageDelayN), false);
			m_Gage.SetMp( isQuick, info.MPRatio, m_Gage.FlushDelay + ((isQuick)?_GageDelayN*_GageDelayQRate:_GageDelayN), false);
		}
		
		yield return new WaitForSeconds( defeatAlp.duration );
		
		Destroy( defeatAlp );
		Destroy( alp );

		// Resets the copy to upright and invisible and restores the level panel, ready for the
		// next swap.
		m_DefeatObj.transform.eulerAngles = Vector3.zero;
		m_DefeatObj.enabled = true;
		m_DefeatObj.alpha = 0f;
		m_Level.alpha = 1f;
		AnimEnd();
	}
	protected override void Init()
	{
		base.Init();
		// If the scene has no gauge root, m_Gage stays null.
		var gageRoot = FindObjectOfType<CBUIGageRoot>();
		if( gageRoot != null )
		{
			m_Gage = gageRoot.GetGage( m_Dir == EDir.Left );
		}
	}
	private void Start () {
	
	}
	private void Update () {
	
	}
}
