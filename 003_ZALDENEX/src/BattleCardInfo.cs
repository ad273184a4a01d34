/*----------------------------------------------------------------*/
//カードの情報格納.
/*----------------------------------------------------------------*/
using UnityEngine;
using ZALDENEX.Net;

//基礎情報.

/// <summary>
/// バトル時のカード情報
/// </summary>
public class BattleCardInfo
{
	/// <summary>
	/// This form leaves Card null and both maxima at 0, so the HP and MP setters clamp anything
	/// assigned later to 0.
	/// </summary>
	public BattleCardInfo() {}

	/// <summary>
	/// ctor
	/// </summary>
	/// <param name="card">カード情報</param>
	public BattleCardInfo( CardInfo card )
	{
		Card = card;
		
		// The maxima are stored before HP and MP are assigned because the setters clamp against
		// m_MaxHP and m_MaxMP; assigning HP first would clamp it against 0.
		m_MaxHP = Card.HP;
		m_MaxMP = Card.MP;
		
		HP = m_MaxHP;
		MP = m_MaxMP;
		
		// Battle stats start as copies of the card's values. Later changes go through the clamped
		// setters and only touch this object's fields.
		Attr = Card.BaseCard.Attr;
		Atk = Card.Atk;
		Def = Card.Def;
		Spd = Card.Spd;
		Int = Card.Int;
		
		m_MyName = card.BaseCard.Name;
	}

	/// <summary>
	/// The chained constructor first reads Attr, the name and fresh stats from the same CardInfo,
	/// and then the current battle values of other overwrite them. The maxima are copied before HP
	/// and MP so the copied values clamp against other's maxima, which can differ from the card's
	/// after SwapHealth.
	/// </summary>
	public BattleCardInfo( BattleCardInfo other )
		:this( other.Card )
	{
		m_MaxHP = other.m_MaxHP;
		m_MaxMP = other.m_MaxMP;

		HP = other.HP;
		MP = other.MP;
		
		Atk = other.Atk;
		Def = other.Def;
		Spd = other.Spd;
		Int = other.Int;
	}

	/// <summary>
	/// カードの情報
	/// </summary>
	public CardInfo Card { get; private set; }

	private int m_MaxHP;
	private int m_MaxMP;

	private int m_HP; // 現在のHP.
	public int HP // 現在のHP.
	{
		get{ return m_HP; }
		set
		{
			// The value is clamped to 0..m_MaxHP and the ratio is recomputed on every write; e.g.
			// with max 200, assigning 250 stores 200 and ratio 1.0, and assigning -30 stores 0 and
			// ratio 0.0.
			m_HP = Mathf.Clamp( value, 0, m_MaxHP );
			
			// HPゲージの最大値から見た現在値の比率.
			m_HPRatio = Mathf.Clamp( (float)HP / (float)m_MaxHP, 0.0f, 1.0f );
		}
	}
	
	private int m_MP; // 現在のMP.
	public int MP // 現在のMP.
	{
		get{ return m_MP; }
		set
		{
			// Same rule as HP: the value is clamped to 0..m_MaxMP and MPRatio is refreshed on each
			// write.
			m_MP = Mathf.Clamp( value, 0, m_MaxMP );
			
			// MPゲージの最大値から見た現在値の比率.
			m_MPRatio = Mathf.Clamp( (float)MP / (float)m_MaxMP, 0.0f, 1.0f );
		}
	}
	
	private GameDefine.EAttr m_Attr;
	/// <summary>
	/// str属性
	/// </summary>
	public GameDefine.EAttr Attr // str属性.
	{
		get{ return m_Attr; }
		private set{ m_Attr = value; }
	}

	private int m_Atk;
	public int Atk // ATK.
	{
		get{ return m_Atk; }
		set
		{
			// Stats are clamped to 0..99999, so a debuff that would drive a stat negative stores
			// 0.
			m_Atk = Mathf.Clamp( value, 0, 99999 );
		}
	}
	
	private int m_Def;
	public int Def // DEF.
	{
		get{ return m_Def; }
		set
		{
			m_Def = Mathf.Clamp( value, 0, 99999 );
		}
	}
	
	private int m_Spd;
	public int Spd // SPD.
	{
		get{ return m_Spd; }
		set
		{
			m_Spd = Mathf.Clamp( value, 0, 99999 );
		}
	}
	
	private int m_Int;
	public int Int // INT.
	{
		get{ return m_Int; }
		set
		{
			m_Int = Mathf.Clamp( value, 0, 99999 );
		}
	}

