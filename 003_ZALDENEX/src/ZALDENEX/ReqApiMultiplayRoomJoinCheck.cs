/*
 * Builds the multiplay_room_join_check request, which carries a leader id, an open time and a
 * password after the base fields. IsValid checks only the two integers, so password can be null or
 * empty and still pass. All three fields are posted and packed in the order leader, time,
 * password, and Unpack reads them back in that order, decoding the password from bytes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZALDENEX {
	namespace Net {

		public class ReqApiMultiplayRoomJoinCheck : ReqApiBase {
			//========================
			#region === base override ===

			public ReqApiMultiplayRoomJoinCheck()
				: base() {
			}

			public override string ApiName { get { return "multiplay_room_join_check"; } }

			public override bool IsSync { get { return false; } }
		

			public int leader_player_id { get; set; } 
			
			/// <summary>
			/// The open time is an int here, while start_datetime in multiplay_network_qa is a
			/// long. Both the validation and Unpack use the int versions.
			/// </summary>
			public int open_datetime { get; set; } 
			
			public string password { get; set; } 
			

			public override bool IsValid() {
				if (!base.IsValid()) {
					return false;
				}
				// leader_player_id
				if (!IsValid_int(leader_player_id, true, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				// open_datetime
				if (!IsValid_int(open_datetime, false, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				return true;
			}

			public override string ToPostData() {
				System.Text.StringBuilder builder = new System.Text.StringBuilder();
				builder.Append(base.ToPostData());
				
				if(builder.Length > 0) { builder.Append("&"); }
				builder.Append("leader_player_id=" + leader_player_id);
				builder.Append("&open_datetime=" + open_datetime);
				// A null password is written as "&password=" because string concatenation treats
				// null as empty.
				builder.Append("&password=" + password);

				return builder.ToString();
			}


			public override object[] Pack() {
				List<object> list = new List<object>();

				list.AddRange(base.Pack());

				list.Add(leader_player_id);
				list.Add(open_datetime);
				list.Add(password);

				return list.ToArray();
			}

			public override void Unpack(object[] obj, ref int count) {
				base.Unpack(obj, ref count);

				leader_player_id = System.Convert.ToInt32(obj[count++]);

				// Convert.ToInt32 throws OverflowException if the packed open time is beyond the
				// int range.
				open_datetime = System.Convert.ToInt32(obj[count++]);

				// The password slot must hold a byte array, which is decoded as UTF-8. A string or
				// null here gives null from as, and GetString throws.
				password = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);

				
			}
			#endregion

			#region === code ===




			#endregion

		} // end of class

	} // end of namespace Net

} // end of namespace ZALDENEX
