/*
 * Animates one banner slot sliding sideways by cropping its texture's UV rect and shrinking its
 * scale while a timer runs. Awake records the resting scale and position and picks an update
 * function from which neighbours are set. A slot with no _next uses the from-left variant, one
 * with no _prev the from-right variant, and any other slot the middle one. MoveNext and MovePrev
 * restart the slide coroutine and can pass the move along the neighbour chain. Colliders are
 * turned off during a slide and restored afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIHuntBannerScroll: IRevolverAction
{
	[SerializeField] private UIHuntBannerScroll _next;
	[SerializeField] private UIHuntBannerScroll _prev;

	[SerializeField] private UITexture m_Texture;
	private UITexture mTexture
	{
		get
		{
			if( m_Texture == null )
			{
				m_Texture = GetComponent<UITexture>();
			}
			return m_Texture;
		}
	}
	private Action<float, int> UpdateFunc;

	private Timer m_Timer = new Timer();
	private Coroutine m_ScrollRoutine;

	private Vector3 m_Scale = Vector3.one;
	private Vector3 m_Position = Vector3.one;

	public void SetTexture( Texture2D source, bool display )
	{
		mTexture.mainTexture = source;
		mTexture.enabled = display;
	}

	public override void MoveNext( float time, bool recusive = false )
	{
		// Stops the running slide and puts the colliders back first, so a new move does
		// not start from a half-disabled state.
		if( m_ScrollRoutine != null )
		{
			StopCoroutine( m_ScrollRoutine );
		}
		UndoCollider();
		m_ScrollRoutine = StartCoroutine( MoveScroll( time, 1 ) );
		if( _next != null && recusive )
		{
			_next.MoveNext( time, recusive );
		}
	}

	public override void MovePrev( float time, bool recusive = false )
	{
		if( m_ScrollRoutine != null )
		{
			StopCoroutine( m_ScrollRoutine );
		}
		UndoCollider();
		m_ScrollRoutine = StartCoroutine( MoveScroll( time, -1 ) );
		if( _prev != null && recusive )
		{
			_prev.MovePrev( time, recusive );
		}
	}

	private IEnumerator MoveScroll( float waitTime, int dir )
	{
		SaveCollider();
		DisableCollider();
		
		m_Timer.Set( waitTime );
		while( !m_Timer.End )
		{
			// For the middle variant with ratio 0.25 and dir 1, the UV rect starts at 0.25 and is
			// 0.75 wide, and the scale x is 0.75 of rest. The slot shifts left by 0.125 of the
			// resting width, so its left edge stays where it was.
			UpdateFunc( m_Timer.PastRate, dir );
			m_Timer.Update();
			yield return 0;
		}
		// The final call with ratio 0 restores the full UV rect, scale and position for the middle
		// variant and hides the edge variants.
		UpdateFunc( 0f, dir );
		UndoCollider();
	}

	private void UpdateScroll( float ratio, int dir )
	{
		if( _next == null || _prev == null )
		{
			mTexture.enabled = 0 < ratio;
		}

		float width = 1f - ratio;
		float left = (0 < dir) ? ratio : 0f;
		float restWidth = width;

		UnityEngine.Rect uv = new UnityEngine.Rect( left, 0f, restWidth, 1f );
		mTexture.uvRect = uv;
		mTexture.transform.localScale = new Vector3( m_Scale.x * width , m_Scale.y, 1f);
		mTexture.transform.localPosition = new Vector3( m_Position.x - ratio * ( dir * m_Scale.x * 0.5f ), m_Position.y, m_Position.z );
	}
	private void UpdateScrollFromLeft( float ratio, int dir )
	{
		// Shown only while moving backward; with ratio 0.25 it shows the rightmost quarter of the
		// image (UV from 0.75) at a quarter of the width, shifted right by an eighth of it.
		mTexture.enabled = dir < 0 && 0f < ratio;
		if( !mTexture.enabled )
		{
			return;
		}

		float width = 1f - ratio;
		float left = width;
		float restWidth = ratio;

		UnityEngine.Rect uv = new UnityEngine.Rect( left, 0f, restWidth, 1f );
		mTexture.uvRect = uv;
		mTexture.transform.localScale = new Vector3( m_Scale.x * ratio , m_Scale.y, 1f);
		mTexture.transform.localPosition = new Vector3( m_Position.x + ratio * (m_Scale.x * 0.5f), m_Position.y, m_Position.z );
	}
	private void UpdateScrollFromRight( float ratio, int dir )
	{
		// Mirror of the from-left variant: shown only for forward moves, using the leftmost ratio
		// of the image and shifted left by half the revealed width.
		mTexture.enabled = 0 < dir && 0f < ratio;
		if( !mTexture.enabled )
		{
			return;
		}
		float left = 0f;
		float restWidth = ratio;

		UnityEngine.Rect uv = new UnityEngine.Rect( left, 0f, restWidth, 1f );
		mTexture.uvRect = uv;
		mTexture.transform.localScale = new Vector3( m_Scale.x * ratio , m_Scale.y, 1f);
		mTexture.transform.localPosition = new Vector3( m_Position.x - ratio * (m_Scale.x * 0.5f), m_Position.y, m_Position.z );
	}

	private void Awake()
	{
		m_Scale = transform.localScale;
		m_Position = transform.localPosition;
		if( _next == null )
		{
			UpdateFunc = UpdateScrollFromLeft;
		}
		else if( _prev == null )
		{
			UpdateFunc = UpdateScrollFromRight;
		}
		else
		{
			UpdateFunc = UpdateScroll;
		}
	}

	private void Start ()
	{
	
	}
	
	private void Update ()
	{
	
	}
}
