/*
 * Carries a base card index, a sacrifice string and an ability string for the card_fusion request.
 * Only the first two are checked by IsValid, and Unpack accepts a null slot for ability_index_csv.
 * All three fields follow the ReqApiBase part, in the same order, in ToPostData, Pack and Unpack.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
    public class ReqApiCardFusion : ReqApiBase
    {
        public ReqApiCardFusion()
        { }

        public override string ApiName{get{return "card_fusion";}}
        public override bool IsSync{get{return false;}}

        public int base_card_index { get; set; }
        public string sacrifice_card_index_csv { get; set; }
        public string ability_index_csv { get; set; }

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
            // When ability_index_csv is null, this still writes the key with an empty value,
            // because concatenating null in C# yields only the prefix.
            builder.Append( "&ability_index_csv=" + ability_index_csv );

            return builder.ToString();
        }

        public override object[] Pack()
        {
            List<object> list = new List<object>();
            list.AddRange( base.Pack() );

            list.Add( base_card_index );
            list.Add( sacrifice_card_index_csv );
            list.Add( ability_index_csv );

            return list.ToArray();
        }

        public override void Unpack( object[] obj, ref int count )
        {
            base.Unpack( obj, ref count );

            base_card_index = System.Convert.ToInt32( obj[count++] );
            sacrifice_card_index_csv = System.Text.Encoding.UTF8.GetString( obj[count++] as byte[] );
            // Unlike the sacrifice string, this slot is tested before decoding: if there is no
            // byte array, ability_index_csv is left null instead of throwing.
            byte[] ability_bytes = obj[count++] as byte[];
            ability_index_csv = ability_bytes != null ? System.Text.Encoding.UTF8.GetString( ability_bytes ) : null;
        }
    }
}
