/*
 * Builds the multiplay_room_open_check request, which carries an operation template id, trend,
 * target and a password. IsValid checks the three integers, passing true as the flag and full int
 * bounds, and it never looks at the password. The post string, the packed array and Unpack all
 * follow the order operation, trend, target, password. The password slot is decoded from bytes,
 * while the other three slots are converted to int.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZALDENEX {
	namespace Net {

		public class ReqApiMultiplayRoomOpenCheck : ReqApiBase {
			//========================
			#region === base override ===

			public ReqApiMultiplayRoomOpenCheck()
				: base() {
			}

			public override string ApiName { get { return "multiplay_room_open_check"; } }

			public override bool IsSync { get { return false; } }
		

			public int operation_template_id { get; set; } 
			public int trend { get; set; } 
			public int target { get; set; } 
			
			/// <summary>
			/// The password takes part in posting and packing but not in validation.
			/// </summary>
			public string password { get; set; } 
			
			

			public override bool IsValid() {
				if (!base.IsValid()) {
					return false;
				}
				// operation_template_id
				if (!IsValid_int(operation_template_id, true, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				// trend
				if (!IsValid_int(trend, true, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				// target
				if (!IsValid_int(target, true, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				
				// Reaching this line means all three integer checks passed. Nothing in IsValid
				// constrains the password.
				return true;
			}

			public override string ToPostData() {
				System.Text.StringBuilder builder = new System.Text.StringBuilder();
				builder.Append(base.ToPostData());
				
				if(builder.Length > 0) { builder.Append("&"); }
				builder.Append("operation_template_id=" + operation_template_id);
				builder.Append("&trend=" + trend);
				builder.Append("&target=" + target);
				// The password goes into the form text unchanged; with trend 1, target 0 and
				// password "abc", the tail reads "&trend=1&target=0&password=abc".
				builder.Append("&password=" + password);

				return builder.ToString();
			}


			public override object[] Pack() {
				List<object> list = new List<object>();

				list.AddRange(base.Pack());

				list.Add(operation_template_id);
				list.Add(trend);
				list.Add(target);
				list.Add(password);

				return list.ToArray();
			}

			public override void Unpack(object[] obj, ref int count) {
				base.Unpack(obj, ref count);

				operation_template_id = System.Convert.ToInt32(obj[count++]);

				trend = System.Convert.ToInt32(obj[count++]);

				target = System.Convert.ToInt32(obj[count++]);

				// This is the fourth slot after the base, decoded from UTF-8 bytes. A slot that is
				// not a byte array becomes null, and GetString then throws.
				password = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);

				
			}
			#endregion

			#region === code ===




			#endregion

		} // end of class

	} // end of namespace Net

} // end of namespace ZALDENEX
