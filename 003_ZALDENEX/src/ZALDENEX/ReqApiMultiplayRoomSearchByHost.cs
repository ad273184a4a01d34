/*
 * Builds the multiplay_room_search_by_host request, which carries an operation template id, a
 * leader name and a display limit. IsValid checks the two integers, passing false as the flag and
 * full int bounds, and it skips the name. Form data, Pack and Unpack all place the name between
 * the two integers, so Unpack reads int, bytes, int.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZALDENEX {
	namespace Net {

		public class ReqApiMultiplayRoomSearchByHost : ReqApiBase {
			//========================
			#region === base override ===

			public ReqApiMultiplayRoomSearchByHost()
				: base() {
			}

			public override string ApiName { get { return "multiplay_room_search_by_host"; } }

			public override bool IsSync { get { return false; } }
		

			public int operation_template_id { get; set; } 
			
			/// <summary>
			/// The name is posted and packed, but IsValid never checks it.
			/// </summary>
			public string leader_player_name { get; set; } 
			
			public int display_limit_friend { get; set; } 
			
			

			public override bool IsValid() {
				if (!base.IsValid()) {
					return false;
				}
				// operation_template_id
				if (!IsValid_int(operation_template_id, false, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				
				// display_limit_friend
				if (!IsValid_int(display_limit_friend, false, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				// Passing both integer checks is enough for the request to be valid, whatever the
				// name holds, null included.
				return true;
			}

			public override string ToPostData() {
				System.Text.StringBuilder builder = new System.Text.StringBuilder();
				builder.Append(base.ToPostData());
				
				if(builder.Length > 0) { builder.Append("&"); }
				builder.Append("operation_template_id=" + operation_template_id);
				// The name is appended unchanged, and a null name yields "&leader_player_name=".
				builder.Append("&leader_player_name=" + leader_player_name);
				builder.Append("&display_limit_friend=" + display_limit_friend);

				return builder.ToString();
			}


			public override object[] Pack() {
				List<object> list = new List<object>();

				list.AddRange(base.Pack());

				list.Add(operation_template_id);
				list.Add(leader_player_name);
				list.Add(display_limit_friend);

				return list.ToArray();
			}

			public override void Unpack(object[] obj, ref int count) {
				base.Unpack(obj, ref count);

				operation_template_id = System.Convert.ToInt32(obj[count++]);

				// The middle slot must be a byte array decoded as UTF-8. Any other type becomes
				// null under as, and GetString throws on null.
				leader_player_name = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);

				display_limit_friend = System.Convert.ToInt32(obj[count++]);

				
			}
			#endregion

			#region === code ===




			#endregion

		} // end of class

	} // end of namespace Net

} // end of namespace ZALDENEX
