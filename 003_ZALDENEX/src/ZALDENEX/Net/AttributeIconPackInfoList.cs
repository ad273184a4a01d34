using System.IO;

namespace ZALDENEX.Net
{
	/// <summary>
	/// AttributeIconPackInfo のバージョンリスト. Each record: Int32 ID, Int32 Version.
	/// </summary>
	public class AttributeIconPackInfoList : PackInfoListBase<AttributeIconPackInfo>
	{
		protected override void Pack(AttributeIconPackInfo item, BinaryWriter writer)
		{
			item.Pack(writer);
		}

		protected override void Unpack(AttributeIconPackInfo item, BinaryReader reader)
		{
			item.Unpack(reader);
		}
	}
}
