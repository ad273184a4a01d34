/*
 * Builds a request that carries only a campaign template id on top of the fields ReqApiBase
 * supplies, in three forms: a validity check, a form-encoded body and a flat object array that
 * Unpack reads back. The base part comes first in each method, so Pack and Unpack stay aligned
 * only while both call the base before they touch campaign_template_id.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
    public class ReqApiCampaignRegister : ReqApiBase
    {
        public ReqApiCampaignRegister()
        { }

        public override string ApiName{get{return "campaign_register";}}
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

            // The separator is skipped when the base wrote nothing, so the body never starts with
            // an ampersand.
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

            campaign_template_id = System.Convert.ToInt32( obj[count++] );
        }
    }
}
