/*
 * Describes a card ability reset request with four fields: base_card_index, the string
 * reset_ability_index_csv, use_type and item_index. Three fields are validated with the flag true
 * and item_index with false, all with full int bounds for the ints. The four values go through
 * ToPostData, Pack and Unpack in declaration order, after the ReqApiBase part.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
    public class ReqApiCardAbilityReset : ReqApiBase
    {
        public ReqApiCardAbilityReset()
        { }

        public override string ApiName{get{return "card_ability_reset";}}
        public override bool IsSync{get{return false;}}

        public int base_card_index { get; set; }
        public string reset_ability_index_csv { get; set; }
        public int use_type { get; set; }
        public int item_index { get; set; }

        public override bool IsValid()
        {
            if( !base.IsValid() ) return false;

            if( !IsValid_int( base_card_index, true, int.MinValue, int.MaxValue ) ) return false;
            if( !IsValid_string( reset_ability_index_csv, true ) ) return false;
            if( !IsValid_int( use_type, true, int.MinValue, int.MaxValue ) ) return false;
            if( !IsValid_int( item_index, false, int.MinValue, int.MaxValue ) ) return false;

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
            // The string is concatenated as it stands, so a null value produces an empty value
            // after the equals sign.
            builder.Append( "&reset_ability_index_csv=" + reset_ability_index_csv );
            builder.Append( "&use_type=" + use_type );
            builder.Append( "&item_index=" + item_index );

            return builder.ToString();
        }

        public override object[] Pack()
        {
            List<object> list = new List<object>();
            list.AddRange( base.Pack() );

            list.Add( base_card_index );
            list.Add( reset_ability_index_csv );
            list.Add( use_type );
            list.Add( item_index );

            return list.ToArray();
        }

        public override void Unpack( object[] obj, ref int count )
        {
            base.Unpack( obj, ref count );

            base_card_index = System.Convert.ToInt32( obj[count++] );
            // The slot must hold a byte array, which is decoded as UTF-8. If the slot holds
            // anything else, the as-cast yields null and GetString throws ArgumentNullException.
            reset_ability_index_csv = System.Text.Encoding.UTF8.GetString( obj[count++] as byte[] );
            use_type = System.Convert.ToInt32( obj[count++] );
            item_index = System.Convert.ToInt32( obj[count++] );
        }
    }
}
