/*
 * Sends one card index for the card_scrap request, adding that single int after whatever
 * ReqApiBase validates, encodes and packs.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
    public class ReqApiCardScrap : ReqApiBase
    {
        public ReqApiCardScrap()
        { }

        public override string ApiName{get{return "card_scrap";}}
        public override bool IsSync{get{return false;}}

        public int card_index { get; set; }

        public override bool IsValid()
        {
            if( !base.IsValid() ) return false;

            // The index is checked only after the base checks succeed. Any failure returns false
            // without evaluating further.
            if( !IsValid_int( card_index, true, int.MinValue, int.MaxValue ) ) return false;

            return true;
        }

        public override string ToPostData()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append( base.ToPostData() );

            if( builder.Length > 0 ) {
                builder.Append( "&" );
            }
            // For card 11 and an empty base body, the result is card_index=11.
            builder.Append( "card_index=" + card_index );

            return builder.ToString();
        }

        public override object[] Pack()
        {
            List<object> list = new List<object>();
            list.AddRange( base.Pack() );

            list.Add( card_index );

            return list.ToArray();
        }

        public override void Unpack( object[] obj, ref int count )
        {
            base.Unpack( obj, ref count );

            // Reads exactly one slot, to match the one element Pack adds.
            card_index = System.Convert.ToInt32( obj[count++] );
        }
    }
}
