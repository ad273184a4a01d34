using System.IO;

namespace ZALDENEX.Net
{
	/// <summary>
	/// CharaPackInfo のバージョンリスト. Each record: Int32 ID, Int32 Version.
	/// </summary>
	public class CharaPackInfoList : PackInfoListBase<CharaPackInfo>
	{
		protected override void Pack(CharaPackInfo item, BinaryWriter writer)
		{
			item.Pack(writer);
		}

		protected override void Unpack(CharaPackInfo item, BinaryReader reader)
		{
			item.Unpack(reader);
		}
	}
}
