/*
 * Describes a card_sell request whose only own field is target_index_csv, a string that is
 * validated, encoded and packed after the ReqApiBase data.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
    public class ReqApiCardSell : ReqApiBase
    {
        public ReqApiCardSell()
        { }

        public override string ApiName{get{return "card_sell";}}
        public override bool IsSync{get{return false;}}

        public string target_index_csv { get; set; }

        public override bool IsValid()
        {
            if( !base.IsValid() ) return false;

            if( !IsValid_string( target_index_csv, true ) ) return false;

            return true;
        }

        public override string ToPostData()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append( base.ToPostData() );

            if( builder.Length > 0 ) {
                builder.Append( "&" );
            }
            // A null target string that reaches this point becomes target_index_csv= with nothing
            // after the equals sign.
            builder.Append( "target_index_csv=" + target_index_csv );

            return builder.ToString();
        }

        public override object[] Pack()
        {
            List<object> list = new List<object>();
            list.AddRange( base.Pack() );

            list.Add( target_index_csv );

            return list.ToArray();
        }

        public override void Unpack( object[] obj, ref int count )
        {
            base.Unpack( obj, ref count );

            // Decodes the slot as UTF-8. The slot must hold a byte array, because any other value
            // becomes null through the as-cast and makes GetString throw.
            target_index_csv = System.Text.Encoding.UTF8.GetString( obj[count++] as byte[] );
        }
    }
}
