using System.IO;

namespace ZALDENEX.Net
{
	/// <summary>
	/// CardPackInfo のバージョンリスト. Each record: Int32 ID, Int32 Version.
	/// </summary>
	public class CardPackInfoList : PackInfoListBase<CardPackInfo>
	{
		protected override void Pack(CardPackInfo item, BinaryWriter writer)
		{
			item.Pack(writer);
		}

		protected override void Unpack(CardPackInfo item, BinaryReader reader)
		{
			item.Unpack(reader);
		}
	}
}
