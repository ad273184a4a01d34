/*
 * Paging control: Init shows only the prev or next button, and a click raises DidClick.
 */
using UnityEngine;
using System;

public class QUIListMove : MCView
{
	public enum EType
	{
		Prev,
		Next,
	}

	public Action DidClick;
	
	[SerializeField]
	private UIButton _BtnPrev;
	
	[SerializeField]
	private UIButton _BtnNext;
	
	public void Init( EType type, int list_par_index )
	{
		switch( type )
		{
			// Compared by ordinal order, __prev sorts before and zzzz_next after the No, _, exec_,
			// uncheck_ and zzz_ names of list items.
			case EType.Prev:	gameObject.name = "__prev";	break;
			case EType.Next:	gameObject.name = "zzzz_next";	break;
		}

		_BtnPrev.gameObject.SetActive( type == EType.Prev );
		_BtnNext.gameObject.SetActive( type == EType.Next );
		
		enabled = false;
	}
	
	void Start()
	{
		
	}
	
	void Update()
	{
		
	}
	
	private void onClick()
	{
		if( DidClick != null ){ DidClick(); }
	}
}
