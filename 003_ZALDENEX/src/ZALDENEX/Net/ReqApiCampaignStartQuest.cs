/*
 * Builds the campaign_start_quest request from a campaign template id and a quest id plus whatever
 * ReqApiBase contributes. Each override calls the base implementation first and then handles the
 * two ids, template before quest. As a result, the output of ToPostData and Pack and the array
 * read by Unpack share one layout.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
    public class ReqApiCampaignStartQuest : ReqApiBase
    {
        public ReqApiCampaignStartQuest()
        { }

        public override string ApiName{get{return "campaign_start_quest";}}
        public override bool IsSync{get{return false;}}

        public int campaign_template_id { get; set; }
        public int campaign_quest_id { get; set; }

        public override bool IsValid()
        {
            if( !base.IsValid() ) return false;

            if( !IsValid_int( campaign_template_id, true, int.MinValue, int.MaxValue ) ) return false;
            if( !IsValid_int( campaign_quest_id, true, int.MinValue, int.MaxValue ) ) return false;

            return true;
        }

        public override string ToPostData()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append( base.ToPostData() );

            if( builder.Length > 0 ) {
                builder.Append( "&" );
            }
            builder.Append( "campaign_template_id=" + campaign_template_id );
            // With template 4, quest 9 and an empty base string, the body is
            // campaign_template_id=4&campaign_quest_id=9.
            builder.Append( "&campaign_quest_id=" + campaign_quest_id );

            return builder.ToString();
        }

        public override object[] Pack()
        {
            List<object> list = new List<object>();
            list.AddRange( base.Pack() );

            list.Add( campaign_template_id );
            list.Add( campaign_quest_id );

            return list.ToArray();
        }

        public override void Unpack( object[] obj, ref int count )
        {
            base.Unpack( obj, ref count );

            campaign_template_id = System.Convert.ToInt32( obj[count++] );
            // Advances count past the second id, leaving it pointing at the slot after this
            // request's data.
            campaign_quest_id = System.Convert.ToInt32( obj[count++] );
        }
    }
}
