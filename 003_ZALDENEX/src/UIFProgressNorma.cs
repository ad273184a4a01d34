/*
 * One goal row showing a count against a target for enemy kills or event clears. Open creates it
 * from a prefab under the given parent; an m_Column of -1 makes it a single total row, and any
 * other value a per-type row. UpdateProgress takes the target from quest totals, campaign info or
 * master data, and clamps the shown count to it.
 */
using UnityEngine;

/// <summary>
/// 倒した敵数/イベント回数
/// </summary>
public class UIFProgressNorma : IUIFProgressText
{
	// エネミーか？
	bool		m_isEnemy	= false;

	// インデックス数を所持
	int			m_Column	= -1;

	/// <summary>
	/// 複数設定
	/// </summary>
	public bool isMultiply
	{
		// Column -1, the default in Open, marks a single total row.
		get{ return m_Column != -1; }
	}

	/// <summary>
	/// 敵数か
	/// </summary>
	public bool isEnemyCount
	{
		get{ return m_isEnemy; }
	}

	/// <summary>
	/// 作成＆初期化
	/// </summary>
	public static UIFProgressNorma Open(int index, Transform parent, bool isEnemy, int column = -1)
	{
		GameObject	prefab	= MCSceneAssets.Load("Mission/Parts/target");
		GameObject	obj		= Instantiate(prefab) as GameObject;
		
		UIFProgressNorma	norma	= obj.AddComponent<UIFProgressNorma>();
		norma.Init(index, isEnemy, column);

		// Local position is read before reparenting and restored after, since setting parent keeps
		// the world position.
		Vector3	pos		= obj.transform.localPosition;
		obj.transform.parent		= parent;
		obj.transform.localScale	= Vector3.one;
		obj.transform.localPosition	= pos;
		
		return norma;
	}
		
	/// <summary>
	/// 初期化
	/// </summary>
	void Init(int index, bool isEnemy, int column)
	{
		InitIndex(index);
		m_isEnemy	= isEnemy;
		m_Column	= column;

		this.enabled	= false;
	}
	
	/// <summary>
	/// 数値を更新
	/// </summary>
	public void UpdateProgress(int count, QuestInfo info, bool isLastOnly)
	{
		// モードの変更
		SetProgressMode(isLastOnly);

		// 複数？
		if(isMultiply)
		{
			UpdateMultiplyProgress(info, count);
			return;
		}

		// Single rows use the quest's enemy or event total as the target; a count of 7 against a
		// target of 5 is shown as 5.
		int		allCount;
		if(isEnemyCount)
		{
			allCount	= info.GetClearEnemySum();
			this.Labels["Label_Norma"].text		= allCount.ToString();
			this.Labels["Label_Name"].SetLavelWithScaling(LocalizeName.QuestNormaEnemy(info.ID, info.IsCampaign));
		}
		else
		{
			allCount	= info.GetClearEventSum();
			this.Labels["Label_Norma"].text		= allCount.ToString();
			this.Labels["Label_Name"].SetLavelWithScaling(LocalizeName.QuestNormaEvent(info.ID, info.IsCampaign));
		}

		// 不正な数値の場合は制限する
		this.Labels["Label_Count"].text	= Mathf.Min(count, allCount).ToString();;
	}

	/// <summary>
	/// 倍数進行
	/// </summary>
	void UpdateMultiplyProgress(QuestInfo info, int count)
	{
		// 別名を変更
		if(isEnemyCount)
		{
			this.Labels["Label_Name"].SetLavelWithScaling(LocalizeName.QuestNormaEnemy(info.ID, m_Column, info.IsCampaign));
		}
		else
		{
			this.Labels["Label_Name"].SetLavelWithScaling(LocalizeName.QuestNormaEvent(info.ID, m_Column, info.IsCampaign));
		}


		// 引数で渡されたキャンペーン用
		if(info.IsCampaign)
		{	
			// The cast throws InvalidCastException unless the campaign quest is a
			// CampaignQuestInfo.
			int	campaignNorma	= GetCampaignNorma((CampaignQuestInfo)info);

			this.Labels["Label_Norma"].text	= campaignNorma.ToString();

			// 不正な数値の場合は制限する
			this.Labels["Label_Count"].text	= Mathf.Min(count, campaignNorma).ToString();
		}
		else
		{
			// マスターデータの値を見て設定
			int	questNorma	= GetQuestNorma(info);

			this.Labels["Label_Norma"].text	= questNorma.ToString();

			// 不正な数値の場合は制限する
			this.Labels["Label_Count"].text	= Mathf.Min(count, questNorma).ToString();
		}
	}

	int GetCampaignNorma(CampaignQuestInfo info)
	{
		if(isEnemyCount)
		{
			return info.Mission_ClearEnemyNum;
		}
		else
		{
			return info.Mission_ClearEventNum;
		}
	}

	/// <summary>
	/// Reads per-type targets from the scenario's mission master row; any index outside 0 to 7
	/// falls through to 0, and the shown count then clamps to 0.
	/// </summary>
	int GetQuestNorma(QuestInfo info)
	{
		// 1st, 2nd? 3rd?
		var QuestInfo = ZALDENEXApp.SharedInstance.ParamManager.GetTmMissionList(info.SeanarioID);

		if(isEnemyCount)
		{
			// Enemy rows select by row Index, which starts at 0 for them. Event rows come after
			// the enemy rows, so they select by column.
			switch(Index)
			{
			case 0: return QuestInfo.clear_enemy_count_0;
			case 1: return QuestInfo.clear_enemy_count_1;
			case 2: return QuestInfo.clear_enemy_count_2;
			case 3: return QuestInfo.clear_enemy_count_3;
			case 4: return QuestInfo.clear_enemy_count_4;
			case 5: return QuestInfo.clear_enemy_count_5;
			case 6: return QuestInfo.clear_enemy_count_6;
			case 7: return QuestInfo.clear_enemy_count_7;
			}	
		}
		else
		{
			// Example: two enemy types and two event types give enemy rows Index 0 and 1, and
			// event rows Index 2 and 3 with columns 0 and 1, read from clear_event_count_0 and
			// clear_event_count_1.
			switch(m_Column)
			{
			case 0: return QuestInfo.clear_event_count_0;
			case 1: return QuestInfo.clear_event_count_1;
			case 2: return QuestInfo.clear_event_count_2;
			case 3: return QuestInfo.clear_event_count_3;
			case 4: return QuestInfo.clear_event_count_4;
			case 5: return QuestInfo.clear_event_count_5;
			case 6: return QuestInfo.clear_event_count_6;
			case 7: return QuestInfo.clear_event_count_7;
			}	
		}

		// error
		return 0;
	}
	
	/// <summary>
	/// 表示モードの変更
	/// </summary>
	void SetProgressMode(bool isLastArrival)
	{
		// Every call sets the same state: count, norma and slash shown, hyphen hidden.
		Labels["Label_Count"].enabled			= true;
		Labels["Label_Norma"].enabled			= true;
		Sprites["Text_Sla"].enabled			= true;
		Sprites["Text_hyphen"].enabled		= false;
	}

	void Start(){}
	
	void Update()
	{
	}
}
