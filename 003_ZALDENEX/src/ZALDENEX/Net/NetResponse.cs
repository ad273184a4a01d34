using System;
using System.Collections.Generic;
using ElbeRix.Unity.Net;
using UnityEngine;

namespace ZALDENEX.Net
{
	/// <summary>
	/// The answer to one NetRequest.
	/// Reply format (body of the HTTP reply to /game/api/&lt;api&gt;.php): one MessagePack array,
	/// no compression, no encryption, strings as raw UTF-8 bytes:
	///   [ [result_code, player_id, new_session_id],      element 0: RocResultCode
	///     [class_code, field1, field2, ...],              elements 1..: records, class_code =
	///     ... ]                                           (int)ServerClassCode, fields in the
	///                                                     order of that Roc class's Parse
	/// result_code is the wire code of ServerResultCodeHelper (0x1000 = success). The records are
	/// applied to NetCaches (and through it to the game state) when the result code is one that
	/// NetCaches.Update accepts. A request that got no reply (no connection, HTTP error, or a body
	/// that does not decode) is a connect error.
	/// </summary>
	public class NetResponse
	{
		private NetResponse(NetCommand cmd)
		{
			this.Command = cmd;
			this.ResultCode = ServerResultCode.RESULT_ERROR_HIGHT_PRIORITY;
			this.ResultObjects = new List<KeyValuePair<ServerClassCode, IMsgPack>>();
		}

		/// <summary>The command this answers.</summary>
		public NetCommand Command { get; private set; }

		/// <summary>No usable reply came back.</summary>
		public bool IsConnectError { get; private set; }

		/// <summary>The server answered with a result code other than SUCCESS (or ForceServerError ran).</summary>
		public bool IsServerError { get; private set; }

		public bool IsError
		{
			get
			{
				return IsConnectError || IsServerError;
			}
		}

		/// <summary>
		/// The server's result; RESULT_ERROR_HIGHT_PRIORITY for a connect error or an unknown code.
		/// </summary>
		public ServerResultCode ResultCode { get; private set; }

		/// <summary>The records of the reply, in reply order.</summary>
		public List<KeyValuePair<ServerClassCode, IMsgPack>> ResultObjects { get; private set; }

		/// <summary>
		/// Makes the response count as a server error from now on.
		/// </summary>
		public void ForceServerError()
		{
			IsServerError = true;
		}

		/// <summary>
		/// Decodes the reply of an HTTP connection; a null or failed connection is a connect error.
		/// </summary>
		public static NetResponse Create(NetCommand cmd, MCNetConnection con)
		{
			return CreateFromHttps(cmd, con == null ? null : con.ResponseData);
		}

		/// <summary>
		/// Decodes a reply body, applies it to NetCaches and shows a server error as the
		/// ZALDENEXNetManager settings allow; null data is a connect error.
		/// </summary>
		public static NetResponse CreateFromHttps(NetCommand cmd, byte[] data)
		{
			NetResponse response = new NetResponse(cmd);
			RocResultCode resultCode = response.Decode(data);
			if (resultCode == null)
			{
				response.IsConnectError = true;
				return response;
			}

			response.ResultCode = ServerResultCodeHelper.ToResult((int)resultCode.ResultCode);
			response.IsServerError = response.ResultCode != ServerResultCode.SUCCESS;

			ZALDENEXNetManager netMng = ZALDENEXNetManager.SharedInstance;
			netMng.NetCaches.Update(cmd, resultCode, response.ResultObjects);
			netMng.DispServerError(response);

			return response;
		}

		/// <summary>
		/// Fills ResultObjects from the body and returns its result code; null when there is no body
		/// or it does not decode. Records of a class code without a Roc class are skipped.
		/// </summary>
		private RocResultCode Decode(byte[] data)
		{
			if (data == null)
			{
				return null;
			}

			try
			{
				object[] objs = MsgPackHelper.Unpack(data);

				RocResultCode resultCode = new RocResultCode();
				resultCode.Parse(objs[0] as object[]);

				for (int i = 1; i < objs.Length; ++i)
				{
					object[] record = objs[i] as object[];
					ServerClassCode code = ServerClassCodeHelper.Parse(Convert.ToInt32(record[0]));
					IMsgPack obj = code.CreateInstance();
					if (obj == null)
					{
						continue;
					}
					obj.Parse(record);
					ResultObjects.Add(new KeyValuePair<ServerClassCode, IMsgPack>(code, obj));
				}
				return resultCode;
			}
			catch (Exception e)
			{
				Debug.LogError("[NetResponse] " + Command + " : reply does not decode : " + e.Message);
				ResultObjects.Clear();
				return null;
			}
		}
	}
}
