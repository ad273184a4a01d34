// Game server stand-in: the reply to one API call, in the form the client's NetResponse decodes.
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// One MessagePack array: [result_code, player_id, new_session_id] (RocResultCode), then each
	/// record as [class_code, fields...].
	/// </summary>
	public class ApiReply
	{
		public ApiReply(uint resultCode, int playerId, int sessionId)
		{
			ResultCode = resultCode;
			PlayerId = playerId;
			SessionId = sessionId;
			RecordNames = new List<string>();
			Records = new List<object>();
		}

		public uint ResultCode { get; private set; }
		public int PlayerId { get; private set; }
		public int SessionId { get; private set; }

		/// <summary>The Roc names of the records, for the log.</summary>
		public List<string> RecordNames { get; private set; }

		/// <summary>The records' wire arrays.</summary>
		public List<object> Records { get; private set; }

		public void Add(string name, List<object> record)
		{
			RecordNames.Add(name);
			Records.Add(record);
		}

		/// <summary>
		/// The reply body.
		/// </summary>
		public byte[] ToBytes()
		{
			List<object> reply = new List<object>();
			reply.Add(new List<object> { ResultCode, PlayerId, SessionId });
			reply.AddRange(Records);
			return WireWriter.Pack(reply);
		}
	}
}
