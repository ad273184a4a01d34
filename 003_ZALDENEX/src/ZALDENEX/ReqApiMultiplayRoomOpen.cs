/*
 * Builds the multiplay_room_open request, which carries an integer index and a room id string
 * after the base fields. IsValid checks both, passing true as the flag for each. Form data and the
 * packed array both put the index first and the room id second, and Unpack reads them in that
 * order, decoding the room id from UTF-8 bytes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZALDENEX {
	namespace Net {

		public class ReqApiMultiplayRoomOpen : ReqApiBase {
			//========================
			#region === base override ===

			public ReqApiMultiplayRoomOpen()
				: base() {
			}

			public override string ApiName { get { return "multiplay_room_open"; } }

			public override bool IsSync { get { return false; } }
		
			public int photon_index { get; set; } 
			public string photon_room_id { get; set; } 
			
			

			public override bool IsValid() {
				if (!base.IsValid()) {
					return false;
				}
				// photon_index
				if (!IsValid_int(photon_index, true, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				// photon_room_id
				if (!IsValid_string(photon_room_id, true)) {
					return false;
				}
				
				return true;
			}

			public override string ToPostData() {
				System.Text.StringBuilder builder = new System.Text.StringBuilder();
				builder.Append(base.ToPostData());
				
				if(builder.Length > 0) { builder.Append("&"); }
				builder.Append("photon_index=" + photon_index);
				// The room id follows the index: index 2 and room "r1" after an empty base give
				// "photon_index=2&photon_room_id=r1".
				builder.Append("&photon_room_id=" + photon_room_id);

				return builder.ToString();
			}


			public override object[] Pack() {
				List<object> list = new List<object>();

				list.AddRange(base.Pack());

				list.Add(photon_index);
				list.Add(photon_room_id);

				return list.ToArray();
			}

			public override void Unpack(object[] obj, ref int count) {
				base.Unpack(obj, ref count);

				photon_index = System.Convert.ToInt32(obj[count++]);

				// Pack stores the room id as a string, but Unpack expects a byte array in this
				// slot. Any other type becomes null under as, and Encoding.GetString throws on
				// null.
				photon_room_id = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);

				
			}
			#endregion

			#region === code ===




			#endregion

		} // end of class

	} // end of namespace Net

} // end of namespace ZALDENEX
