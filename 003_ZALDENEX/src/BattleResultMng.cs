using System;
using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// The result of the last card battle the server calculated: who won and the battle log the client
/// replays, with the ability data the log entries look up.
/// </summary>
public class BattleResultMng
{
	/// <summary>
	/// Ability master data for the log's ability entries.
	/// </summary>
	public AbilityDataMng AbilityMng { get; private set; }

	/// <summary>
	/// The battle log, one entry per server log line.
	/// </summary>
	public IBattleLogData[] BattleLog { get; private set; }

	public BattleDefine.EBattlePlayer WinnersPlayer { get; private set; }

	public void Init()
	{
		AbilityMng = new AbilityDataMng();
		AbilityMng.Init();
		BattleEnd();
	}

	public void Dispose()
	{
		BattleEnd();
		AbilityMng.Final();
		AbilityMng = null;
	}

	/// <summary>
	/// Forgets the battle once it was shown.
	/// </summary>
	public void BattleEnd()
	{
		BattleLog = new IBattleLogData[0];
		WinnersPlayer = BattleDefine.EBattlePlayer.ePlayer1;
	}

	public void UpdateFrom(RocBattle o)
	{
		if (o == null) return;
		WinnersPlayer = (BattleDefine.EBattlePlayer)o.WinnerSide;
		UpdateFrom(o.BattleLog);
	}

	/// <summary>
	/// Builds the log from the server's lines.
	/// </summary>
	public void UpdateFrom(RocBattleLog[] logs)
	{
		AbilityMng.Load();
		if (logs == null)
		{
			BattleLog = new IBattleLogData[0];
			return;
		}
		BattleLog = Array.ConvertAll(logs, IBattleLogData.Create);
	}

	/// <summary>
	/// Effects the battle's abilities show, without repeats, for loading before the replay.
	/// </summary>
	public int[] GetEffectIdArray()
	{
		List<int> list = new List<int>();
		foreach (IBattleLogData log in BattleLog)
		{
			BattleLogDataAbility ability = log as BattleLogDataAbility;
			if (ability == null) continue;
			AbilityInfo info = AbilityMng.GetAbilityInfo(ability.AbilityId);
			if (info == null) continue;
			foreach (int id in new int[] { info.EffectId1, info.EffectId2, info.AtkEffectId, info.DefEffectId })
			{
				if (id != 0 && !list.Contains(id)) list.Add(id);
			}
		}
		return list.ToArray();
	}
}
