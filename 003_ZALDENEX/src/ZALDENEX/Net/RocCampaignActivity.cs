/*
 * Holds one campaign activity record and fills it from a positional array in Parse, which assigns
 * 29 entries in index order through the public properties. Every numeric property keeps its value
 * in a private field XORed with a mask constant. Each setter applies the mask and each getter
 * removes it, so callers only see the plain number. The two strings are stored as they are.
 */
using System;
using System.Text;

namespace ZALDENEX.Net
{
	public class RocCampaignActivity : IMsgPack
	{
		protected const byte XOR_BIT8  = 0x7D;
		protected const ushort XOR_BIT16 = 0x7D7D;
		/// <summary>
		/// Mask for the int fields. Because int ^ uint widens to long, the accessors cast back to
		/// int, which keeps the low 32 bits. XOR is its own inverse, so a set followed by a get
		/// returns the same value, negatives included. For example, setting 3 stores 0x7D7D7D7E,
		/// and getting XORs it back to 3.
		/// </summary>
		protected const uint XOR_BIT32 = 0x7D7D7D7D;
		protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7DUL;

		/// <summary>
		/// These fields hold masked values, never the plain numbers. Go through the properties, or
		/// the mask ends up applied zero times or twice. A field left at its default 0 reads back
		/// through its property as 0x7D7D7D7D, which is 2105376125.
		/// </summary>
		private int  _ClassCode;
		private int  _TargetPlayerId;
		private int  _CampaignQuestId;
		private int  _TeamIndex;
		private int  _IsClear;
		/// <summary>
		/// Masked with the 64-bit constant, so an untouched field reads back as 9042521604759584125
		/// rather than 0.
		/// </summary>
		private ulong  _RegisterDate;
		private int  _HuntZombieCountAdd;
		private int  _HuntGimmickCountAdd;
		private int  _HuntSilhouette0CountAdd;
		private int  _HuntSilhouette1CountAdd;
		private int  _HuntSilhouette2CountAdd;
		private int  _HuntCardCountAdd;
		private int  _HuntRarityCountAdd;
		private int  _HuntAttributeCountAdd;
		private int  _MissionEventCountAdd;
		private int  _MissionEnemyCountAdd;
		private int  _HuntZombieCount;
		private int  _HuntGimmickCount;
		private int  _HuntSilhouette0Count;
		private int  _HuntSilhouette1Count;
		private int  _HuntSilhouette2Count;
		private int  _HuntCardCount;
		private int  _HuntRarityCount;
		private int  _HuntAttributeCount;
		private int  _MissionEventCount;
		private int  _MissionEnemyCount;
		private int  _TargetChatDisabled;



		/// <summary>
		/// Lets the object be created before its data is known. Until Parse or a setter runs, every
		/// numeric property returns the mask value, not 0.
		/// </summary>
		public RocCampaignActivity()
		{}

		public int ClassCode
		{
			get { return (int)(_ClassCode ^ XOR_BIT32); }
			set { _ClassCode = (int)(value ^ XOR_BIT32); }
		}

		public int TargetPlayerId
		{
			get { return (int)(_TargetPlayerId ^ XOR_BIT32); }
			set { _TargetPlayerId = (int)(value ^ XOR_BIT32); }
		}

		/// <summary>
		/// Stored unmasked. Only this class or a derived one can set it, and Parse fills it from
		/// the bytes at index 2.
		/// </summary>
		public string TargetPlayerName { get; protected set; }

		public string TargetOnlineId { get; protected set; }

		public int CampaignQuestId
		{
			get { return (int)(_CampaignQuestId ^ XOR_BIT32); }
			set { _CampaignQuestId = (int)(value ^ XOR_BIT32); }
		}

		public int TeamIndex
		{
			get { return (int)(_TeamIndex ^ XOR_BIT32); }
			set { _TeamIndex = (int)(value ^ XOR_BIT32); }
		}

		public int IsClear
		{
			get { return (int)(_IsClear ^ XOR_BIT32); }
			set { _IsClear = (int)(value ^ XOR_BIT32); }
		}

