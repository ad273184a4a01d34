using System;
using UnityEngine;

/// <summary>
/// Offers to resume a hunt that the server still holds as interrupted (PlayerInfo.HuntRetryTemplateID,
/// filled by hunt_retry_get at title). Yes restarts that hunt through ToHuntRetry; No or a timed-out
/// retry drops it and goes on with didEnd.
/// </summary>
public static class UIHuntRetry
{
	/// <summary>
	/// Calls didEnd at once when no hunt is pending; otherwise after the player declined or the
	/// retry had timed out. An accepted retry changes scene and does not call didEnd.
	/// </summary>
	public static void checkHuntRetry( Action didEnd )
	{
		if( GameMng.Inst.PlayerInfo.HuntRetryTemplateID == 0 )
		{
			if( didEnd != null )
			{
				didEnd();
			}
			return;
		}

		Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open( "SYSTEMPOP_HUNT_RETRY_00", true, true );
		dialog.DidYes += () =>
		{
			dialog.Dispose();
			GameObject obj = new GameObject( "ToHuntRetry" );
			ToHuntRetry retry = obj.AddComponent<ToHuntRetry>();
			retry.RequestHuntStart( () =>
			{
				UnityEngine.Object.Destroy( obj );
				GameMng.Inst.PlayerInfo.HuntRetryClear();
				Dialog_SystemOk timeOver = Dialog_SystemOk.Open( "SYSTEMPOP_HUNT_RETRY_01", true, true, true );
				timeOver.DidOk += () =>
				{
					timeOver.Dispose();
					if( didEnd != null )
					{
						didEnd();
					}
				};
			});
		};
		dialog.DidNo += () =>
		{
			dialog.Dispose();
			GameMng.Inst.PlayerInfo.HuntRetryClear();
			if( didEnd != null )
			{
				didEnd();
			}
		};
	}
}
