/*
 * A serializable wrapper that initializes an optional enemy animation manager, plus the enemy type
 * enum and two string tables indexed by that enum.
 */
using UnityEngine;

#region 3D

[System.Serializable]
public class M3DDirectionMng
{
	[SerializeField]
	private MEnemyAnimMng _enmAnimMng;
	public MEnemyAnimMng EnmAnimMng { get { return _enmAnimMng; } }

	public void Init()
	{
		if (_enmAnimMng != null)
		{
			_enmAnimMng.Init();
		}
	}
}


#endregion

#region 3Dエネミー定義

public class M3DEnemyDefine
{
	public enum EEnemyType
	{
		eZonbie_Man1_AppearLow = 0,
		eZonbie_Man1_AppearHigh,
		eZonbie_Man1_WakeUp,
		eZonbie_Man1_Turn,
		eZonbie_Man2_Run,
		eZonbie_Man2_Attack,
		eZonbie_Man2_Appear,

		eMax,
	}

	/// <summary>
	/// Prefab name for each enemy type, in enum order. Both tables need one entry for each value
	/// below eMax, because they are indexed with (int)enemy.
	/// </summary>
	public static string[] ENEMY_OBJ_NAME =
	{
		"en01_mission",
		"en01_mission",
		"en01_mission",
		"en01_mission",
		"en02_mission",
		"en02_mission",
		"en02_mission",
	};

	public static string[] ENEMY_ANIM_APPEAER =
	{
		"en01_mission02",	// 0 up / 1 down
		"en01_mission06",	// 0 down / 1 up
		"en01_mission03",
		"en01_mission04",
		"en02_mission05",	// 0 attack / 1 appear
		"en02_mission07",	// 0 turn / 1 down
		"en02_mission08",	// 0 down / 1 turn
	};
}
#endregion
