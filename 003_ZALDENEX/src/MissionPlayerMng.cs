/*
 * Tracks level-up state during a mission and a waiting-for-connection flag. CheckLevel asks the
 * floor manager whether a level-up happened and, if so, records the previous and new level states
 * and the experience still needed. AddExp just runs that check. Both recovery methods return
 * false.
 */
using UnityEngine;

public class MissionPlayerMng
{
	public bool isLvup	{ get; private set; }	// レベルアップフラグ
	public int NeedExp	{ get; private set; }	// 必要経験値
	public LvupDefine.PlayerLvState prevLv { get; private set; }
	public LvupDefine.PlayerLvState newLv { get; private set; }
	public bool isWaitConnection { get; private set; }

	public MissionPlayerMng()
	{
		isLvup				= false;
		NeedExp				= 0;
		isWaitConnection	= false;
	}

	/// <summary>
	/// 経験値の追加
	/// </summary>
	public bool AddExp(int exp)
	{
		return CheckLevel();
	}

	public bool CheckLevel()
	{
		LvupDefine.PlayerLvState preState = null;
		LvupDefine.PlayerLvState newState = null;
		isLvup = GameMng.Inst.MissionInfo.FloorMng.CheckLvUp(ref preState, ref newState);

		if (!isLvup)
		{
			return false;
		}

		SetLevelUp(preState, newState);

		return true;
	}

	public void SetLevelUp(LvupDefine.PlayerLvState prePlayerLvState, LvupDefine.PlayerLvState newPlayerLvState)
	{
		prevLv	= prePlayerLvState;
		newLv	= newPlayerLvState;

		// The new level's Exp minus the player's current Exp, e.g. 500 - 430 gives NeedExp 70.
		NeedExp = newLv.Exp - GameMng.Inst.PlayerInfo.Exp;
	}

	public bool UseRecovery()
	{
		return false;
	}

	public bool BuyToRecovery()
	{
		return false;
	}

	public void StartConnection()
	{
		isWaitConnection = true;
	}

	public void EndConnection()
	{
		isWaitConnection = false;
	}
}
