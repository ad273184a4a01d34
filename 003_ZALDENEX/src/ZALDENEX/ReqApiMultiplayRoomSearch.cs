/*
 * Builds the multiplay_room_search request, which carries four integer filters: operation template
 * id, trend, and the two display fields. IsValid passes false as the flag with full int bounds for
 * every field, whereas multiplay_room_open_check passes true for the same operation and trend. All
 * four values go into the form text, the packed array and Unpack in the same order.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZALDENEX {
	namespace Net {

		public class ReqApiMultiplayRoomSearch : ReqApiBase {
			//========================
			#region === base override ===

			public ReqApiMultiplayRoomSearch()
				: base() {
			}

			public override string ApiName { get { return "multiplay_room_search"; } }

			public override bool IsSync { get { return false; } }
		

			public int operation_template_id { get; set; } 
			public int trend { get; set; } 
			public int display_target_friend_only { get; set; } 
			public int display_need_password { get; set; } 
			
			

			public override bool IsValid() {
				if (!base.IsValid()) {
					return false;
				}
				// operation_template_id
				if (!IsValid_int(operation_template_id, false, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				// trend
				if (!IsValid_int(trend, false, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				// display_target_friend_only
				if (!IsValid_int(display_target_friend_only, false, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				// display_need_password
				if (!IsValid_int(display_need_password, false, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				return true;
			}

			public override string ToPostData() {
				System.Text.StringBuilder builder = new System.Text.StringBuilder();
				builder.Append(base.ToPostData());
				
				// With an empty base, a search for operation 3 with every other field at 0 posts
				// "operation_template_id=3&trend=0&display_target_friend_only=0&display_need_password=0".
				if(builder.Length > 0) { builder.Append("&"); }
				builder.Append("operation_template_id=" + operation_template_id);
				builder.Append("&trend=" + trend);
				builder.Append("&display_target_friend_only=" + display_target_friend_only);
				builder.Append("&display_need_password=" + display_need_password);

				return builder.ToString();
			}


			public override object[] Pack() {
				List<object> list = new List<object>();

				list.AddRange(base.Pack());

				list.Add(operation_template_id);
				list.Add(trend);
				list.Add(display_target_friend_only);
				list.Add(display_need_password);

				return list.ToArray();
			}

			public override void Unpack(object[] obj, ref int count) {
				base.Unpack(obj, ref count);

				// The four ints are read from consecutive slots, so count ends four past where the
				// base left it. A value outside the int range makes Convert.ToInt32 throw.
				operation_template_id = System.Convert.ToInt32(obj[count++]);

				trend = System.Convert.ToInt32(obj[count++]);

				display_target_friend_only = System.Convert.ToInt32(obj[count++]);

				display_need_password = System.Convert.ToInt32(obj[count++]);

				
			}
			#endregion

			#region === code ===




			#endregion

		} // end of class

	} // end of namespace Net

} // end of namespace ZALDENEX
