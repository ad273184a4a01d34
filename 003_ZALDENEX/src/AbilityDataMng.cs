/*
 * Looks up the ability master data for one template ID and pairs the two matching rows into an
 * AbilityInfo. Load fetches both param tables from the shared ParamManager and Final drops them.
 * GetAbilityInfo reloads when either table is null, scans each table in order for the first row
 * whose ability_template_id matches, and returns null unless both tables have a match.
 */
using UnityEngine;

using ZALDENEX.Net;

// アビリティ用データ
public class AbilityDataMng
{
	private Tm_ability m_Tm_Ability;
	private Tm_ability_name m_Tm_AbilityName;

	// 初期化
	public AbilityDataMng()
	{

	}
	
	// 初期化
	public void Init()
	{
	}

	// param取得
	public void Load()
	{
		m_Tm_Ability = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_ability>();
		m_Tm_AbilityName = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_ability_name>();
	}

	// param開放
	public void Final()
	{
		m_Tm_Ability = null;
		m_Tm_AbilityName = null;
	}

	// AbilityInfo生成
	public AbilityInfo GetAbilityInfo(int templateID)
	{
		// データ
		Tm_ability_list ability = null;
		Tm_ability_name_list abilityName = null;

		// データが無い場合取得
		if(m_Tm_Ability == null || m_Tm_AbilityName == null)
		{
			this.Load();
		}

		// 該当するデータ取得(Tm_ablility)
		for(int i = 0; i < m_Tm_Ability.items.Length; i++)
		{
			if(m_Tm_Ability.items[i].ability_template_id == templateID)
			{
				ability = m_Tm_Ability.items[i];
				break;
			}
		}

		// 該当するデータ取得(Tm_abilitynae)
		for(int i = 0; i < m_Tm_AbilityName.items.Length; i++)
		{
			if(m_Tm_AbilityName.items[i].ability_template_id == templateID)
			{
				abilityName = m_Tm_AbilityName.items[i];
				break;
			}
		}

		// データ生成
		if(ability != null && abilityName != null)
		{
			// A row present in only one table still gives null, so callers must handle null for
			// any unknown ID.
			return new AbilityInfo(ability, abilityName);
		}

		// どちらかのデータが無い場合
		return null;
	}
}
