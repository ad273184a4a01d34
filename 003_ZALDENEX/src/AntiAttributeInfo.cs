using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// 状態異常を無効化する情報
/// </summary>
public class AntiAttributeInfo
{
	/// <summary>
	/// 無効化する状態異常のリスト
	/// </summary>
	private List< int > m_AntiList = new List<int>();

	/// <summary>
	/// ctor
	/// </summary>
	public AntiAttributeInfo()
	{
		Reset();
	}

	/// <summary>
	/// 燃焼
	/// </summary>
	private int Burn { get { return GetValue( ServerDefine.PLAYER_INVALID_ID ); } }

	/// <summary>
	/// 麻痺
	/// </summary>
	private int Chill { get { return GetValue( ServerDefine.ACCOUNT_STATUS_CONSTRAINT ); } }

	/// <summary>
	/// 凍結
	/// </summary>
	private int Slash { get { return GetValue( ServerDefine.ACCOUNT_STATUS_DENIED ); } }

	/// <summary>
	/// 衰弱
	/// </summary>
	private int Shock { get { return GetValue( ServerDefine.ACCOUNT_STATUS_TRANSFER ); } }

	/// <summary>
	/// 魅惑
	/// </summary>
	private int Scream { get { return GetValue( ServerDefine.DLG_MAINTENANCE ); } }

	/// <summary>
	/// 毒
	/// </summary>
	private int Spit { get { return GetValue( ServerDefine.NODLG_BOOT ); } }

	/// <summary>
	/// 命
	/// </summary>
	private int Charm { get { return GetValue( ServerDefine.ITEM_TYPE_GEM_INT ); } }

	/// <summary>
	/// 枯渇
	/// </summary>
	private int Leech { get { return GetValue( ServerDefine.ITEM_TYPE_GEM_ABI ); } }

	/// <summary>
	/// 情報をリセットする
	/// </summary>
	public void Reset()
	{
		m_AntiList.Clear();

		// The list always holds exactly 11 slots, all zero after a reset, so GetValue and SetValue
		// can index any key below 11 without growing it.
		for( int i=0; i<11; ++i )
		{
			m_AntiList.Add( 0 );
		}
	}

	/// <summary>
	/// 指定した情報との差分リストを取得する
	/// </summary>
	/// <param name="other">比較対象</param>
	/// <returns>差分リスト</returns>
	public string[] DiffNameList( AntiAttributeInfo other )
	{
		List<string> outList = new List<string>();
		
		// Walks every slot from the first enum value up to 11; only the other instance's values
		// are read, so the result lists every immunity it holds, not only the ones that changed.
		for( ServerDefine cardAttr = ServerDefine.PLAYER_INVALID_ID; (int)cardAttr < 11; ++cardAttr )
		{
			if( other.GetValue( cardAttr ) > 0 )
			{
				outList.Add( LocalizeName.CardBattleTolerance( cardAttr ) );
			}
		}
		
		return outList.ToArray();
	}

	/// <summary>
	/// 指定した状態異常との差分を比較する
	/// </summary>
	/// <param name="other">比較対象</param>
	/// <returns>差分があるものリスト</returns>
	public uint DiffStatusFlag( AntiAttributeInfo other )
	{
		uint outFlag = 0;

		for( ServerDefine cardAttr = ServerDefine.PLAYER_INVALID_ID; (int)cardAttr < 11; ++cardAttr )
		{
			if( other.GetValue( cardAttr ) > 0 )
			{
				// Each slot index maps to a bit 7 places higher, e.g. slot 0 gives 128u (bit 7)
				// and slot 3 gives 1024u (bit 10), matching the BURN..LEECH bits that ResetBuf
				// clears.
				outFlag |= ( 128u << ((int)cardAttr) );
			}
		}

		return outFlag;
	}

	/// <summary>
	/// 状態異常の値をデバッグ出力する
	/// </summary>
	public void Dump()
	{
	}

