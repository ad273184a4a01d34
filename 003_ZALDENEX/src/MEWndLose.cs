using System;
using UnityEngine;

/// <summary>
/// Window after a lost mission battle: tells the player that energy was lost and gives the hint
/// that fits the floor (weak room or not), then calls didClose.
/// </summary>
public class MEWndLose : MonoBehaviour
{
	public static MEWndLose Open( MissionFloorArea floor, Action didClose )
	{
		GameObject obj = new GameObject( "MEWndLose" );
		MEWndLose wnd = obj.AddComponent<MEWndLose>();
		string key = "MISSION_BATTLE_LOSE_01";
		if( floor != null && ( floor.Type == MissionFloorArea.EType.eRoom || floor.Type == MissionFloorArea.EType.eLastRoom ) )
		{
			key = floor.IsWeakRoom ? "MISSION_BATTLE_LOSE_02" : "MISSION_BATTLE_LOSE_03";
		}
		Dialog_SystemOk dialog = Dialog_SystemOk.Open( key, true, true, true );
		dialog.DidOk += () =>
		{
			dialog.Dispose();
			Destroy( obj );
			if( didClose != null )
			{
				didClose();
			}
		};
		return wnd;
	}
}
