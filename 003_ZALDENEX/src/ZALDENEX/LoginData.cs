using System;
using System.Collections.Generic;
using MsgPack;
using ElbeRix.Unity.IO;

using ZALDENEX.Net;

namespace ZALDENEX
{
	/// <summary>
	/// The local login record: the account ID the server knows this device by, how far player
	/// registration got, and what the last login reply said. Saved in its own encrypted file.
	/// </summary>
	public class LoginData
	{
		/// <summary>
		/// How far this device got with the account.
		/// </summary>
		public enum State
		{
			None,
			CreatedAccount,
			CreatedPlayer,
		}

		private readonly string PACK_KEY = "PACK_KEY_PLACEHOLDER";

		public string AccountID { get; private set; }
		public State LoginState { get; private set; }
		public bool IsCreatePlayer { get; private set; }
		public int TutorialCount { get; private set; }
		public ulong BirthDatetime { get; private set; }
		public ulong LastLoginTime { get; private set; }

		private string FileName { get { return ClientDefine.SaveDataDirectoryPath + "/0001.dat"; } }

		public LoginData()
		{
			AccountID = string.Empty;
			LoginState = State.None;
		}

		public void SetAccountID(string accountID)
		{
			AccountID = accountID;
			if (LoginState == State.None) LoginState = State.CreatedAccount;
		}

		public void ChangeState(State state)
		{
			LoginState = state;
		}

		/// <summary>
		/// Takes what the login reply tells about the player.
		/// </summary>
		public void UpdateFrom(RocLogin o)
		{
			if (o == null) return;
			IsCreatePlayer = o.IsCreatePlayer != 0;
			TutorialCount = o.TutorialCount;
			BirthDatetime = o.BirthDatetime;
			LastLoginTime = o.ServerTime;
			if (IsCreatePlayer) LoginState = State.CreatedPlayer;
		}

		/// <summary>
		/// Writes the record to its file.
		/// </summary>
		public void Pack()
		{
			object[] list = new object[]
			{
				AccountID,
				(int)LoginState,
				IsCreatePlayer,
				TutorialCount,
				BirthDatetime,
				LastLoginTime,
			};
			try
			{
				byte[] packData = new BoxingPacker().Pack(new object[] { list });
				MCEncryptHelper.WriteToFile(packData, PACK_KEY, FileName);
			}
			catch (Exception e)
			{
				ZALDENEXApp.SharedInstance.SetError(e);
			}
		}

		/// <summary>
		/// Reads the record from its file; a missing or unreadable file leaves the record empty.
		/// </summary>
		public void Unpack()
		{
			if (!IO.File.Exists(FileName)) return;

			byte[] read = MCEncryptHelper.ReadFromFile(PACK_KEY, FileName);
			if (read == null) return;
			object[] objList = MsgPackHelper.Unpack(read);
			object[] list = objList[0] as object[];
			if (list == null) return;

			int i = 0;
			AccountID = ToStr(list[i++]);
			LoginState = (State)Convert.ToInt32(list[i++]);
			IsCreatePlayer = Convert.ToBoolean(list[i++]);
			TutorialCount = Convert.ToInt32(list[i++]);
			BirthDatetime = Convert.ToUInt64(list[i++]);
			LastLoginTime = Convert.ToUInt64(list[i++]);
		}

		static string ToStr(object o)
		{
			byte[] bytes = o as byte[];
			if (bytes != null) return System.Text.Encoding.UTF8.GetString(bytes);
			return o == null ? string.Empty : o.ToString();
		}
	}
}
