/*
 * Builds the multiplay_result request, which reports a finished session: the leader, the
 * operation, the clear flag and time, three shot counts, a comma-separated player id list and the
 * failed wave index. IsValid runs the base check first and then checks the fields in declaration
 * order, passing true as the flag for the two ids, the clear flag and the player list, and false
 * for the rest. ToPostData, Pack and Unpack share one field order. A string sits in the eighth
 * slot after the base, so Unpack must decode that slot as bytes while the slots around it are
 * converted as integers.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZALDENEX {
	namespace Net {

		public class ReqApiMultiplayResult : ReqApiBase {
			//========================
			#region === base override ===

			public ReqApiMultiplayResult()
				: base() {
			}

			public override string ApiName { get { return "multiplay_result"; } }

			public override bool IsSync { get { return false; } }
		

			public int leader_player_id { get; set; } 
			public int operation_template_id { get; set; } 
			public int result_clear_flg { get; set; } 
			public int result_clear_time { get; set; } 
			public int result_total_shot { get; set; } 
			public int result_success_shot { get; set; } 
			public int result_head_shot { get; set; } 
			
			/// <summary>
			/// Stored as one string, not a list, so the ids travel as a single form value and a
			/// single packed slot.
			/// </summary>
			public string player_id_list_csv { get; set; } 
			
			public int failed_wave_index { get; set; } 
			
			

			public override bool IsValid() {
				if (!base.IsValid()) {
					return false;
				}
				// leader_player_id
				if (!IsValid_int(leader_player_id, true, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				// operation_template_id
				if (!IsValid_int(operation_template_id, true, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				// result_clear_flg
				if (!IsValid_int(result_clear_flg, true, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				// result_clear_time
				if (!IsValid_int(result_clear_time, false, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				// result_total_shot
				if (!IsValid_int(result_total_shot, false, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				// result_success_shot
				if (!IsValid_int(result_success_shot, false, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				// result_head_shot
				if (!IsValid_int(result_head_shot, false, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				
				// player_id_list_csv
				if (!IsValid_string(player_id_list_csv, true)) {
					return false;
				}
				

				// failed_wave_index
				if (!IsValid_int(failed_wave_index, false, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				return true;
			}

			public override string ToPostData() {
				System.Text.StringBuilder builder = new System.Text.StringBuilder();
				builder.Append(base.ToPostData());
				
				if(builder.Length > 0) { builder.Append("&"); }
				builder.Append("leader_player_id=" + leader_player_id);
				builder.Append("&operation_template_id=" + operation_template_id);
				builder.Append("&result_clear_flg=" + result_clear_flg);
				builder.Append("&result_clear_time=" + result_clear_time);
				builder.Append("&result_total_shot=" + result_total_shot);
				builder.Append("&result_success_shot=" + result_success_shot);
				builder.Append("&result_head_shot=" + result_head_shot);
				// The list is appended unchanged, so for ids 11, 12 and 13 the pair reads
				// "&player_id_list_csv=11,12,13".
				builder.Append("&player_id_list_csv=" + player_id_list_csv);
				builder.Append("&failed_wave_index=" + failed_wave_index);

				return builder.ToString();
			}


			public override object[] Pack() {
				List<object> list = new List<object>();

				list.AddRange(base.Pack());

				list.Add(leader_player_id);
				list.Add(operation_template_id);
				list.Add(result_clear_flg);
				list.Add(result_clear_time);
				list.Add(result_total_shot);
				list.Add(result_success_shot);
				list.Add(result_head_shot);
				// The position of the string in the packed array matters: it comes after the seven
				// ints and before failed_wave_index.
				list.Add(player_id_list_csv);
				list.Add(failed_wave_index);

				return list.ToArray();
			}

			public override void Unpack(object[] obj, ref int count) {
				base.Unpack(obj, ref count);

				leader_player_id = System.Convert.ToInt32(obj[count++]);

				operation_template_id = System.Convert.ToInt32(obj[count++]);

				result_clear_flg = System.Convert.ToInt32(obj[count++]);

				result_clear_time = System.Convert.ToInt32(obj[count++]);

				result_total_shot = System.Convert.ToInt32(obj[count++]);

				result_success_shot = System.Convert.ToInt32(obj[count++]);

				result_head_shot = System.Convert.ToInt32(obj[count++]);

				// The eighth slot after the base must hold UTF-8 bytes. If another type sits
				// there, as yields null and Encoding.GetString throws.
				player_id_list_csv = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);

				// The last slot is read as an int. After this, count stands nine slots past the
				// point where the base finished reading.
				failed_wave_index = System.Convert.ToInt32(obj[count++]);

				
			}
			#endregion

			#region === code ===




			#endregion

		} // end of class

	} // end of namespace Net

} // end of namespace ZALDENEX
