using UnityEngine;

namespace ZALDENEX {
	namespace Net {

		/// <summary>
		/// Request with no fields of its own; it sends only what the base class supplies.
		/// </summary>
		public class ReqApiMissionRemoveDebri : ReqApiBase {
			//========================
			#region === base override ===

			public ReqApiMissionRemoveDebri()
				: base() {
			}

			public override string ApiName { get { return "mission_remove_debri"; } }

			public override bool IsSync { get { return false; } }
		
			


			#endregion

			#region === code ===




			#endregion

		} // end of class

	} // end of namespace Net

} // end of namespace ZALDENEX
