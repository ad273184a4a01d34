using System;
using System.Text;

#pragma warning disable 219 // The variable is assigned but its value is never used.

#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

namespace ZALDENEX.Net
{
	/// <summary>
	/// クラス RocMessage.
	/// </summary>
	public class RocMessage : IMsgPack
	{
		/// <summary>
		/// bit8 XOR の bit.
		/// </summary>
		protected const byte XOR_BIT8 = 0x7d;

		/// <summary>
		/// bit16 XOR の bit.
		/// </summary>
		protected const ushort XOR_BIT16 = 0x7d7d;

		/// <summary>
		/// bit32 XOR の bit.
		/// </summary>
		protected const uint XOR_BIT32 = 0x7d7d7d7d;

		/// <summary>
		/// bit64 XOR の bit.
		/// </summary>
		protected const ulong XOR_BIT64 = 0x7d7d7d7d7d7d7d7dUL;

		/// <summary>
		/// 応答メッセージのクラス.
		/// </summary>
		private int _ClassCode;

		/// <summary>
		/// 送信プレイヤーのID.
		/// </summary>
		private int _TargetPlayerId;

		/// <summary>
		/// 送信プレイヤーのアイコン番号.
		/// </summary>
		private int _TargetPlayerIcon;

		/// <summary>
		/// 登録日時.
		/// </summary>
		private ulong _RegisterDate;

		/// <summary>
		/// 未読新規.
		/// </summary>
		private int _IsNew;

		private int _TargetChatDisabled;
		/// <summary>
		/// Gets or sets the class code.
		/// </summary>
		/// <value>The class code.</value>
		public int ClassCode {
			// The same 32-bit mask is used in both directions. A field still at 0 reads back as
			// 0x7D7D7D7D, so values mean something only after Parse has set them.
			get {
				return (int)(_ClassCode ^ XOR_BIT32);
			}
			set {
				_ClassCode = (int)(value ^ XOR_BIT32);
			}
		}

		/// <summary>
		/// Gets or sets the target player id.
		/// </summary>
		/// <value>The target player id.</value>
		public int TargetPlayerId {
			get {
				return (int)(_TargetPlayerId ^ XOR_BIT32);
			}
			set {
				_TargetPlayerId = (int)(value ^ XOR_BIT32);
			}
		}

		/// <summary>
		/// Gets or sets the target player icon.
		/// </summary>
		/// <value>The target player icon.</value>
		public int TargetPlayerIcon {
			get {
				return (int)(_TargetPlayerIcon ^ XOR_BIT32);
			}
			set {
				_TargetPlayerIcon = (int)(value ^ XOR_BIT32);
			}
		}
		/// <summary>
		/// Gets or sets the name of the target player.
		/// </summary>
		/// <value>The name of the target player.</value>
		public string TargetPlayerName { get; protected set; }

		/// <summary>
		/// Gets or sets the target online identifier.
		/// </summary>
		/// <value>The target online identifier.</value>
		public string TargetOnlineId { get; protected set; }

		/// <summary>
		/// Gets or sets the register date.
		/// </summary>
		/// <value>The register date.</value>
		public ulong RegisterDate {
			// Both directions use the 64-bit mask, so the whole ulong round-trips unchanged.
			get {
				return (ulong)(_RegisterDate ^ XOR_BIT64);
			}
			set {
				_RegisterDate = (ulong)(value ^ XOR_BIT64);
			}
		}

		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		/// <value>The title.</value>
		public string Title { get; protected set; }

		/// <summary>
		/// Gets or sets the text.
		/// </summary>
		/// <value>The text.</value>
		public string Text { get; protected set; }

		/// <summary>
		/// Gets or sets the is new.
		/// </summary>
		/// <value>The is new.</value>
		public int IsNew {
			get {
				return (int)(_IsNew ^ XOR_BIT32);
			}
			set {
				_IsNew = (int)(value ^ XOR_BIT32);
			}
		}

		/// <summary>
		/// Gets or sets the target chat disabled.
		/// </summary>
		/// <value>The target chat disabled.</value>
		public int TargetChatDisabled {
			get {
				return (int)(_TargetChatDisabled ^ XOR_BIT32);
			}
			set {
				_TargetChatDisabled = (int)(value ^ XOR_BIT32);
			}
		}

		#region IMsgPack メンバー(Parse)
		/// <summary>
		/// Parses the specified object.
		/// </summary>
		/// <param name="obj">The object.</param>
		public void Parse(object[] obj)
		{
			// Entries 0 to 9 must follow the order of the server reply. A shorter array throws
			// IndexOutOfRangeException.
			ClassCode = Convert.ToInt32(obj[0]);
			TargetPlayerId = Convert.ToInt32(obj[1]);
			TargetPlayerIcon = Convert.ToInt32(obj[2]);
			// Strings arrive as UTF-8 byte arrays and are stored decoded, without masking. If an
			// entry is not byte[], the as cast yields null and GetString throws
			// ArgumentNullException.
			TargetPlayerName = System.Text.Encoding.UTF8.GetString(obj[3] as byte[]);
			TargetOnlineId = System.Text.Encoding.UTF8.GetString(obj[4] as byte[]);
			// Convert.ToUInt64 throws OverflowException for a negative entry.
			RegisterDate = Convert.ToUInt64(obj[5]);
			Title = System.Text.Encoding.UTF8.GetString(obj[6] as byte[]);
			Text = System.Text.Encoding.UTF8.GetString(obj[7] as byte[]);
			IsNew = Convert.ToInt32(obj[8]);
			TargetChatDisabled = Convert.ToInt32(obj[9]);
		}
		#endregion
	}
}
