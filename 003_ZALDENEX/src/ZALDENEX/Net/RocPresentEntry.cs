/*
 * Reads a twenty-one-slot entry from a positional object array into integer properties whose
 * backing fields are XOR-masked with XOR_BIT32. Parse writes every property through its setter,
 * which stores value ^ XOR_BIT32, and every getter applies the mask again to return the plain
 * number. The slot order in Parse fixes the layout: slots 0 to 3 fill the general fields, 4 to 16
 * the Card fields, 17 to 19 the abilities and 20 UsedColosseum. Until Parse runs, each field holds
 * 0, so each property reads 2105376125.
 */
#region

using System;
using ExitGames.Client.Photon;

#endregion

namespace ZALDENEX.Net
{
    public class RocPresentEntry : IMsgPack
    {
        #region Base

        protected const byte XOR_BIT8 = 125;
        protected const ushort XOR_BIT16 = 32125;
        protected const uint XOR_BIT32 = 2105376125u;
        protected const ulong XOR_BIT64 = 9042521604759584125UL;

        #endregion Base

        #region Value

        /// <summary>
        /// Every private field here holds the masked form, not the plain number; read and write it
        /// only through its property, since assigning the field directly would skip the XOR and the
        /// getter would then return a different number.
        /// </summary>
        private int _ClassCode;
        private int _Type;
        private int _TemplateId;
        private int _Value;

        /// <summary>
        /// These Card fields are filled from slots 4 to 16 in the same order as they are declared.
        /// </summary>
        private int _CardRarity;
        private int _CardPersonality;
        private int _CardReincarnateCount;
        private int _CardReincarnatePoint;
        private int _CardLevelMax;
        private int _CardLevel;
        private int _CardExp;
        private int _CardExtHp;
        private int _CardExtMp;
        private int _CardExtAtk;
        private int _CardExtDef;
        private int _CardExtSpd;
        private int _CardExtInt;

        /// <summary>
        /// The three abilities, numbered 0 to 2, map to array slots 17, 18 and 19.
        /// </summary>
        private int _CardAbility0;
        private int _CardAbility1;
        private int _CardAbility2;

        private int _UsedColosseum;

        public int ClassCode
        {
            // Masking is its own inverse: setting 0 stores 2105376125, and this getter XORs it
            // back to 0.
            get { return _ClassCode ^ (int) XOR_BIT32; }
            set { _ClassCode = value ^ (int) XOR_BIT32; }
        }

        public int Type
        {
            get { return _Type ^ (int) XOR_BIT32; }
            set { _Type = value ^ (int) XOR_BIT32; }
        }

        public int TemplateId
        {
            get { return _TemplateId ^ (int) XOR_BIT32; }
            set { _TemplateId = value ^ (int) XOR_BIT32; }
        }

        public int Value
        {
            get { return _Value ^ (int) XOR_BIT32; }
            set { _Value = value ^ (int) XOR_BIT32; }
        }

        public int CardRarity
        {
            get { return _CardRarity ^ (int) XOR_BIT32; }
            set { _CardRarity = value ^ (int) XOR_BIT32; }
        }

        public int CardPersonality
        {
            get { return _CardPersonality ^ (int) XOR_BIT32; }
            set { _CardPersonality = value ^ (int) XOR_BIT32; }
        }

        public int CardReincarnateCount
        {
            get { return _CardReincarnateCount ^ (int) XOR_BIT32; }
            set { _CardReincarnateCount = value ^ (int) XOR_BIT32; }
        }

        public int CardReincarnatePoint
        {
            get { return _CardReincarnatePoint ^ (int) XOR_BIT32; }
            set { _CardReincarnatePoint = value ^ (int) XOR_BIT32; }
        }

        public int CardLevelMax
        {
            get { return _CardLevelMax ^ (int) XOR_BIT32; }
            set { _CardLevelMax = value ^ (int) XOR_BIT32; }
        }

        public int CardLevel
        {
            get { return _CardLevel ^ (int) XOR_BIT32; }
            set { _CardLevel = value ^ (int) XOR_BIT32; }
        }