	private float m_HPRatio; // HPゲージの最大値から見た現在値の比率.
	public float HPRatio { get { return m_HPRatio; } } // HPゲージの最大値から見た現在値の比率.
	
	private float m_MPRatio; // MPゲージの最大値から見た現在値の比率.
	public float MPRatio { get { return m_MPRatio; } } // MPゲージの最大値から見た現在値の比率.

	/// <summary>
	/// Bit layout shared by SetBuf, ResetBuf, ResetDebuf and UpdateAntiAttribute: bits 0-3 are ATK,
	/// DEF, SPD and INT; anti-attribute bits from DiffStatusFlag start at bit 7; bit 31 is set in
	/// the debuff flag together with any stat bit.
	/// </summary>
	private uint m_BufFlag; // バフフラグ.
	private uint m_DebufFlag; // デバフフラグ.
	
	public int Level { get { return Card.Level; } } // カードのレベル.
	public int BaseCardID { get { return Card.BaseCardID; } } // カードのID.
	
	private string m_MyName = string.Empty;
	public string Name { get { return m_MyName; } } // カードの名前.

	/// <summary>
	/// 死亡
	/// </summary>
	public bool Dead
	{
		// HP is clamped at 0 by its setter, so this is true exactly when HP is 0, including for an
		// instance built with the parameterless constructor.
		get{ return ( m_HP <= 0 ); }
	}

	/// <summary>
	/// バトルカードの状態
	/// </summary>
	public CardStatus State { get { return m_Status; } }
	private CardStatus m_Status = new CardStatus();

	/// <summary>
	/// 状態異常無効情報
	/// </summary>
	public AntiAttributeInfo AntiAttribute { get { return m_AntiAttrInfo; } }
	/// <summary>
	/// Replaced as a whole by UpdateAntiAttribute and zeroed by BufReset(true).
	/// </summary>
	private AntiAttributeInfo m_AntiAttrInfo = new AntiAttributeInfo();

	/// <summary>
	/// 各種情報をクリアし、破棄を準備する
	/// </summary>
	public void Release()
	{
		// After Release, Level and BaseCardID dereference the null Card, so read them only before
		// this call.
		Card = null;
		m_Status.Dispose();
	}

	/// <summary>
	/// 当てられた際の衰弱処理
	/// </summary>
	/// <param name="damage">減らす体力値</param>
	/// <param name="useMp">使用ＭＰ</param>
	public void SetWeak( int damage, int useMp )
	{
		// A negative damage or MP value raises the stat instead, but the setters still cap the
		// result at the maxima and floor it at 0.
		HP = HP - damage;
		MP = MP - useMp;
	}

	/// <summary>
	/// カード情報を文字列にダンプ
	/// </summary>
	/// <param name="str">ダンプ先参照値</param>
	public void Dump( ref string str )
	{
		str += "Name : " + Name + "\n";
		str += "HP : " + HP + "/" + m_MaxHP + "\n";
		str += "MP : " + MP + "/" + m_MaxMP + "\n";
		str += "Atk : " + Atk + "\n";
		str += "Def : " + Def + "\n";
		str += "Spd : " + Spd + "\n";
		str += "Int : " + Int + "\n";
		
		str += "HPRatio : " + m_HPRatio + "\n";
		str += "MPRatio : " + m_MPRatio + "\n";
	}

	/// <summary>
	/// カード情報を文字列にダンプし、デバッグ出力する
	/// </summary>
	public void Dump()
	{
		string str = string.Empty;
		Dump( ref str );
	}

	/// <summary>
	/// 体力と魔力を交換する
	/// </summary>
	/// <param name="result">交換値</param>
	public void SwapHealth( BattleLogCard result )
	{
		Dump();
		
		// This XOR sequence exchanges the two maxima without a temporary; e.g. max HP 500 and max
		// MP 30 become 30 and 500.
		m_MaxHP = m_MaxHP ^ m_MaxMP;
		m_MaxMP = m_MaxMP ^ m_MaxHP;
		m_MaxHP = m_MaxHP ^ m_MaxMP;

		// With no result, the HP and MP setters are not called, so the current values stay as they
		// were even though their maxima changed. With a result, both are set and clamped to the
		// swapped maxima.
		if( result != null )
		{
			HP = result.NewHP;
			MP = result.NewMP;
		}
		
		Dump();
	}
	
