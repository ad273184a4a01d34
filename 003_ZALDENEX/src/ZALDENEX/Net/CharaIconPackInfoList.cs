using System.IO;

namespace ZALDENEX.Net
{
	/// <summary>
	/// CharaIconPackInfo のバージョンリスト. Each record: Int32 ID, Int32 Version.
	/// </summary>
	public class CharaIconPackInfoList : PackInfoListBase<CharaIconPackInfo>
	{
		protected override void Pack(CharaIconPackInfo item, BinaryWriter writer)
		{
			item.Pack(writer);
		}

		protected override void Unpack(CharaIconPackInfo item, BinaryReader reader)
		{
			item.Unpack(reader);
		}
	}
}