		public ulong RegisterDate
		{
			// The casts change nothing on ulong; the XOR alone masks and unmasks.
			get { return (ulong)_RegisterDate ^ XOR_BIT64; }
			set { _RegisterDate = (ulong)value ^ XOR_BIT64; }
		}

		public int HuntZombieCountAdd
		{
			get { return (int)(_HuntZombieCountAdd ^ XOR_BIT32); }
			set { _HuntZombieCountAdd = (int)(value ^ XOR_BIT32); }
		}

		public int HuntGimmickCountAdd
		{
			get { return (int)(_HuntGimmickCountAdd ^ XOR_BIT32); }
			set { _HuntGimmickCountAdd = (int)(value ^ XOR_BIT32); }
		}

		public int HuntSilhouette0CountAdd
		{
			get { return (int)(_HuntSilhouette0CountAdd ^ XOR_BIT32); }
			set { _HuntSilhouette0CountAdd = (int)(value ^ XOR_BIT32); }
		}

		public int HuntSilhouette1CountAdd
		{
			get { return (int)(_HuntSilhouette1CountAdd ^ XOR_BIT32); }
			set { _HuntSilhouette1CountAdd = (int)(value ^ XOR_BIT32); }
		}

		public int HuntSilhouette2CountAdd
		{
			get { return (int)(_HuntSilhouette2CountAdd ^ XOR_BIT32); }
			set { _HuntSilhouette2CountAdd = (int)(value ^ XOR_BIT32); }
		}

		public int HuntCardCountAdd
		{
			get { return (int)(_HuntCardCountAdd ^ XOR_BIT32); }
			set { _HuntCardCountAdd = (int)(value ^ XOR_BIT32); }
		}

		public int HuntRarityCountAdd
		{
			get { return (int)(_HuntRarityCountAdd ^ XOR_BIT32); }
			set { _HuntRarityCountAdd = (int)(value ^ XOR_BIT32); }
		}

		public int HuntAttributeCountAdd
		{
			get { return (int)(_HuntAttributeCountAdd ^ XOR_BIT32); }
			set { _HuntAttributeCountAdd = (int)(value ^ XOR_BIT32); }
		}

		public int MissionEventCountAdd
		{
			get { return (int)(_MissionEventCountAdd ^ XOR_BIT32); }
			set { _MissionEventCountAdd = (int)(value ^ XOR_BIT32); }
		}

		public int MissionEnemyCountAdd
		{
			get { return (int)(_MissionEnemyCountAdd ^ XOR_BIT32); }
			set { _MissionEnemyCountAdd = (int)(value ^ XOR_BIT32); }
		}

		public int HuntZombieCount
		{
			get { return (int)(_HuntZombieCount ^ XOR_BIT32); }
			set { _HuntZombieCount = (int)(value ^ XOR_BIT32); }
		}

		public int HuntGimmickCount
		{
			get { return (int)(_HuntGimmickCount ^ XOR_BIT32); }
			set { _HuntGimmickCount = (int)(value ^ XOR_BIT32); }
		}

		public int HuntSilhouette0Count
		{
			get { return (int)(_HuntSilhouette0Count ^ XOR_BIT32); }
			set { _HuntSilhouette0Count = (int)(value ^ XOR_BIT32); }
		}

		public int HuntSilhouette1Count
		{
			get { return (int)(_HuntSilhouette1Count ^ XOR_BIT32); }
			set { _HuntSilhouette1Count = (int)(value ^ XOR_BIT32); }
		}

		public int HuntSilhouette2Count
		{
			get { return (int)(_HuntSilhouette2Count ^ XOR_BIT32); }
			set { _HuntSilhouette2Count = (int)(value ^ XOR_BIT32); }
		}

		public int HuntCardCount
		{
			get { return (int)(_HuntCardCount ^ XOR_BIT32); }
			set { _HuntCardCount = (int)(value ^ XOR_BIT32); }
		}

