/*
 * Holds the template and quest ids for a campaign_suspend_quest call. IsValid short-circuits on
 * the base check and then on each id. ToPostData joins key=value pairs with ampersands. Pack
 * flattens the base fields and then the two ids into one array, and Unpack reads that array using
 * a shared cursor.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
    public class ReqApiCampaignSuspendQuest : ReqApiBase
    {
        public ReqApiCampaignSuspendQuest()
        { }

        public override string ApiName{get{return "campaign_suspend_quest";}}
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
            // The cursor is passed by reference so the base can advance it past its own slots
            // before the two ids are read. After the call, count has grown by the base's slot
            // count plus two.
            base.Unpack( obj, ref count );

            campaign_template_id = System.Convert.ToInt32( obj[count++] );
            campaign_quest_id = System.Convert.ToInt32( obj[count++] );
        }
    }
}
