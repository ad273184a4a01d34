/*
 * Reads a class code and two UTF-8 names from a positional object array; the class code is kept
 * XOR-masked with XOR_BIT32 in its field, while the two strings are stored as decoded.
 */
#region

using System;
using System.Text;
using ExitGames.Client.Photon;

#endregion

namespace ZALDENEX.Net
{
    public class RocPlayernameRecommend : IMsgPack
    {
        #region Base

        protected const byte XOR_BIT8 = 125;
        protected const ushort XOR_BIT16 = 32125;
        protected const uint XOR_BIT32 = 2105376125u;
        protected const ulong XOR_BIT64 = 9042521604759584125UL;

        #endregion Base

        #region Value

        private int _ClassCode;

        public string PlayerNameRecommend { get; protected set; }
        public string PlayerName { get; protected set; }

        public int ClassCode
        {
            get { return _ClassCode ^ (int) XOR_BIT32; }
            set { _ClassCode = value ^ (int) XOR_BIT32; }
        }

        #endregion Value

        public void Parse(object[] obj)
        {
            ClassCode = Convert.ToInt32(obj[0]);
            // Slots 1 and 2 must hold byte arrays: the as cast turns any other type into null, and
            // GetString then throws ArgumentNullException.
            PlayerNameRecommend = Encoding.UTF8.GetString(obj[1] as byte[]);
            PlayerName = Encoding.UTF8.GetString(obj[2] as byte[]);
        }
    }
}
