/*
 * Carries an offset and a count for coin_get_deposit_list on top of ReqApiBase. Both are
 * validated, then encoded or packed with offset first and count second.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
    public class ReqApiCoinGetDepositList : ReqApiBase
    {
        public ReqApiCoinGetDepositList()
        { }

        public override string ApiName{get{return "coin_get_deposit_list";}}
        public override bool IsSync{get{return false;}}

        public int offset { get; set; }
        public int count { get; set; }

        public override bool IsValid()
        {
            if( !base.IsValid() ) return false;

            if( !IsValid_int( offset, true, int.MinValue, int.MaxValue ) ) return false;
            // count is held to the bounds 0 and 50, while offset gets the full int bounds.
            if( !IsValid_int( count, true, 0, 50 ) ) return false;

            return true;
        }

        public override string ToPostData()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append( base.ToPostData() );

            if( builder.Length > 0 ) {
                builder.Append( "&" );
            }
            builder.Append( "offset=" + offset );
            builder.Append( "&count=" + count );

            return builder.ToString();
        }

        public override object[] Pack()
        {
            List<object> list = new List<object>();
            list.AddRange( base.Pack() );

            list.Add( offset );
            list.Add( count );

            return list.ToArray();
        }

        public override void Unpack( object[] obj, ref int count )
        {
            base.Unpack( obj, ref count );

            offset = System.Convert.ToInt32( obj[count++] );
            // The Unpack parameter named count hides the count property, so the this. prefix is
            // needed to assign the property. The bare count on this line is the array cursor.
            this.count = System.Convert.ToInt32( obj[count++] );
        }
    }
}
