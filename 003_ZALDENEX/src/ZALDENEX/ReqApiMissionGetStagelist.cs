/*
 * Builds the mission_get_stagelist request, which carries two integers, offset and count, after
 * the base fields. IsValid checks them in order, and the first failure returns false. Form data,
 * Pack and Unpack all use the same order: base fields, then offset, then count. Any change to one
 * of these must be matched in the others.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZALDENEX {
	namespace Net {

		public class ReqApiMissionGetStagelist : ReqApiBase {
			//========================
			#region === base override ===

			public ReqApiMissionGetStagelist()
				: base() {
			}

			public override string ApiName { get { return "mission_get_stagelist"; } }

			public override bool IsSync { get { return false; } }
		
			public int offset { get; set; } 
			public int count { get; set; } 
			
			

			public override bool IsValid() {
				if (!base.IsValid()) {
					return false;
				}
				// offset
				if (!IsValid_int(offset, true, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				// count
				if (!IsValid_int(count, true, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				return true;
			}

			public override string ToPostData() {
				System.Text.StringBuilder builder = new System.Text.StringBuilder();
				builder.Append(base.ToPostData());
				
				if(builder.Length > 0) { builder.Append("&"); }
				builder.Append("offset=" + offset);
				// This pair has no conditional separator, because the previous field is always
				// present: with offset 20 and count 10 after an empty base, the text is
				// "offset=20&count=10".
				builder.Append("&count=" + count);

				return builder.ToString();
			}


			public override object[] Pack() {
				List<object> list = new List<object>();

				list.AddRange(base.Pack());

				list.Add(offset);
				list.Add(count);

				return list.ToArray();
			}

			public override void Unpack(object[] obj, ref int count) {
				base.Unpack(obj, ref count);

				// The parameter named count hides the property of the same name, so obj[count++]
				// advances the read cursor, not the request field.
				offset = System.Convert.ToInt32(obj[count++]);

				// this.count is needed to reach the property here; a plain count would assign to
				// the cursor parameter instead.
				this.count = System.Convert.ToInt32(obj[count++]);

				
			}
			#endregion

			#region === code ===




			#endregion

		} // end of class

	} // end of namespace Net

} // end of namespace ZALDENEX
