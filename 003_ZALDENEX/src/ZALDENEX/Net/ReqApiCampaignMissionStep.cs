/*
 * Holds a campaign template id, quest id and mission id plus a junction value, and turns them into
 * either a form-encoded body or a flat object array. Each member first calls ReqApiBase and then
 * handles this type's four fields in one fixed order: template, quest, mission, junction. IsValid
 * should pass before ToPostData or Pack is used, and Unpack must read slots in the same order Pack
 * wrote them.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
    public class ReqApiCampaignMissionStep : ReqApiBase
    {
        public ReqApiCampaignMissionStep()
        { }

        public override string ApiName{get{return "campaign_mission_step";}}
        public override bool IsSync{get{return false;}}

        public int campaign_template_id { get; set; }
        public int campaign_quest_id { get; set; }
        public int campaign_mission_id { get; set; }
        public int junction { get; set; }

        public override bool IsValid()
        {
            if( !base.IsValid() ) return false;

            if( !IsValid_int( campaign_template_id, true, int.MinValue, int.MaxValue ) ) return false;
            if( !IsValid_int( campaign_quest_id, true, int.MinValue, int.MaxValue ) ) return false;
            if( !IsValid_int( campaign_mission_id, true, int.MinValue, int.MaxValue ) ) return false;
            // Unlike the three ids, junction is checked with the flag false and the bounds 0 and
            // 1.
            if( !IsValid_int( junction, false, 0, 1 ) ) return false;

            return true;
        }

        public override string ToPostData()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append( base.ToPostData() );

            // The ampersand joins this type's fields to whatever the base wrote. With an empty
            // base string, ids 3, 5 and 7, and junction 1, the result is
            // campaign_template_id=3&campaign_quest_id=5&campaign_mission_id=7&junction=1.
            if( builder.Length > 0 ) {
                builder.Append( "&" );
            }
            builder.Append( "campaign_template_id=" + campaign_template_id );
            builder.Append( "&campaign_quest_id=" + campaign_quest_id );
            builder.Append( "&campaign_mission_id=" + campaign_mission_id );
            builder.Append( "&junction=" + junction );

            return builder.ToString();
        }

        public override object[] Pack()
        {
            List<object> list = new List<object>();
            list.AddRange( base.Pack() );

            list.Add( campaign_template_id );
            list.Add( campaign_quest_id );
            list.Add( campaign_mission_id );
            list.Add( junction );

            return list.ToArray();
        }

        public override void Unpack( object[] obj, ref int count )
        {
            base.Unpack( obj, ref count );

            // Reads four slots starting where base.Unpack left count, so count ends four higher.
            // Convert.ToInt32 turns a null slot into 0.
            campaign_template_id = System.Convert.ToInt32( obj[count++] );
            campaign_quest_id = System.Convert.ToInt32( obj[count++] );
            campaign_mission_id = System.Convert.ToInt32( obj[count++] );
            junction = System.Convert.ToInt32( obj[count++] );
        }
    }
}
