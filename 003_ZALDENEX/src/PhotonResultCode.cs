/// <summary>
/// The outcomes PhotonConnectCtrl logs, and their log text.
/// </summary>
public static class PhotonResultCode
{
	public enum ResultCode
	{
		/// <summary>
		/// Members take default values from 0 in declaration order, so inserting one shifts the
		/// number of every member after it; anything that stores or compares the numbers would
		/// change.
		/// </summary>
		CONNECT_SUCCESS,
		DISCONNECT_SUCCESS,
		CONNECT_TO_SERVER_FAILURE,
		CONNECT_FAILURE,
		JOINED_LOBBY,
		LEFT_LOBBY,
		CREATED_ROOM,
		LOCALUSER_JOINED_ROOM,
		LOCALUSER_LEFT_ROOM,
		PLAYER_JOINED_ROOM,
		PLAYER_LEFT_ROOM,
		ROOM_PROPERTIES_CHANGE,
		FAILURE_CREATED_ROOM,
		FAILURE_JOINED_ROOM,
		ALREADY_JOIN_ROOM,
		ALREADY_CREATE_ROOM,
		NOT_YET_JOIN_ROOM,
	}

	/// <summary>
	/// The log line of the code; detail (a room name, player ID or cause) follows it.
	/// </summary>
	public static string ToLogString(ResultCode code, string detail = null)
	{
		string text;
		// Each case sets text and breaks, and default covers the rest, so text is always assigned
		// when the return is reached.
		switch (code)
		{
			case ResultCode.CONNECT_SUCCESS: text = "connected to Photon"; break;
			case ResultCode.DISCONNECT_SUCCESS: text = "disconnected from Photon"; break;
			case ResultCode.CONNECT_TO_SERVER_FAILURE: text = "could not connect to the server"; break;
			case ResultCode.CONNECT_FAILURE: text = "connection lost"; break;
			case ResultCode.JOINED_LOBBY: text = "joined the lobby"; break;
			case ResultCode.LEFT_LOBBY: text = "left the lobby"; break;
			case ResultCode.CREATED_ROOM: text = "created a room, master client"; break;
			case ResultCode.LOCALUSER_JOINED_ROOM: text = "joined the room as player"; break;
			case ResultCode.LOCALUSER_LEFT_ROOM: text = "left the room, player"; break;
			case ResultCode.PLAYER_JOINED_ROOM: text = "a player joined the room"; break;
			case ResultCode.PLAYER_LEFT_ROOM: text = "a player left the room"; break;
			case ResultCode.ROOM_PROPERTIES_CHANGE: text = "room properties changed"; break;
			case ResultCode.FAILURE_CREATED_ROOM: text = "room not created"; break;
			case ResultCode.FAILURE_JOINED_ROOM: text = "room not joined"; break;
			case ResultCode.ALREADY_JOIN_ROOM: text = "already in a room"; break;
			case ResultCode.ALREADY_CREATE_ROOM: text = "a room was created already"; break;
			case ResultCode.NOT_YET_JOIN_ROOM: text = "not in a room"; break;
			// A value with no case, such as a new member or an integer cast to ResultCode, still
			// logs: ToString gives the member name, or the number when it matches no member.
			default: text = code.ToString(); break;
		}
		// A null or empty detail returns the phrase alone; otherwise it follows a colon and space,
		// e.g. NOT_YET_JOIN_ROOM with "7" gives "not in a room: 7".
		return string.IsNullOrEmpty(detail) ? text : text + ": " + detail;
	}
}
