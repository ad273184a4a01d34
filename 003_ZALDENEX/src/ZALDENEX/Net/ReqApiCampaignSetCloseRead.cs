/*
 * Sends a single campaign template id under a fixed API name and reuses ReqApiBase for the shared
 * fields. Validation, post-data building, packing and unpacking each call the base first and then
 * handle campaign_template_id, so the base part of the packed array comes before the id.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
    public class ReqApiCampaignSetCloseRead : ReqApiBase
    {
        public ReqApiCampaignSetCloseRead()
        { }

        public override string ApiName{get{return "campaign_set_close_read";}}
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

            // Takes the slot at count and advances count by one. A non-numeric string in that slot
            // makes Convert.ToInt32 throw FormatException.
            campaign_template_id = System.Convert.ToInt32( obj[count++] );
        }
    }
}
