/*
 * Carries an item template id, a quantity and a receipt string for the coin_purchase request. All
 * three are validated with the flag true, the ints over the full int range. They are written in
 * that order after the ReqApiBase data, in both the post body and the packed array, and Unpack
 * reads them back in the same order.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
    public class ReqApiCoinPurchase : ReqApiBase
    {
        public ReqApiCoinPurchase()
        { }

        public override string ApiName{get{return "coin_purchase";}}
        public override bool IsSync{get{return false;}}

        public int item_template_id { get; set; }
        public int quantity { get; set; }
        public string receipt { get; set; }

        public override bool IsValid()
        {
            if( !base.IsValid() ) return false;

            if( !IsValid_int( item_template_id, true, int.MinValue, int.MaxValue ) ) return false;
            if( !IsValid_int( quantity, true, int.MinValue, int.MaxValue ) ) return false;
            if( !IsValid_string( receipt, true ) ) return false;

            return true;
        }

        public override string ToPostData()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append( base.ToPostData() );

            if( builder.Length > 0 ) {
                builder.Append( "&" );
            }
            builder.Append( "item_template_id=" + item_template_id );
            builder.Append( "&quantity=" + quantity );
            // The receipt is concatenated as it stands. With item 7, quantity 2, receipt r and an
            // empty base body, the result is item_template_id=7&quantity=2&receipt=r.
            builder.Append( "&receipt=" + receipt );

            return builder.ToString();
        }

        public override object[] Pack()
        {
            List<object> list = new List<object>();
            list.AddRange( base.Pack() );

            list.Add( item_template_id );
            list.Add( quantity );
            list.Add( receipt );

            return list.ToArray();
        }

        public override void Unpack( object[] obj, ref int count )
        {
            base.Unpack( obj, ref count );

            item_template_id = System.Convert.ToInt32( obj[count++] );
            quantity = System.Convert.ToInt32( obj[count++] );
            // The receipt slot must hold UTF-8 bytes. Any value that is not a byte array becomes
            // null, and GetString then throws.
            receipt = System.Text.Encoding.UTF8.GetString( obj[count++] as byte[] );
        }
    }
}
