using System.IO;

namespace ZALDENEX.Net
{
	/// <summary>
	/// MapPackInfo のバージョンリスト. Each record: Int32 ID, Int32 Version, Int32 SplitID, Int32 SplitCount (parts - 1).
	/// </summary>
	public class MapPackInfoList : PackInfoListBase<MapPackInfo>
	{
		protected override void Pack(MapPackInfo item, BinaryWriter writer)
		{
			item.Pack(writer);
		}

		protected override void Unpack(MapPackInfo item, BinaryReader reader)
		{
			item.Unpack(reader);
		}
	}
}