        public int CardExp
        {
            get { return _CardExp ^ (int) XOR_BIT32; }
            set { _CardExp = value ^ (int) XOR_BIT32; }
        }

        public int CardExtHp
        {
            get { return _CardExtHp ^ (int) XOR_BIT32; }
            set { _CardExtHp = value ^ (int) XOR_BIT32; }
        }

        public int CardExtMp
        {
            get { return _CardExtMp ^ (int) XOR_BIT32; }
            set { _CardExtMp = value ^ (int) XOR_BIT32; }
        }

        public int CardExtAtk
        {
            get { return _CardExtAtk ^ (int) XOR_BIT32; }
            set { _CardExtAtk = value ^ (int) XOR_BIT32; }
        }

        public int CardExtDef
        {
            get { return _CardExtDef ^ (int) XOR_BIT32; }
            set { _CardExtDef = value ^ (int) XOR_BIT32; }
        }

        public int CardExtSpd
        {
            get { return _CardExtSpd ^ (int) XOR_BIT32; }
            set { _CardExtSpd = value ^ (int) XOR_BIT32; }
        }

        public int CardExtInt
        {
            get { return _CardExtInt ^ (int) XOR_BIT32; }
            set { _CardExtInt = value ^ (int) XOR_BIT32; }
        }

        public int CardAbility0
        {
            get { return _CardAbility0 ^ (int) XOR_BIT32; }
            set { _CardAbility0 = value ^ (int) XOR_BIT32; }
        }

        public int CardAbility1
        {
            get { return _CardAbility1 ^ (int) XOR_BIT32; }
            set { _CardAbility1 = value ^ (int) XOR_BIT32; }
        }

        public int CardAbility2
        {
            get { return _CardAbility2 ^ (int) XOR_BIT32; }
            set { _CardAbility2 = value ^ (int) XOR_BIT32; }
        }

        public int UsedColosseum
        {
            get { return _UsedColosseum ^ (int) XOR_BIT32; }
            set { _UsedColosseum = value ^ (int) XOR_BIT32; }
        }

        #endregion Value

        /// <summary>
        /// Each slot is converted with Convert.ToInt32, which accepts any IConvertible number or
        /// numeric string, returns 0 for a null slot and throws OverflowException for a value
        /// outside the int range.
        /// </summary>
        public void Parse(object[] obj)
        {
            // Slots are read strictly by index, so any change in slot order shifts every later
            // property onto the wrong value.
            ClassCode = Convert.ToInt32(obj[0]);
            Type = Convert.ToInt32(obj[1]);
            TemplateId = Convert.ToInt32(obj[2]);
            Value = Convert.ToInt32(obj[3]);

            // Card values are stored without range checks, so a level above CardLevelMax or a
            // negative value is kept exactly as given.
            CardRarity = Convert.ToInt32(obj[4]);
            CardPersonality = Convert.ToInt32(obj[5]);
            CardReincarnateCount = Convert.ToInt32(obj[6]);
            CardReincarnatePoint = Convert.ToInt32(obj[7]);
            CardLevelMax = Convert.ToInt32(obj[8]);
            CardLevel = Convert.ToInt32(obj[9]);
            CardExp = Convert.ToInt32(obj[10]);
            CardExtHp = Convert.ToInt32(obj[11]);
            CardExtMp = Convert.ToInt32(obj[12]);
            CardExtAtk = Convert.ToInt32(obj[13]);
            CardExtDef = Convert.ToInt32(obj[14]);
            CardExtSpd = Convert.ToInt32(obj[15]);
            CardExtInt = Convert.ToInt32(obj[16]);
            CardAbility0 = Convert.ToInt32(obj[17]);
            CardAbility1 = Convert.ToInt32(obj[18]);
            CardAbility2 = Convert.ToInt32(obj[19]);

            // Slot 20 is the last one read, so an array with fewer than 21 entries throws
            // IndexOutOfRangeException here or earlier, and any extra slots are ignored.
            UsedColosseum = Convert.ToInt32(obj[20]);
        }
    }
}
