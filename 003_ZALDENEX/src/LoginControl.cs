using UnityEngine;
using System;

using ZALDENEX;
using ZALDENEX.Net;

/// <summary>
/// Logs the device in with its saved account (user_login) and registers new players
/// (player_create); a registered player's data (player sync, cards, items, decks) is fetched
/// after either. The replies reach LocalData.Login and PlayerInfo through NetCaches.
/// </summary>
public class LoginControl
{
	/// <summary>
	/// Logs in with the saved account ID, making one first when the device has none.
	/// didEnd(true) means error, as the boot chain expects.
	/// </summary>
	public void StartAutoLogin(Action<bool> didEnd)
	{
		LocalData localData = ZALDENEXApp.SharedInstance.LocalData;
		if (string.IsNullOrEmpty(localData.Login.AccountID))
		{
			localData.Login.SetAccountID(RestoreOrCreateAccountID(localData));
			localData.WriteToLoginFile();
		}

		var req = NetCommand.REQ_API_USER_LOGIN.ToRequest() as ReqApiUserLogin;
		req.account_id = localData.Login.AccountID;
		req.devicetoken = SystemInfo.deviceUniqueIdentifier;
		req.ConnectToServer((res) =>
		{
			// A registered player's data (cards, items, decks) comes before the game goes on; a new
			// account gets it once player_create has registered it.
			if (res.IsError || !localData.Login.IsCreatePlayer)
			{
				didEnd(res.IsError);
				return;
			}
			RequestPlayerData((success) => didEnd(!success));
		});
	}

	/// <summary>
	/// The account ID kept in shared storage survives a reinstall on the same device; without one
	/// a new ID is made.
	/// </summary>
	static string RestoreOrCreateAccountID(LocalData localData)
	{
		PCRecord record = localData.PCRecord;
		if (record != null && record.IsRecord())
		{
			string saved = record.LoadRecord();
			if (!string.IsNullOrEmpty(saved)) return saved;
		}
		return Guid.NewGuid().ToString("N");
	}

	/// <summary>
	/// Registers the player under the given name. didEnd(true) on success; on failure the title's
	/// registration step gets the result code (duplicate names offer the recommended name).
	/// </summary>
	public void RequestCreatePlayer(string playerName, string inviteCode, Action<bool> didEnd)
	{
		var req = NetCommand.REQ_API_PLAYER_CREATE.ToRequest() as ReqApiPlayerCreate;
		req.player_name = ZALDENEXNetAPI.StringToUTF8Base64(playerName);
		req.player_name_base = req.player_name;
		req.invite_code = inviteCode;
		req.psn_ticket = string.Empty;
		req.ConnectToServer((res) =>
		{
			SceneTitle title = GameMng.Inst.Scene as SceneTitle;
			if (title != null && title.m_registPlayerSController != null)
			{
				title.m_registPlayerSController.setServerResultCode(res.ResultCode);
			}
			if (res.IsError)
			{
				didEnd(false);
				return;
			}
			ZALDENEXApp.SharedInstance.LocalData.SavePlayerData();
			RequestPlayerData(didEnd);
		});
	}

	/// <summary>
	/// The player's data that the screens after the title read from PlayerInfo: the player sync,
	/// cards and items (AccessMng.RequestSynchroPlayerData), then the decks. didEnd(true) on success.
	/// </summary>
	static void RequestPlayerData(Action<bool> didEnd)
	{
		AccessMng.RequestSynchroPlayerData((success) =>
		{
			if (!success)
			{
				didEnd(false);
				return;
			}
			ZALDENEXNetManager.SharedInstance.NetAPI.Deck.RequestDeckGetList(didEnd);
		});
	}
}
