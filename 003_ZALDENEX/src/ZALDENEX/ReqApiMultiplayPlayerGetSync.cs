using UnityEngine;

namespace ZALDENEX {
	namespace Net {

		/// <summary>
		/// Player sync request for multiplayer; the base fields are its whole payload.
		/// </summary>
		public class ReqApiMultiplayPlayerGetSync : ReqApiBase {
			//========================
			#region === base override ===

			public ReqApiMultiplayPlayerGetSync()
				: base() {
			}

			public override string ApiName { get { return "multiplay_player_get_sync"; } }

			public override bool IsSync { get { return false; } }
		
			


			#endregion

			#region === code ===




			#endregion

		} // end of class

	} // end of namespace Net

} // end of namespace ZALDENEX
