/*
 * Layers one campaign_template_id on ReqApiBase. IsValid checks it, ToPostData writes it into the
 * post body as campaign_template_id=N, and Pack appends it to the base elements as one extra
 * element.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
    public class ReqApiCampaignSetCompleteRead : ReqApiBase
    {
        public ReqApiCampaignSetCompleteRead()
        { }

        public override string ApiName{get{return "campaign_set_complete_read";}}
        public override bool IsSync{get{return false;}}

        public int campaign_template_id { get; set; }

        public override bool IsValid()
        {
            if( !base.IsValid() ) return false;

            if( !IsValid_int( campaign_template_id, true, int.MinValue, int.MaxValue ) ) return false;

            return true;
        }

        public override string ToPostData()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append( base.ToPostData() );

            if( builder.Length > 0 ) {
                builder.Append( "&" );
            }
            // For an id of 12 and an empty base string, this yields exactly
            // campaign_template_id=12.
            builder.Append( "campaign_template_id=" + campaign_template_id );

            return builder.ToString();
        }

        public override object[] Pack()
        {
            List<object> list = new List<object>();
            list.AddRange( base.Pack() );

            list.Add( campaign_template_id );

            return list.ToArray();
        }

        public override void Unpack( object[] obj, ref int count )
        {
            base.Unpack( obj, ref count );

            // Must read exactly one slot, to match the single element Pack appends after the base
            // elements.
            campaign_template_id = System.Convert.ToInt32( obj[count++] );
        }
    }
}
