/*
 * Builds the multiplay_room_update_info request, which carries trend, target and a password after
 * the base fields. IsValid checks the two integers with the false flag and full int bounds, and it
 * leaves the password unchecked. All three fields are posted and packed as trend, target,
 * password, and Unpack reads the first two as ints and decodes the password from UTF-8 bytes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZALDENEX {
	namespace Net {

		public class ReqApiMultiplayRoomUpdateInfo : ReqApiBase {
			//========================
			#region === base override ===

			public ReqApiMultiplayRoomUpdateInfo()
				: base() {
			}

			public override string ApiName { get { return "multiplay_room_update_info"; } }

			public override bool IsSync { get { return false; } }
		

			/// <summary>
			/// These fields have the same names as in multiplay_room_open_check, but this request
			/// has no operation id, so the form text starts directly with trend.
			/// </summary>
			public int trend { get; set; } 
			public int target { get; set; } 
			
			public string password { get; set; } 
			

			public override bool IsValid() {
				if (!base.IsValid()) {
					return false;
				}
				// trend
				if (!IsValid_int(trend, false, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				// target
				if (!IsValid_int(target, false, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				
				// Only the two integer checks decide the result, so a null or empty password still
				// passes.
				return true;
			}

			public override string ToPostData() {
				System.Text.StringBuilder builder = new System.Text.StringBuilder();
				builder.Append(base.ToPostData());
				
				if(builder.Length > 0) { builder.Append("&"); }
				builder.Append("trend=" + trend);
				builder.Append("&target=" + target);
				builder.Append("&password=" + password);

				return builder.ToString();
			}


			public override object[] Pack() {
				List<object> list = new List<object>();

				list.AddRange(base.Pack());

				list.Add(trend);
				list.Add(target);
				list.Add(password);

				return list.ToArray();
			}

			public override void Unpack(object[] obj, ref int count) {
				base.Unpack(obj, ref count);

				trend = System.Convert.ToInt32(obj[count++]);

				target = System.Convert.ToInt32(obj[count++]);

				// The third slot must be a byte array. If it holds a string or null, as yields
				// null and Encoding.GetString throws.
				password = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);

				
			}
			#endregion

			#region === code ===




			#endregion

		} // end of class

	} // end of namespace Net

} // end of namespace ZALDENEX
