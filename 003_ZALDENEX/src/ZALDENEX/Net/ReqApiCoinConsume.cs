/*
 * Carries one item template id for the coin_consume request on top of ReqApiBase. IsValid,
 * ToPostData, Pack and Unpack each run the base step first and then handle item_template_id.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
    public class ReqApiCoinConsume : ReqApiBase
    {
        public ReqApiCoinConsume()
        { }

        public override string ApiName{get{return "coin_consume";}}
        public override bool IsSync{get{return false;}}

        public int item_template_id { get; set; }

        public override bool IsValid()
        {
            if( !base.IsValid() ) return false;

            if( !IsValid_int( item_template_id, true, int.MinValue, int.MaxValue ) ) return false;

            return true;
        }

        public override string ToPostData()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append( base.ToPostData() );

            if( builder.Length > 0 ) {
                builder.Append( "&" );
            }
            // With item 42 and a base body of a=1, the result is a=1&item_template_id=42.
            builder.Append( "item_template_id=" + item_template_id );

            return builder.ToString();
        }

        public override object[] Pack()
        {
            List<object> list = new List<object>();
            list.AddRange( base.Pack() );

            list.Add( item_template_id );

            return list.ToArray();
        }

        public override void Unpack( object[] obj, ref int count )
        {
            base.Unpack( obj, ref count );

            // Reads one slot at count and moves count forward by one, so later readers of the same
            // array start after this id.
            item_template_id = System.Convert.ToInt32( obj[count++] );
        }
    }
}
