/*
 * Builds the mission_process request from a scenario id and three integer fields: direction,
 * success and use. Validation passes bounds 0 and 1 for the three integers and the full int range
 * for the id. Every method walks the fields in the same order: id, direction, success, use. Unpack
 * therefore relies on Pack having written them in exactly that sequence after the base slots.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZALDENEX {
	namespace Net {

		public class ReqApiMissionProcess : ReqApiBase {
			//========================
			#region === base override ===

			public ReqApiMissionProcess()
				: base() {
			}

			public override string ApiName { get { return "mission_process"; } }

			public override bool IsSync { get { return false; } }
		

			public int mission_scenario_id { get; set; } 
			public int direction { get; set; } 
			public int success { get; set; } 
			public int use { get; set; } 
			
			

			public override bool IsValid() {
				if (!base.IsValid()) {
					return false;
				}
				// mission_scenario_id
				if (!IsValid_int(mission_scenario_id, true, int.MinValue, int.MaxValue)) {
					return false;
				}
				
				// direction
				if (!IsValid_int(direction, false, 0, 1)) {
					return false;
				}
				
				// success
				if (!IsValid_int(success, false, 0, 1)) {
					return false;
				}
				
				// use
				if (!IsValid_int(use, false, 0, 1)) {
					return false;
				}
				
				return true;
			}

			public override string ToPostData() {
				System.Text.StringBuilder builder = new System.Text.StringBuilder();
				builder.Append(base.ToPostData());
				
				if(builder.Length > 0) { builder.Append("&"); }
				// Later fields carry their own leading "&": id 7, direction 1, success 0 and use 1
				// produce "mission_scenario_id=7&direction=1&success=0&use=1".
				builder.Append("mission_scenario_id=" + mission_scenario_id);
				builder.Append("&direction=" + direction);
				builder.Append("&success=" + success);
				builder.Append("&use=" + use);

				return builder.ToString();
			}


			public override object[] Pack() {
				List<object> list = new List<object>();

				list.AddRange(base.Pack());

				list.Add(mission_scenario_id);
				list.Add(direction);
				list.Add(success);
				list.Add(use);

				return list.ToArray();
			}

			public override void Unpack(object[] obj, ref int count) {
				base.Unpack(obj, ref count);

				// Four slots are read after the base, and count advances by 4. Convert.ToInt32
				// throws if a slot holds a value outside the int range.
				mission_scenario_id = System.Convert.ToInt32(obj[count++]);

				direction = System.Convert.ToInt32(obj[count++]);

				success = System.Convert.ToInt32(obj[count++]);

				use = System.Convert.ToInt32(obj[count++]);

				
			}
			#endregion

			#region === code ===




			#endregion

		} // end of class

	} // end of namespace Net

} // end of namespace ZALDENEX
