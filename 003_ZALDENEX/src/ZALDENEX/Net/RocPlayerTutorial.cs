/*
 * Keeps three integers from a positional object array, each in a private field XOR-masked with
 * XOR_BIT32 that its property getter unmasks. Parse should run before the properties are read: a
 * fresh instance holds 0 in every field, so each getter returns 2105376125 until its setter has
 * run.
 */
#region

using System;
using ExitGames.Client.Photon;

#endregion

namespace ZALDENEX.Net
{
    public class RocPlayerTutorial : IMsgPack
    {
        #region Base

        protected const byte XOR_BIT8 = 125;
        protected const ushort XOR_BIT16 = 32125;
        protected const uint XOR_BIT32 = 2105376125u;
        protected const ulong XOR_BIT64 = 9042521604759584125UL;

        #endregion Base

        #region Value

        private int _ClassCode;
        private int _TutorialCount;
        private int _IsTutorialEnd;

        public int ClassCode
        {
            get { return _ClassCode ^ (int) XOR_BIT32; }
            set { _ClassCode = value ^ (int) XOR_BIT32; }
        }

        public int TutorialCount
        {
            get { return _TutorialCount ^ (int) XOR_BIT32; }
            set { _TutorialCount = value ^ (int) XOR_BIT32; }
        }

        public int IsTutorialEnd
        {
            get { return _IsTutorialEnd ^ (int) XOR_BIT32; }
            set { _IsTutorialEnd = value ^ (int) XOR_BIT32; }
        }

        #endregion Value

        public void Parse(object[] obj)
        {
            // Slots 0 to 2 are read by position, so an array shorter than three entries throws
            // IndexOutOfRangeException.
            ClassCode = Convert.ToInt32(obj[0]);
            TutorialCount = Convert.ToInt32(obj[1]);
            IsTutorialEnd = Convert.ToInt32(obj[2]);
        }
    }
}