		public int HuntRarityCount
		{
			get { return (int)(_HuntRarityCount ^ XOR_BIT32); }
			set { _HuntRarityCount = (int)(value ^ XOR_BIT32); }
		}

		public int HuntAttributeCount
		{
			get { return (int)(_HuntAttributeCount ^ XOR_BIT32); }
			set { _HuntAttributeCount = (int)(value ^ XOR_BIT32); }
		}

		public int MissionEventCount
		{
			get { return (int)(_MissionEventCount ^ XOR_BIT32); }
			set { _MissionEventCount = (int)(value ^ XOR_BIT32); }
		}

		public int MissionEnemyCount
		{
			get { return (int)(_MissionEnemyCount ^ XOR_BIT32); }
			set { _MissionEnemyCount = (int)(value ^ XOR_BIT32); }
		}

		public int TargetChatDisabled
		{
			get { return (int)(_TargetChatDisabled ^ XOR_BIT32); }
			set { _TargetChatDisabled = (int)(value ^ XOR_BIT32); }
		}

		/// <summary>
		/// Reads obj strictly by position, so the sender's field order must match these indices
		/// exactly. If it stops midway, the earlier properties are already set. An array shorter
		/// than 29 throws IndexOutOfRangeException, and a number outside Int32 range throws
		/// OverflowException. A null numeric entry becomes 0 under Convert.ToInt32.
		/// </summary>
		public void Parse(object[] obj)
		{
			ClassCode  = Convert.ToInt32(obj[0]);
			TargetPlayerId  = Convert.ToInt32(obj[1]);
			// "as byte[]" gives null for any entry that is not a byte array, and
			// Encoding.UTF8.GetString then throws ArgumentNullException. Both string slots must
			// carry raw bytes.
			TargetPlayerName = Encoding.UTF8.GetString(obj[2] as byte[]);
			TargetOnlineId = Encoding.UTF8.GetString(obj[3] as byte[]);
			CampaignQuestId  = Convert.ToInt32(obj[4]);
			TeamIndex  = Convert.ToInt32(obj[5]);
			IsClear  = Convert.ToInt32(obj[6]);
			// Convert.ToUInt64 throws OverflowException on a negative value, so this slot must
			// hold a non-negative number.
			RegisterDate  = Convert.ToUInt64(obj[7]);
			HuntZombieCountAdd  = Convert.ToInt32(obj[8]);
			HuntGimmickCountAdd  = Convert.ToInt32(obj[9]);
			HuntSilhouette0CountAdd  = Convert.ToInt32(obj[10]);
			HuntSilhouette1CountAdd  = Convert.ToInt32(obj[11]);
			HuntSilhouette2CountAdd  = Convert.ToInt32(obj[12]);
			HuntCardCountAdd  = Convert.ToInt32(obj[13]);
			HuntRarityCountAdd  = Convert.ToInt32(obj[14]);
			HuntAttributeCountAdd  = Convert.ToInt32(obj[15]);
			MissionEventCountAdd  = Convert.ToInt32(obj[16]);
			MissionEnemyCountAdd  = Convert.ToInt32(obj[17]);
			// Indices 18 to 27 repeat the ten names of indices 8 to 17 without the Add suffix, in
			// the same order.
			HuntZombieCount  = Convert.ToInt32(obj[18]);
			HuntGimmickCount  = Convert.ToInt32(obj[19]);
			HuntSilhouette0Count  = Convert.ToInt32(obj[20]);
			HuntSilhouette1Count  = Convert.ToInt32(obj[21]);
			HuntSilhouette2Count  = Convert.ToInt32(obj[22]);
			HuntCardCount  = Convert.ToInt32(obj[23]);
			HuntRarityCount  = Convert.ToInt32(obj[24]);
			HuntAttributeCount  = Convert.ToInt32(obj[25]);
			MissionEventCount  = Convert.ToInt32(obj[26]);
			MissionEnemyCount  = Convert.ToInt32(obj[27]);
			// Index 28 is the last one read, and any further entries are ignored.
			TargetChatDisabled  = Convert.ToInt32(obj[28]);
		}

	}
}
