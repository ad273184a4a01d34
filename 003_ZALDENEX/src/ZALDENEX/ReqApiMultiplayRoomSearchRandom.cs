/*
 * Builds the multiplay_room_search_random request, which carries only an operation template id
 * after the base fields. IsValid checks it with the false flag and full int bounds, ToPostData
 * appends it as one form field, and Pack and Unpack store and restore it in the single slot that
 * follows the base slots.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZALDENEX {
	namespace Net {

		public class ReqApiMultiplayRoomSearchRandom : ReqApiBase {
			//========================
			#region === base override ===

			public ReqApiMultiplayRoomSearchRandom()
				: base() {
			}

			public override string ApiName { get { return "multiplay_room_search_random"; } }

			public override bool IsSync { get { return false; } }
		
			public int operation_template_id { get; set; } 
			
			

			public override bool IsValid() {
				if (!base.IsValid()) {
					return false;
				}
				// operation_template_id
				if (!IsValid_int(operation_template_id, false, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				return true;
			}

			public override string ToPostData() {
				System.Text.StringBuilder builder = new System.Text.StringBuilder();
				builder.Append(base.ToPostData());
				
				// The "&" is added only if the base produced text: operation 4 gives
				// "operation_template_id=4" on its own, or "a=1&operation_template_id=4" after
				// base text "a=1".
				if(builder.Length > 0) { builder.Append("&"); }
				builder.Append("operation_template_id=" + operation_template_id);

				return builder.ToString();
			}


			public override object[] Pack() {
				List<object> list = new List<object>();

				list.AddRange(base.Pack());

				list.Add(operation_template_id);

				return list.ToArray();
			}

			public override void Unpack(object[] obj, ref int count) {
				base.Unpack(obj, ref count);

				// This reads one slot and moves count by one. Convert.ToInt32 throws if the value
				// does not fit an int.
				operation_template_id = System.Convert.ToInt32(obj[count++]);

				
			}
			#endregion

			#region === code ===




			#endregion

		} // end of class

	} // end of namespace Net

} // end of namespace ZALDENEX
