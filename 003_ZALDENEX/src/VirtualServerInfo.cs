using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// The computer opponents of dungeon battles, built from the mission enemy master data and kept
/// once built.
/// </summary>
public class VirtualServerInfo
{
	readonly Dictionary<int, VirtualPlayerInfo> m_Enemies = new Dictionary<int, VirtualPlayerInfo>();

	public void Init()
	{
		m_Enemies.Clear();
	}

	public void Dispose()
	{
		m_Enemies.Clear();
	}

	/// <summary>
	/// The opponent of the given enemy group (battle deck), null when the master data has none.
	/// </summary>
	public VirtualPlayerInfo GetVirtualEnemyInfo(int enemyId)
	{
		VirtualPlayerInfo info;
		if (m_Enemies.TryGetValue(enemyId, out info)) return info;

		Tm_mission_enemy_list tm = ZALDENEXApp.SharedInstance.ParamManager.GetTmMissionEnemy(enemyId);
		if (tm == null) return null;

		info = new VirtualPlayerInfo(Localization.Localize(tm.name), tm.level, CardInfo.CreateCards(tm.cards), tm.icon_id, tm.is_skip != 0);
		m_Enemies[enemyId] = info;
		return info;
	}
}
