/*
 * Base for progress-text views that own a row index: InitIndex sets up the inner label and sprite
 * and stores the index, then SetPos moves the view 25 units lower per row, so index 2 lowers y by
 * 50.
 */
using System;
using UnityEngine;

public abstract class IUIFProgressText : MCView
{
	public bool IsInvalid { get{ return ( Index != -1 ); } }

	float _HeightInterval = -25;

	int m_Index = -1;
	public int Index { get{ return m_Index; } }
	
	protected void InitIndex( int index )
	{
		InitInternalLabel( false );	// 削るため サイズは25固定
		InitInternalSprite();
		m_Index = index;
	}
	
	public void SetPos()
	{
		transform.localPosition = new Vector3( transform.localPosition.x, transform.localPosition.y + Index*_HeightInterval, transform.localPosition.z );	// 基本の位置に対して
	}
	
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
