/*
 * Pairs a card index with an equip index for the card_equip request, layered on ReqApiBase. After
 * the base check passes, both ints are validated with the flag true across the full int range.
 * They are then written card first and equip second, in both the post body and the packed array.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
    public class ReqApiCardEquip : ReqApiBase
    {
        public ReqApiCardEquip()
        { }

        public override string ApiName{get{return "card_equip";}}
        public override bool IsSync{get{return false;}}

        public int card_index { get; set; }
        public int equip_index { get; set; }

        public override bool IsValid()
        {
            if( !base.IsValid() ) return false;

            if( !IsValid_int( card_index, true, int.MinValue, int.MaxValue ) ) return false;
            if( !IsValid_int( equip_index, true, int.MinValue, int.MaxValue ) ) return false;

            return true;
        }

        public override string ToPostData()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append( base.ToPostData() );

            if( builder.Length > 0 ) {
                builder.Append( "&" );
            }
            // Given card_index 2, equip_index 8 and an empty base body, this produces
            // card_index=2&equip_index=8.
            builder.Append( "card_index=" + card_index );
            builder.Append( "&equip_index=" + equip_index );

            return builder.ToString();
        }

        public override object[] Pack()
        {
            List<object> list = new List<object>();
            list.AddRange( base.Pack() );

            list.Add( card_index );
            list.Add( equip_index );

            return list.ToArray();
        }

        public override void Unpack( object[] obj, ref int count )
        {
            base.Unpack( obj, ref count );

            card_index = System.Convert.ToInt32( obj[count++] );
            // Reads the second of the two slots this type owns, leaving count two past where
            // base.Unpack stopped.
            equip_index = System.Convert.ToInt32( obj[count++] );
        }
    }
}
