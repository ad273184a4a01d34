/*
 * Turns battle events into localized log lines shown in one scrolling UILabel. Each public method
 * picks a CARD_BATTLE_LOG key and fills in names or numbers. It then passes the text to AddTxt,
 * which splits it into lines, queues them in CBUILogAnim and marks the log as scrolling. Update
 * must be called every frame to step that animation. When the animation finishes, Update writes
 * its text to the label and clears the flag. Init must run first, because with no label found
 * every method returns without doing anything.
 */
using UnityEngine;

public class CBUIBattleLog
{
	private UILabel	m_UILabel;				//ログテキストオブジェクト
	private CBUILogAnim	m_LogAnim	= new CBUILogAnim();	//ログテキストアニメーションクラス
	/// <summary>
	/// True from the moment text is added until the animation reports that it has finished.
	/// </summary>
	private bool		m_isScroll	= false;
	
	public bool isScroll		{ get { return m_isScroll;		} }
	
	/// <summary>
	/// 初期化とメモリの確保
	/// </summary>
	public void Init()
	{
		// If the object is not found, the label stays unset and all later log calls do nothing.
		GameObject ui_go	= GameObject.Find("Log/Battle_LogWindow_Message");
		if( ui_go != null )		{ m_UILabel = ui_go.GetComponent<UILabel>(); }
		m_isScroll	= false;
		Clr();
	}
	
	public void Update()		{ scrollLogWindowMessage();			}	//ログウィンドウのスクロール
	
	//####################################################
	
	/// <summary>
	/// ログウィンドウのスクロール
	/// </summary>
	private void scrollLogWindowMessage()
	{
		if( m_UILabel == null )	{ return; }
		// Update returning true means the animation has finished, so its final text replaces the
		// label's and scrolling ends.
		if( m_LogAnim.Update( m_UILabel.transform ) == true )	{
			m_UILabel.text	= m_LogAnim.GetText();
			m_isScroll		= false;
		}
	}
	
	//ログの追加
	public void Atk ( string name )					{ AddTxt( string.Format( Localization.Localize("CARD_BATTLE_LOG_000"), name ) );	}
	/// <summary>
	/// Some keys are formatted with string.Format on the raw template, while others pass their
	/// arguments to Localize. The ability name loses its parentheses, and TrimEnd with an empty
	/// array trims trailing white space.
	/// </summary>
	public void Ability( string name, string magic ){ AddTxt(Localization.Localize("CARD_BATTLE_LOG_001", name, TextProcessing.RemoveParentheses(magic).TrimEnd(new char[]{})));  }
	public void Ability( AbilityInfo info, BattleDeckInfo player1, BattleDeckInfo player2, BattleDefine.EBattlePlayer user )
	{
		// Any user other than PLAYER_1 is treated as player 2.
		if( user == BattleDefine.EBattlePlayer.PLAYER_1 )	{ Ability( player1.FighterName, info.Name );	}
		else												{ Ability( player2.FighterName, info.Name );	}
	}
	
	/// <summary>
	/// isHpAtk chooses between the HP damage line (002) and the other damage line (010).
	/// </summary>
	public void Dmg		( string name, int val , bool isHpAtk ){ if ( isHpAtk ) AddTxt ( string.Format( Localization.Localize("CARD_BATTLE_LOG_002"), name, val ) );		else AddTxt ( string.Format( Localization.Localize("CARD_BATTLE_LOG_010"), name, val ) );		}
	public void Buf		( string name, BattleLogResultInfoBuf info )
	{
		// Writes one line per buff entry up to BufCount and skips entries whose text id is eNone;
		// isBuf picks a gain (003) or a loss (004).
		for (int i = 0; i < info.BufCount; i++) {
			BattleDefine.BufDetail detail = info.BufDetail[i];
			if (detail.TextId == BattleDefine.EBattleEnhanceTextId.eNone) continue;
			if ( info.isBuf ) AddTxt ( string.Format( Localization.Localize("CARD_BATTLE_LOG_003"), name, detail.Text, detail.Val ) );
			else			  AddTxt ( string.Format( Localization.Localize("CARD_BATTLE_LOG_004"), name, detail.Text, detail.Val ) );
		}
	}
	
