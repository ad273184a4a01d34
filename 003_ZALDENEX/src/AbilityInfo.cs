using UnityEngine;

/// <summary>
/// アビリティ情報
/// </summary>
public class AbilityInfo
{
	/// <summary>
	/// アビリティリストSO
	/// </summary>
	private ZALDENEX.Net.Tm_ability_list m_TmAbilityList;

	/// <summary>
	/// ctor
	/// </summary>
	/// <param name="tmAbilityList">アビリティリストSO</param>
	public AbilityInfo( ZALDENEX.Net.Tm_ability_list tmAbilityList )
	{
		m_TmAbilityList = tmAbilityList;
	}

	/// <summary>
	/// ctor from both master rows; the name row only confirms the ability has a name (the name
	/// itself is localized from the template ID).
	/// </summary>
	public AbilityInfo( ZALDENEX.Net.Tm_ability_list tmAbilityList, ZALDENEX.Net.Tm_ability_name_list tmAbilityName )
		: this( tmAbilityList )
	{
	}

	/// <summary>
	/// ctor
	/// </summary>
	/// <param name="templateId">アビリティId</param>
	public AbilityInfo(int templateId)
		:this(ZALDENEXApp.SharedInstance.ParamManager.GetTmAbilityList(templateId))
	{
	}

	/// <summary>
	/// アビリティId
	/// </summary>
	public int TemplateID
	{
		get{ return m_TmAbilityList.ability_template_id; }
	}

	/// <summary>
	/// 発動条件
	/// </summary>
	public int Trigger
	{
		get{ return m_TmAbilityList.trigger; }
	}

	/// <summary>
	/// 効果タイプ
	/// </summary>
	public int Type
	{
		get{ return m_TmAbilityList.type; }
	}

	/// <summary>
	/// 効果エフェクト１
	/// </summary>
	public int EffectId1
	{
		get{ return m_TmAbilityList.ability_effect; }
	}

	/// <summary>
	/// 効果エフェクト２
	/// </summary>
	public int EffectId2
	{
		get{ return m_TmAbilityList.ability_effect2; }
	}

	/// <summary>
	/// 攻撃エフェクトId
	/// </summary>
	public int AtkEffectId
	{
		get{ return m_TmAbilityList.cardmove_atk; }
	}

	/// <summary>
	/// 被攻撃エフェクトId
	/// </summary>
	public int DefEffectId
	{
		get{ return m_TmAbilityList.cardmove_def; }
	}

	public int Use
	{
		get{ return m_TmAbilityList.use; }
	}

	/// <summary>
	/// 使用ＨＰ
	/// </summary>
	public int UseHP
	{
		get{ return m_TmAbilityList.use_hp; }
	}

	/// <summary>
	/// アビリティ名
	/// </summary>
	public string Name
	{
		get{ return LocalizeName.AbilityName( TemplateID ); }
	}

	/// <summary>
	/// アビリティ説明文
	/// </summary>
	public string Description
	{
		get{ return LocalizeName.AbilityInfo( TemplateID ); }
	}

	/// <summary>
	/// バフステータスの成否を取得する
	/// </summary>
	/// <param name="state">ステータス種別</param>
	/// <returns>成否値</returns>
	public int GetBufStatus( AbilityDefine.EStatus state )
	{
		bool isBuf = IsBuf();
		bool isDebuf = IsDebuf();

		// A type that is neither buff nor debuff, such as a reset type, yields 0 for every stat.
		if( isBuf == false && isDebuf == false )
		{
			return 0;
		}

		// Buff is checked first, so a type counted as both would read the buff columns; with the
		// current type lists the two sets do not overlap.
		if( isBuf )
		{
			switch( state )
			{
			case AbilityDefine.EStatus.eAtk:
				return m_TmAbilityList.buf_atk;

			case AbilityDefine.EStatus.eDef:
				return m_TmAbilityList.buf_def;

			case AbilityDefine.EStatus.eSpd:
				return m_TmAbilityList.buf_spd;

			case AbilityDefine.EStatus.eInt:
				return m_TmAbilityList.buf_int;
			}
		}
		else
		{
			switch( state )
			{
			case AbilityDefine.EStatus.eAtk:
				return m_TmAbilityList.debuf_atk;

			case AbilityDefine.EStatus.eDef:
				return m_TmAbilityList.debuf_def;

			case AbilityDefine.EStatus.eSpd:
				return m_TmAbilityList.debuf_spd;

			case AbilityDefine.EStatus.eInt:
				return m_TmAbilityList.debuf_int;
			}
		}

		// Reached for any EStatus outside the four stat cases.
		return 0;
	}

	/// <summary>
	/// 文字列ダンプ
	/// </summary>
	/// <param name="str">出力文字列参照値</param>
	public void Dump( ref string str )
	{
		str += "TemplateID : " + TemplateID + "\n";
		str += "Name : " + Name + "\n";
		str += "Description : " + Description + "\n";
		
		// TemplateID is written a second time at the end of the dump.
		str += "TemplateID : " + TemplateID + "\n";
	}
	
	/// <summary>
	/// バフ効果か
	/// </summary>
	/// <returns>バフ効果有無</returns>
	public bool IsBuf()
	{
		// Types 0, 27 and 33 read the buf_* columns in GetBufStatus.
		return ( Type == 0 || Type == 27 || Type == 33 );
	}
	
	/// <summary>
	/// デバフ効果か
	/// </summary>
	/// <returns>デバフ効果有無</returns>
	public bool IsDebuf()
	{
		// Types 1 and 34 read the debuf_* columns in GetBufStatus.
		return ( Type == 1 || Type == 34 );
	}

	/// <summary>
	/// バフ解除か
	/// </summary>
	/// <returns>バフ解除有無</returns>
	public bool IsBufReset()
	{
		return ( Type == 2 );
	}
	
	/// <summary>
	/// デバフ解除か
	/// </summary>
	/// <returns>デバフ解除有無</returns>
	public bool IsDebufReset()
	{
		return ( Type == 3 );
	}
}