	/// <summary>
	/// デフォルメカードに変化する
	/// </summary>
	/// <param name="data">デフォルメ先</param>
	public void SetDeform( BattleLogData data )
	{
		if( data == null || data.isSuccess == false )
		{
			return;
		}
		
		// Only Card is replaced here; m_MaxHP, m_MaxMP, Attr and Name keep the values set in the
		// constructor, so the new HP and MP clamp against the existing maxima.
		Card = new CardInfo( data.Card_TemplateId );
		
		if( data.Card_Target != null )
		{
			BattleLogCard result = data.Card_Target;
			
			HP = result.NewHP;
			MP = result.NewMP;
		}
		
		// The stats are taken from the log even when Card_Target is null.
		Atk = data.New_Atk;
		Def = data.New_Def;
		Spd = data.New_Spd;
		Int = data.New_Int;
	}

	/// <summary>
	/// 指定ステータスに紐づく状態異常フラグを取得する
	/// </summary>
	/// <param name="isBuf">バフ情報の有無</param>
	/// <returns>フラグ</returns>
	public uint GetStateFlag( bool isBuf )
	{
		// A dead card reports no flags at all, whatever its own fields or CardStatus hold.
		if( Dead )
		{
			return 0;
		}

		uint flag = 0;

		// Merges this card's own bits for the requested side with the bits CardStatus reports for
		// that side.
		flag |= isBuf ? m_BufFlag : m_DebufFlag;

		flag |= State.GetStateFlag( isBuf );
		
		return flag;
	}
	
	/// <summary>
	/// バフ情報をリセットする
	/// </summary>
	/// <param name="isBuf">バフ情報有無</param>
	public void BufReset( bool isBuf )
	{
		if( isBuf )
		{
			// Besides clearing the stat and anti-attribute bits in the buff flag, the buff reset
			// zeroes every anti-attribute value through AntiAttributeInfo.Reset.
			ResetBuf( ref m_BufFlag );

			State.Remove( ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_1, true );	// 麻痺.
			State.Remove( ServerDefine.PRESENT_SENDTYPE_MULTIPLAY_REWARD_ONETIME_CLEAR, true );	// 凍結.
			m_AntiAttrInfo.Reset();								// 状態異常無効.

		}
		else
		{
			ResetDebuf( ref m_DebufFlag );

			State.Remove( ServerDefine.PRESENT_SENDTYPE_MULTIPLAY_REWARD_LEADER_BASE, true );	// 吸収.
			
			// These two states are removed only when the matching CardStatus flag is set, and the
			// flag is cleared right after the removal.
			if( State.isPoisoned )
			{
				State.Remove( ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_3, true ); // 毒.

				State.isPoisoned = false; // 毒.
			}
			
			if( State.isConfused )
			{
				State.Remove( ServerDefine.BATTLE_EVENT_RESULT_RANDOM_BUF, true );		// 魅惑.
				State.isConfused = false; // 魅惑.
			}
		}
	}
	
	/// <summary>
	/// バフ情報をリセットする
	/// </summary>
	/// <param name="bufFlag">リセット先参照値</param>
	private void ResetBuf( ref uint bufFlag )
	{
		// Clears bits 0-3 and 7-14 one by one. Other bits are kept, including anti-attribute bits
		// 15-17 that DiffStatusFlag can produce for indexes 8-10.
		bufFlag &= ~( 1u << 0 );		// ATK.
		bufFlag &= ~( 1u << 1 );		// DEF.
		bufFlag &= ~( 1u << 2 );		// SPD.
		bufFlag &= ~( 1u << 3 );		// INT.
		bufFlag &= ~( 1u << 7 );		// BURN.
		bufFlag &= ~( 1u << 8 );		// CHILL.
		bufFlag &= ~( 1u << 9 );		// SLASH.
		bufFlag &= ~( 1u << 10 );		// SHOCK.
		bufFlag &= ~( 1u << 11 );		// SCREAM.
		bufFlag &= ~( 1u << 12 );		// SPIT.
		bufFlag &= ~( 1u << 13 );		// CHARM.
		bufFlag &= ~( 1u << 14 );		// LEECH.
	}
	
	/// <summary>
	/// デバフ情報をリセットする
	/// </summary>
	/// <param name="debufFlag">リセット先参照値</param>
	private void ResetDebuf( ref uint debufFlag )
	{
		// Each line clears bit 31 together with its stat bit. The net effect is that bits 0-3 and
		// 31 are cleared and the rest are kept.
		debufFlag &= ~( ( 1u << 0 ) | ( 1u << 31 ) );		// ATK.
		debufFlag &= ~( ( 1u << 1 ) | ( 1u << 31 ) );		// DEF.
		debufFlag &= ~( ( 1u << 2 ) | ( 1u << 31 ) );		// SPD.
		debufFlag &= ~( ( 1u << 3 ) | ( 1u << 31 ) );		// INT.
	}

