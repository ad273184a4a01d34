/*
 * Builds the mission_get_lastinfo request, which carries one integer, mission_scenario_id, after
 * the fields ReqApiBase contributes. IsValid runs the base check before the id check. ToPostData
 * appends the id as a form field. Pack and Unpack put the id in the slot right after the base
 * slots, so the two methods must keep the same order.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZALDENEX {
	namespace Net {

		public class ReqApiMissionGetLastinfo : ReqApiBase {
			//========================
			#region === base override ===

			public ReqApiMissionGetLastinfo()
				: base() {
			}

			public override string ApiName { get { return "mission_get_lastinfo"; } }

			public override bool IsSync { get { return false; } }
		

			public int mission_scenario_id { get; set; } 
			
			

			public override bool IsValid() {
				if (!base.IsValid()) {
					return false;
				}
				// mission_scenario_id
				if (!IsValid_int(mission_scenario_id, true, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				return true;
			}

			public override string ToPostData() {
				System.Text.StringBuilder builder = new System.Text.StringBuilder();
				builder.Append(base.ToPostData());
				
				// The separator is added only when the base produced text: with base text "a=1"
				// and id 5 the result is "a=1&mission_scenario_id=5", and with an empty base it is
				// "mission_scenario_id=5".
				if(builder.Length > 0) { builder.Append("&"); }
				builder.Append("mission_scenario_id=" + mission_scenario_id);

				return builder.ToString();
			}


			public override object[] Pack() {
				List<object> list = new List<object>();

				list.AddRange(base.Pack());

				list.Add(mission_scenario_id);

				return list.ToArray();
			}

			public override void Unpack(object[] obj, ref int count) {
				base.Unpack(obj, ref count);

				// count is a shared read cursor: if the base consumed obj[0] to obj[2], this reads
				// obj[3] and leaves count at 4.
				mission_scenario_id = System.Convert.ToInt32(obj[count++]);

				
			}
			#endregion

			#region === code ===




			#endregion

		} // end of class

	} // end of namespace Net

} // end of namespace ZALDENEX