	/// <summary>
	/// ログ情報からセットアップする
	/// </summary>
	/// <param name="log">バトルログ</param>
	/// <returns>セットアップ情報</returns>
	public static AntiAttributeInfo CreateFromLog( BattleLogData log )
	{
		// The constructor resets all 11 slots to zero, so slots not set from the log stay zero.
		AntiAttributeInfo info = new AntiAttributeInfo();

		info
			.SetBurn( log.New_Burn )
			.SetChill( log.New_Chill )
			.SetSlash( log.New_Slash )
			.SetShock( log.New_Shock )
			.SetScream( log.New_Scream )
			.SetSpit( log.New_Spit )
			.SetCharm( log.New_Charm )
			.SetLeech( log.New_Leech )
			;

		info.Dump();

		return info;
	}

	//------------------------

	/// <summary>
	/// 燃焼
	/// </summary>
	/// <param name="value">状態値</param>
	/// <returns>自インスタンス</returns>
	private AntiAttributeInfo SetBurn( int value )
	{
		SetValue( ServerDefine.PLAYER_INVALID_ID, value );
		return this;
	}
	
	/// <summary>
	/// 麻痺
	/// </summary>
	/// <param name="value">状態値</param>
	/// <returns>自インスタンス</returns>
	private AntiAttributeInfo SetChill( int value )
	{
		SetValue( ServerDefine.ACCOUNT_STATUS_CONSTRAINT, value );
		return this;
	}
	
	/// <summary>
	/// 凍結
	/// </summary>
	/// <param name="value">状態値</param>
	/// <returns>自インスタンス</returns>
	private AntiAttributeInfo SetSlash( int value )
	{
		SetValue( ServerDefine.ACCOUNT_STATUS_DENIED, value );
		return this;
	}
	
	/// <summary>
	/// 衰弱
	/// </summary>
	/// <param name="value">状態値</param>
	/// <returns>自インスタンス</returns>
	private AntiAttributeInfo SetShock( int value )
	{
		SetValue( ServerDefine.ACCOUNT_STATUS_TRANSFER, value );
		return this;
	}
	
	/// <summary>
	/// 魅惑
	/// </summary>
	/// <param name="value">状態値</param>
	/// <returns>自インスタンス</returns>
	private AntiAttributeInfo SetScream( int value )
	{
		SetValue( ServerDefine.DLG_MAINTENANCE, value );
		return this;
	}
	
	/// <summary>
	/// 毒
	/// </summary>
	/// <param name="value">状態値</param>
	/// <returns>自インスタンス</returns>
	private AntiAttributeInfo SetSpit( int value )
	{
		SetValue( ServerDefine.NODLG_BOOT, value );
		return this;
	}
	
	/// <summary>
	/// 命
	/// </summary>
	/// <param name="value">状態値</param>
	/// <returns>自インスタンス</returns>
	private AntiAttributeInfo SetCharm( int value )
	{
		SetValue( ServerDefine.ITEM_TYPE_GEM_INT, value );
		return this;
	}
	
	/// <summary>
	/// 枯渇
	/// </summary>
	/// <param name="value">状態値</param>
	/// <returns>自インスタンス</returns>
	private AntiAttributeInfo SetLeech( int value )
	{
		SetValue( ServerDefine.ITEM_TYPE_GEM_ABI, value );
		return this;
	}

	/// <summary>
	/// 値を設定する
	/// </summary>
	/// <param name="cardAttr">属性</param>
	/// <param name="value">値</param>
	private void SetValue( ServerDefine cardAttr, int value )
	{
		// Keys at 11 or above are dropped silently instead of throwing.
		if( (int)cardAttr >= 11 )
		{
			return;
		}
		
		int _value = value;
		int key = (int)cardAttr;
		
		m_AntiList[ key ] = _value;
	}

	/// <summary>
	/// 値を取得する
	/// </summary>
	/// <param name="cardAttr">属性</param>
	/// <returns>値</returns>
	private int GetValue( ServerDefine cardAttr )
	{
		if( (int)cardAttr >= 11 )
		{
			// An out-of-range key reads as int.MaxValue, which counts as active for any "> 0"
			// check.
			return int.MaxValue;
		}

		return m_AntiList[ (int)cardAttr ];
	}
}
