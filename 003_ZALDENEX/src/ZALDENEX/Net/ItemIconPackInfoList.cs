using System.IO;

namespace ZALDENEX.Net
{
	/// <summary>
	/// ItemIconPackInfo のバージョンリスト. Each record: Int32 ID, Int32 Version.
	/// </summary>
	public class ItemIconPackInfoList : PackInfoListBase<ItemIconPackInfo>
	{
		protected override void Pack(ItemIconPackInfo item, BinaryWriter writer)
		{
			item.Pack(writer);
		}

		protected override void Unpack(ItemIconPackInfo item, BinaryReader reader)
		{
			item.Unpack(reader);
		}
	}
}
