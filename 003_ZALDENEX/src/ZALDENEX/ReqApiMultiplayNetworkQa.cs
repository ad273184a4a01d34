/*
 * Builds the multiplay_network_qa request, which reports an operation, a leader, a start time, two
 * ping figures and two free-text network fields. IsValid checks the five numeric fields, but it
 * never inspects the two strings. ToPostData writes all seven fields. Pack adds each field as its
 * own type, and Unpack reads the slots back in the same order, converting the long and the ints
 * and decoding the strings from UTF-8 bytes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZALDENEX {
	namespace Net {

		public class ReqApiMultiplayNetworkQa : ReqApiBase {
			//========================
			#region === base override ===

			public ReqApiMultiplayNetworkQa()
				: base() {
			}

			public override string ApiName { get { return "multiplay_network_qa"; } }

			public override bool IsSync { get { return false; } }
		

			public int operation_template_id { get; set; } 
			public int leader_player_id { get; set; } 
			
			/// <summary>
			/// start_datetime is the only long field in these requests, so it is validated with
			/// IsValid_long and read back with Convert.ToInt64.
			/// </summary>
			public long start_datetime { get; set; } 
			
			public int ping_ave { get; set; } 
			public int ping_max { get; set; } 
			
			public string info_network_delay { get; set; } 
			public string info_network_loss { get; set; } 

			

			public override bool IsValid() {
				if (!base.IsValid()) {
					return false;
				}
				// operation_template_id
				if (!IsValid_int(operation_template_id, true, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				// leader_player_id
				if (!IsValid_int(leader_player_id, true, int.MinValue, int.MaxValue)) {
					return false;
				}
				

				// start_datetime
				if (!IsValid_long(start_datetime, false, long.MinValue, long.MaxValue)) {
					return false;
				}
				
				// ping_ave
				if (!IsValid_int(ping_ave, false, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				// ping_max
				if (!IsValid_int(ping_max, false, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				return true;
			}

			public override string ToPostData() {
				System.Text.StringBuilder builder = new System.Text.StringBuilder();
				builder.Append(base.ToPostData());
				
				if(builder.Length > 0) { builder.Append("&"); }
				builder.Append("operation_template_id=" + operation_template_id);
				builder.Append("&leader_player_id=" + leader_player_id);
				builder.Append("&start_datetime=" + start_datetime);
				builder.Append("&ping_ave=" + ping_ave);
				builder.Append("&ping_max=" + ping_max);
				// The strings are concatenated as they are; a null string becomes empty under
				// string concatenation, so a missing delay value yields "&info_network_delay=".
				builder.Append("&info_network_delay=" + info_network_delay);
				builder.Append("&info_network_loss=" + info_network_loss);

				return builder.ToString();
			}


			public override object[] Pack() {
				List<object> list = new List<object>();

				list.AddRange(base.Pack());

				list.Add(operation_template_id);
				list.Add(leader_player_id);
				list.Add(start_datetime);
				list.Add(ping_ave);
				list.Add(ping_max);
				list.Add(info_network_delay);
				list.Add(info_network_loss);

				return list.ToArray();
			}

			public override void Unpack(object[] obj, ref int count) {
				base.Unpack(obj, ref count);

				operation_template_id = System.Convert.ToInt32(obj[count++]);

				leader_player_id = System.Convert.ToInt32(obj[count++]);

				// ToInt64 keeps the full range of the timestamp, and using ToInt32 here would
				// throw for values above int.MaxValue.
				start_datetime = System.Convert.ToInt64(obj[count++]);

				ping_ave = System.Convert.ToInt32(obj[count++]);

				ping_max = System.Convert.ToInt32(obj[count++]);

				// Unpack expects this slot to hold a byte array, even though Pack stores a string.
				// With as, any other type becomes null, and Encoding.GetString throws on null.
				info_network_delay = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);

				info_network_loss = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);

				
			}
			#endregion

			#region === code ===




			#endregion

		} // end of class

	} // end of namespace Net

} // end of namespace ZALDENEX
