using UnityEngine;

namespace ZALDENEX {
	namespace Net {

		/// <summary>
		/// Closes the current room; it carries no fields beyond the base class.
		/// </summary>
		public class ReqApiMultiplayRoomClose : ReqApiBase {
			//========================
			#region === base override ===

			public ReqApiMultiplayRoomClose()
				: base() {
			}

			public override string ApiName { get { return "multiplay_room_close"; } }

			public override bool IsSync { get { return false; } }
		
			


			#endregion

			#region === code ===




			#endregion

		} // end of class

	} // end of namespace Net

} // end of namespace ZALDENEX
