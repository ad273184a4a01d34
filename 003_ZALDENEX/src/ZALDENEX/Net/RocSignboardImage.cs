/*
 * RocSignboardImage carries a class code and a Signboard string, both filled by Parse from a
 * two-element object array. The class code is stored XOR-masked with 0x7D7D7D7D and unmasked on
 * read.
 */
using System;
using System.Text;


namespace ZALDENEX.Net
{
    public class RocSignboardImage : IMsgPack
    {
        protected const byte XOR_BIT8 = 125;
        protected const System.UInt16 XOR_BIT16 = 0x7D7D;
        protected const System.UInt32 XOR_BIT32 = (System.UInt32)0x7D7D7D7D;
        protected const System.UInt64 XOR_BIT64 = (System.UInt64)0x7D7D7D7D7D7D7D7D;
    
        /// <summary>
        /// Message-specific data
        /// </summary>
        
        private System.Int32 _ClassCode;

        public System.Int32 ClassCode
        {
            get
            {
                return ( this._ClassCode ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._ClassCode = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        /// <summary>
        /// 看板イメージ
        /// </summary>
        
        public System.String Signboard {get; protected set; }
            
        /// <summary>
        /// Element 1 must be a byte array of UTF-8 text. Any other type becomes null through the as
        /// cast, and Encoding.UTF8.GetString then throws ArgumentNullException.
        /// </summary>
        public void Parse( object[] obj )
        {
            
                        this.ClassCode = Convert.ToInt32( obj[ 0 ] );
                            this.Signboard = System.Text.Encoding.UTF8.GetString( obj[ 1 ] as byte[] );
                            
        }
    }
    
}