	/// <summary>
	/// バフ情報をセットする
	/// </summary>
	/// <param name="texts">セット文字</param>
	/// <param name="isBuf">バフ情報有無</param>
	public void SetBuf( BattleDefine.EBattleEnhanceTextId[] texts, bool isBuf )
	{
		if( isBuf )
		{
			// Chooses which flag field the private overload writes into by ref.
			SetBuf( texts, isBuf, ref m_BufFlag );
		}
		else
		{
			SetBuf( texts, isBuf, ref m_DebufFlag );
		}
	}

	/// <summary>
	/// バフ情報をセットする
	/// </summary>
	/// <param name="texts">セット文字</param>
	/// <param name="isBuf">バフ情報有無</param>
	/// <param name="stateFlag">セット先参照値</param>
	private void SetBuf( BattleDefine.EBattleEnhanceTextId[] texts, bool isBuf, ref uint stateFlag )
	{
		foreach( BattleDefine.EBattleEnhanceTextId textId in texts )
		{
			switch( textId )
			{
			case BattleDefine.EBattleEnhanceTextId.eALL:
				// Debuff entries also set bit 31; e.g. isBuf false with eATK turns 0 into
				// 0x80000001, and eALL gives 0x8000000F. Text IDs without a case leave the flag
				// unchanged.
				stateFlag |= (uint)( isBuf ? ( 1 << 0 ) : ( 1 << 0 | (1<<31) ) );
				stateFlag |= (uint)( isBuf ? ( 1 << 1 ) : ( 1 << 1 | (1<<31) ) );
				stateFlag |= (uint)( isBuf ? ( 1 << 2 ) : ( 1 << 2 | (1<<31) ) );
				stateFlag |= (uint)( isBuf ? ( 1 << 3 ) : ( 1 << 3 | (1<<31) ) );
				break;
			case BattleDefine.EBattleEnhanceTextId.eATK:
				stateFlag |= (uint)( isBuf ? ( 1 << 0 ) : ( 1 << 0 | (1<<31) ) );
				break;
			case BattleDefine.EBattleEnhanceTextId.eDEF:
				stateFlag |= (uint)( isBuf ? ( 1 << 1 ) : ( 1 << 1 | (1<<31) ) );
				break;
			case BattleDefine.EBattleEnhanceTextId.eSPD:
				stateFlag |= (uint)( isBuf ? ( 1 << 2 ) : ( 1 << 2 | (1<<31) ) );
				break;
			case BattleDefine.EBattleEnhanceTextId.eINT:
				stateFlag |= (uint)( isBuf ? ( 1 << 3 ) : ( 1 << 3 | (1<<31) ) );
				break;
			}
		}
	}
	
	/// <summary>
	/// カードの無効ステータス情報を更新する
	/// </summary>
	/// <param name="info">新しい無効情報</param>
	public void UpdateAntiAttribute( AntiAttributeInfo info )
	{
		// 現在無効値
		uint diffAntis = m_AntiAttrInfo.DiffStatusFlag( info );
		
		// The diff holds one bit, 128u << index, for each attribute the new info marks positive.
		// OR-ing it into the buff flag only adds bits; clearing them is left to BufReset(true).
		UpdateAntiAttribute( diffAntis, ref m_BufFlag );

		// Keeps the given object by reference, so later changes to it show up in this card.
		m_AntiAttrInfo = info;
	}

	/// <summary>
	/// カードの無効ステータス情報を更新する
	/// </summary>
	/// <param name="diffAntis">無効フラグ値</param>
	/// <param name="stateFlag">カードのステータスフラグ参照値</param>
	private void UpdateAntiAttribute( uint diffAntis, ref uint stateFlag )
	{
		stateFlag |= diffAntis;
	}
	
	/// <summary>
	/// ステータス状態からバフ・デバフ情報（フラグ）を取得する
	/// </summary>
	private int GetFlag_Buf( int nowVal, int baseVal, BattleDefine.ECardStateFlag upFlag, BattleDefine.ECardStateFlag downFlag )
	{
		// Returns 0 when the stat is unchanged, otherwise the int value of upFlag if it rose or
		// downFlag if it fell; e.g. now 120 and base 100 give upFlag.
		if( nowVal == baseVal )
		{
			return 0;
		}
		
		return (int)( ( nowVal > baseVal ) ? upFlag : downFlag );
	}
}
