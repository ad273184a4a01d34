/*
 * Wraps a single base card index for the card_reincarnat request on top of ReqApiBase. The index
 * goes through validation, form encoding and array packing as one slot after the base data.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
    public class ReqApiCardReincarnat : ReqApiBase
    {
        public ReqApiCardReincarnat()
        { }

        public override string ApiName{get{return "card_reincarnat";}}
        public override bool IsSync{get{return false;}}

        public int base_card_index { get; set; }

        public override bool IsValid()
        {
            if( !base.IsValid() ) return false;

            if( !IsValid_int( base_card_index, true, int.MinValue, int.MaxValue ) ) return false;

            return true;
        }

        public override string ToPostData()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append( base.ToPostData() );

            if( builder.Length > 0 ) {
                builder.Append( "&" );
            }
            // For example, a base body of k=v plus an index of 6 gives k=v&base_card_index=6.
            builder.Append( "base_card_index=" + base_card_index );

            return builder.ToString();
        }

        public override object[] Pack()
        {
            List<object> list = new List<object>();
            list.AddRange( base.Pack() );

            list.Add( base_card_index );

            return list.ToArray();
        }

        public override void Unpack( object[] obj, ref int count )
        {
            base.Unpack( obj, ref count );

            // Convert.ToInt32 accepts any IConvertible in the slot. A boxed long in range is
            // converted, and one outside int range throws OverflowException.
            base_card_index = System.Convert.ToInt32( obj[count++] );
        }
    }
}
