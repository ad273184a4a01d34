using UnityEngine;

namespace ZALDENEX {
	namespace Net {

		/// <summary>
		/// Multiplayer main menu request; it adds no fields beyond the base class.
		/// </summary>
		public class ReqApiMultiplayMainmenu : ReqApiBase {
			//========================
			#region === base override ===

			public ReqApiMultiplayMainmenu()
				: base() {
			}

			public override string ApiName { get { return "multiplay_mainmenu"; } }

			public override bool IsSync { get { return false; } }
		
			


			#endregion

			#region === code ===




			#endregion

		} // end of class

	} // end of namespace Net

} // end of namespace ZALDENEX
