using UnityEngine;

namespace ZALDENEX {
	namespace Net {

		/// <summary>
		/// Keep-alive for an open room; the base fields are the whole payload.
		/// </summary>
		public class ReqApiMultiplayRoomKeepalive : ReqApiBase {
			//========================
			#region === base override ===

			public ReqApiMultiplayRoomKeepalive()
				: base() {
			}

			public override string ApiName { get { return "multiplay_room_keepalive"; } }

			public override bool IsSync { get { return false; } }
		
			


			#endregion

			#region === code ===




			#endregion

		} // end of class

	} // end of namespace Net

} // end of namespace ZALDENEX
