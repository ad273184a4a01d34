using System;
using UnityEngine;

/// <summary>
/// Login bonus screen of the title: the first-login card, then the day's bonus. The controller
/// polls PressBtn (OK goes on, Present opens the bonus web page) and resets it with BtnReset.
/// </summary>
public class TUILoginBonus : MCView
{
	public enum EPressBtn
	{
		eNone,
		ePresent,
		eOK,
	}

	public EPressBtn PressBtn { get; private set; }

	private GameObject m_CardRoot;
	private GameObject m_BonusRoot;

	/// <summary>
	/// Builds the screen (both parts hidden) and calls didReady when it can be shown.
	/// </summary>
	public void Init( Action didReady )
	{
		InitInternalLabel();
		InitInternalSprite();
		InitInternalButton();
		Transform card = transform.Find( "Card" );
		Transform bonus = transform.Find( "Bonus" );
		m_CardRoot	= ( card != null ) ? card.gameObject : null;
		m_BonusRoot	= ( bonus != null ) ? bonus.gameObject : null;
		SetActive( m_CardRoot, false );
		SetActive( m_BonusRoot, false );
		PressBtn = EPressBtn.eNone;
		if( didReady != null )
		{
			didReady();
		}
	}

	/// <summary>The card given on the first login.</summary>
	public void DispCard()
	{
		SetActive( m_CardRoot, true );
		SetActive( m_BonusRoot, false );
		SetLabel( "Label_Card", LocalizeName.CardName( GameMng.Inst.PlayerInfo.Present.GetLoginCardTemplateID() ) );
	}

	/// <summary>The bonus of today's login day.</summary>
	public void DispBonus()
	{
		SetActive( m_CardRoot, false );
		SetActive( m_BonusRoot, true );
		SetLabel( "Label_Day", GameMng.Inst.PlayerInfo.Present.GetLoginBonusDay().ToString() );
	}

	public void BtnReset()
	{
		PressBtn = EPressBtn.eNone;
	}

	private void Btn_Present()
	{
		PressBtn = EPressBtn.ePresent;
	}

	private void Btn_OK()
	{
		PressBtn = EPressBtn.eOK;
	}

	private void SetLabel( string name, string text )
	{
		UILabel label;
		if( Labels.TryGetValue( name, out label ) )
		{
			label.text = text;
		}
	}

	private static void SetActive( GameObject obj, bool active )
	{
		if( obj != null )
		{
			obj.SetActive( active );
		}
	}
}
