/*
 * Builds the multiplay_room_join_or_remove request, which carries a single string of party player
 * ids after the base fields. IsValid checks that string with IsValid_string, passing true. The
 * string is posted unchanged, packed as one slot and read back by decoding UTF-8 bytes from that
 * slot.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZALDENEX {
	namespace Net {

		public class ReqApiMultiplayRoomJoinOrRemove : ReqApiBase {
			//========================
			#region === base override ===

			public ReqApiMultiplayRoomJoinOrRemove()
				: base() {
			}

			public override string ApiName { get { return "multiplay_room_join_or_remove"; } }

			public override bool IsSync { get { return false; } }
		
			public string party_player_id_csv { get; set; } 
			
			

			public override bool IsValid() {
				if (!base.IsValid()) {
					return false;
				}
				// party_player_id_csv
				if (!IsValid_string(party_player_id_csv, true)) {
					return false;
				}
				
				return true;
			}

			public override string ToPostData() {
				System.Text.StringBuilder builder = new System.Text.StringBuilder();
				builder.Append(base.ToPostData());
				
				if(builder.Length > 0) { builder.Append("&"); }
				// The ids are appended as given, so "5,6" after a base text "a=1" yields
				// "a=1&party_player_id_csv=5,6".
				builder.Append("party_player_id_csv=" + party_player_id_csv);

				return builder.ToString();
			}


			public override object[] Pack() {
				List<object> list = new List<object>();

				list.AddRange(base.Pack());

				list.Add(party_player_id_csv);

				return list.ToArray();
			}

			public override void Unpack(object[] obj, ref int count) {
				base.Unpack(obj, ref count);

				// This reads the only slot after the base, and it must be a byte array: as gives
				// null for any other type, and GetString throws on null.
				party_player_id_csv = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);

				
			}
			#endregion

			#region === code ===




			#endregion

		} // end of class

	} // end of namespace Net

} // end of namespace ZALDENEX
