/*
 * Shows up to two newly gained ability names in a panel that slides in from 50 units to the left
 * while fading in over 0.4 seconds. Init configures the TweenPosition and TweenAlpha already on
 * the object and leaves them disabled. It also moves the panel to its start position, clears both
 * labels and hides it. Play then activates the panel, fills the names and restarts both tweens, so
 * Init must run first.
 */
using UnityEngine;

public class ZMRUINewAbility : MCView
{
	private const int	MAX_SHOW_ABILITY_COUNT	= 2;

	private TweenPosition	m_Tp	= null;
	private TweenAlpha		m_Ta	= null;


	/// <summary>
	/// Init.
	/// </summary>
	public void Init()
	{
		InitInternalLabel(false);

		Vector3	strtLocalPos	= base.transform.localPosition;
		Vector3	endLocalPos		= strtLocalPos;
		strtLocalPos.x			-= 50;
		
		// GetComponent only finds tweens already on the object and does not add them.
		this.m_Tp				= base.gameObject.GetComponent< TweenPosition >();
		this.m_Tp.from			= strtLocalPos;
		this.m_Tp.to			= endLocalPos;
		this.m_Tp.duration		= 0.4f;
		this.m_Tp.method		= UITweener.Method.EaseIn;
		this.m_Tp.eventReceiver	= base.gameObject;
		// Stays disabled so the tween does not run until Play enables it.
		this.m_Tp.enabled		= false;

		this.m_Ta				= base.gameObject.GetComponent< TweenAlpha >();
		this.m_Ta.from			= 0f;
		this.m_Ta.to			= 1f;
		this.m_Ta.duration		= 0.4f;
		this.m_Ta.method		= UITweener.Method.EaseIn;
		this.m_Ta.eventReceiver	= base.gameObject;
		this.m_Ta.enabled		= false;

		base.transform.localPosition = strtLocalPos;

		Labels["Label_NewAbilityName_1"].text = string.Empty;
		Labels["Label_NewAbilityName_2"].text = string.Empty;

		base.gameObject.SetActive( false );
	}


	/// <summary>
	/// Play.
	/// </summary>
	public void Play( CardAbilityInfo info )
	{
		base.gameObject.SetActive( true );

		SetAbility( info );

		this.m_Tp.enabled = true;
		this.m_Tp.Reset();
		this.m_Tp.Play( true );
		this.m_Ta.enabled = true;
		this.m_Ta.Reset();
		this.m_Ta.Play( true );
	}


	/// <summary>
	/// Set.
	/// </summary>
	private void SetAbility( CardAbilityInfo info )
	{
		// A null info, or one reporting no abilities, writes "not found" to both labels.
		if ( null == info )
		{
			Labels["Label_NewAbilityName_1"].text = "not found";
			Labels["Label_NewAbilityName_2"].text = "not found";
			return;
		}

		if ( info.GetAbilityNum() <= 0 )
		{
			Labels["Label_NewAbilityName_1"].text = "not found";
			Labels["Label_NewAbilityName_2"].text = "not found";
			return;
		}

		// With one ability only the first label is filled and the second keeps its earlier text,
		// which is empty after Init; abilities past the second are never shown.
		int maxAblility = Mathf.Min( info.GetAbilityNum(), MAX_SHOW_ABILITY_COUNT );
		
		Labels["Label_NewAbilityName_1"].SetLavelWithScaling( info.GetAbility( 0 ).Name );

		if ( maxAblility >= MAX_SHOW_ABILITY_COUNT )
		{
			Labels["Label_NewAbilityName_2"].SetLavelWithScaling( info.GetAbility( 1 ).Name );
		}
	}
}
