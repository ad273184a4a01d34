/*
 * Carries the base card index and the sacrifice string for card_reincarnat_prepare, the same two
 * leading fields the fusion request sends but without the ability string. Both are validated with
 * the flag true after the base check. All serialization writes the index before the sacrifice
 * string, following the ReqApiBase data.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
    public class ReqApiCardReincarnatPrepare : ReqApiBase
    {
        public ReqApiCardReincarnatPrepare()
        { }

        public override string ApiName{get{return "card_reincarnat_prepare";}}
        public override bool IsSync{get{return false;}}

        public int base_card_index { get; set; }
        public string sacrifice_card_index_csv { get; set; }

        public override bool IsValid()
        {
            if( !base.IsValid() ) return false;

            if( !IsValid_int( base_card_index, true, int.MinValue, int.MaxValue ) ) return false;
            if( !IsValid_string( sacrifice_card_index_csv, true ) ) return false;

            return true;
        }

        public override string ToPostData()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append( base.ToPostData() );

            if( builder.Length > 0 ) {
                builder.Append( "&" );
            }
            builder.Append( "base_card_index=" + base_card_index );
            builder.Append( "&sacrifice_card_index_csv=" + sacrifice_card_index_csv );

            return builder.ToString();
        }

        public override object[] Pack()
        {
            List<object> list = new List<object>();
            list.AddRange( base.Pack() );

            list.Add( base_card_index );
            // Pack stores the string itself, while Unpack below reads this slot as UTF-8 bytes, so
            // an array passed to Unpack needs a byte[] at this position.
            list.Add( sacrifice_card_index_csv );

            return list.ToArray();
        }

        public override void Unpack( object[] obj, ref int count )
        {
            base.Unpack( obj, ref count );

            base_card_index = System.Convert.ToInt32( obj[count++] );
            sacrifice_card_index_csv = System.Text.Encoding.UTF8.GetString( obj[count++] as byte[] );
        }
    }
}