	public void BufReset( string name,bool isBuf )		{ if ( isBuf ) AddTxt ( string.Format( Localization.Localize("CARD_BATTLE_LOG_005"), name ) );
														else AddTxt(string.Format(Localization.Localize("CARD_BATTLE_LOG_006"), name));		}
	/// <summary>
	/// The healed amount is the card's HP or MP difference, not a passed value.
	/// </summary>
	public void Heal	( string name, BattleLogCard card, bool isHP ){ if ( isHP ) AddTxt ( string.Format( Localization.Localize("CARD_BATTLE_LOG_007" ), name, card.GetDiffHP () ) );
														else AddTxt ( string.Format( Localization.Localize("CARD_BATTLE_LOG_031" ), name, card.GetDiffMP () ) );	}
	public void Drain	( string damageName, BattleLogCard drainCard, bool isHp )
	{
		if ( isHp ) AddTxt ( string.Format( Localization.Localize("CARD_BATTLE_LOG_008"), damageName, drainCard.GetDiffHP () ) );
		else		AddTxt ( string.Format( Localization.Localize("CARD_BATTLE_LOG_009"), damageName, drainCard.GetDiffMP () ) );
	}
	public void Death	( string damageName, int damageNum, bool isHP )
	{
		if( damageNum == 0 ){ AddTxt( Localization.Localize("CARD_BATTLE_LOG_020", damageName) );	}
		else if( isHP == true )		{ AddTxt( Localization.Localize("CARD_BATTLE_LOG_019", damageName) );	}
		else						{ Dmg( damageName, damageNum, false );							}
	}
	public void Reraise	( string name )				{ AddTxt ( string.Format( Localization.Localize("CARD_BATTLE_LOG_011"), name ) );	}
	public void Save(string name)						{ AddTxt(Localization.Localize("CARD_BATTLE_LOG_021", name));	}
	public void Avoid	( string attackName )		{ AddTxt ( string.Format( Localization.Localize("CARD_BATTLE_LOG_013"),  attackName ) );		}
	public void AbilityMiss()							{ AddTxt ( Localization.Localize("CARD_BATTLE_LOG_014") );											}
	public void Beat	( string name, bool isPlayer ){ if ( isPlayer ) AddTxt ( string.Format( Localization.Localize("CARD_BATTLE_LOG_016"),  name ) );
														else AddTxt ( string.Format( Localization.Localize("CARD_BATTLE_LOG_015"),  name ) );						}
	public void RepeatAttack( int count )				{ AddTxt ( Localization.Localize("CARD_BATTLE_LOG_023", count) );										}
	public void HpMpSwap( string cardName )				{ AddTxt ( Localization.Localize("CARD_BATTLE_LOG_024", cardName) );									}
	public void QuickAvoid()							{ AddTxt ( Localization.Localize("CARD_BATTLE_LOG_025") );												}
	public void Deform	( BattleCardInfo card )			{ AddTxt ( string.Format( Localization.Localize("CARD_BATTLE_LOG_026"), card.Name, card.Card.BaseCard.Name ) );	}
	public void PoisonAttack( string name )				{ AddTxt ( string.Format( Localization.Localize("CARD_BATTLE_LOG_027"), name ) );										}
	public void Pressure( string name, int rate )		{ AddTxt ( string.Format( Localization.Localize("CARD_BATTLE_LOG_028"), name, rate ) );									}
	public void PressureFaild( string name )			{ AddTxt ( string.Format( Localization.Localize("CARD_BATTLE_LOG_030"), name ) );										}
	public void Tolerance( BattleCardInfo card, AntiAttributeInfo newInfo )
	{
		// Writes one line for each resistance name that differs from newInfo; an empty list adds
		// nothing.
		string[] am = card.AntiAttribute.DiffNameList ( newInfo );
		for ( int i = 0; i < am.Length; ++i ) AddTxt ( string.Format( Localization.Localize("CARD_BATTLE_LOG_029"), card.Name, am[i] ) );
		if ( am.Length > 0 ) return;
	}
	public void PreventAction( string name )			{ AddTxt ( string.Format( Localization.Localize("CARD_BATTLE_LOG_032"), name ) );	}
	/// <summary>
	/// Shows the same key, 014, as AbilityMiss.
	/// </summary>
	public void PredatorFaild()							{ AddTxt ( string.Format( Localization.Localize("CARD_BATTLE_LOG_014") ) );	}
	public void PredatorSuccess()						{ AddTxt ( string.Format( Localization.Localize("CARD_BATTLE_LOG_036") ) );	}
	public void Confuse( string name )					{ AddTxt ( string.Format( Localization.Localize("CARD_BATTLE_LOG_034"), name ) );		}
	public void ConfuseAttack( string name )			{ AddTxt ( string.Format( Localization.Localize("CARD_BATTLE_LOG_035"), name ) );		}
	public void RemainingCountZero( bool isHp )			{ string name = string.Empty;
														  // The ability name is looked up by a fixed id chosen
														  // by isHp, then cleaned the same way as in Ability.
														  if ( isHp ) name = LocalizeName.AbilityName ( 805306441 );
														  else		  name = LocalizeName.AbilityName ( 805306471 );
														  AddTxt ( string.Format( Localization.Localize("CARD_BATTLE_LOG_033"), TextProcessing.RemoveParentheses(name).TrimEnd(new char[]{}) ) ); }
	public void TurnOver()								{ AddTxt ( Localization.Localize("CARD_BATTLE_LOG_022") );											 }
	public void Win()									{ AddTxt ( Localization.Localize("CARD_BATTLE_LOG_017") );											 }
	public void Lose ()									{ AddTxt ( Localization.Localize("CARD_BATTLE_LOG_018") );											 }
	
	/// <summary>
	/// テキストを全削除
	/// </summary>
	public void Clr()
	{
		if( m_UILabel == null )	{ return; }
		// Empties only the label; lines already queued in m_LogAnim are kept.
		m_UILabel.text	= string.Empty;
	}
	
	/// <summary>
	/// テキストを追加
	/// </summary>
	private void AddTxt( string addTxt )
	{
		if( m_UILabel == null )	{ return; }
		
		// The scroll flag is set before splitting, so it becomes true even if no line ends up
		// accepted.
		m_isScroll	= true;
		string[] strDevide	= addTxt.Split( '\n' );
		// Lines wider than the label are split further, so one message can become several log
		// lines.
		strDevide			= m_UILabel.LavelDevideByWidth( strDevide );
		int cnt				= 0;
		// Only lines the animation accepts are counted, and the label is refreshed only when at
		// least one was accepted.
		foreach( string _str in strDevide ){ if( m_LogAnim.Add( _str ) == true ){ cnt++; } }
		if( cnt > 0 ){	m_UILabel.text	= m_LogAnim.GetText();	}
	}
}
