/*
 * Builds the mission_step request, which carries a scenario id and a junction value after the base
 * fields. IsValid checks the id across the full int range and junction with bounds 0 and 1. Form
 * data, Pack and Unpack all list the id before junction, so the positions in the packed array stay
 * in step.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZALDENEX {
	namespace Net {

		public class ReqApiMissionStep : ReqApiBase {
			//========================
			#region === base override ===

			public ReqApiMissionStep()
				: base() {
			}

			public override string ApiName { get { return "mission_step"; } }

			public override bool IsSync { get { return false; } }
		

			public int mission_scenario_id { get; set; } 
			public int junction { get; set; } 
			
			

			public override bool IsValid() {
				if (!base.IsValid()) {
					return false;
				}
				// mission_scenario_id
				if (!IsValid_int(mission_scenario_id, true, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				// junction
				if (!IsValid_int(junction, false, 0, 1)) {
					return false;
				}
				
				return true;
			}

			public override string ToPostData() {
				System.Text.StringBuilder builder = new System.Text.StringBuilder();
				builder.Append(base.ToPostData());
				
				if(builder.Length > 0) { builder.Append("&"); }
				builder.Append("mission_scenario_id=" + mission_scenario_id);
				builder.Append("&junction=" + junction);

				return builder.ToString();
			}


			public override object[] Pack() {
				List<object> list = new List<object>();

				list.AddRange(base.Pack());

				list.Add(mission_scenario_id);
				list.Add(junction);

				return list.ToArray();
			}

			public override void Unpack(object[] obj, ref int count) {
				base.Unpack(obj, ref count);

				// Reads the id and then junction from consecutive slots. Swapping these two lines
				// would silently exchange the two values.
				mission_scenario_id = System.Convert.ToInt32(obj[count++]);

				junction = System.Convert.ToInt32(obj[count++]);

				
			}
			#endregion

			#region === code ===




			#endregion

		} // end of class

	} // end of namespace Net

} // end of namespace ZALDENEX
