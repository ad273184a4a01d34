using System.IO;

namespace ZALDENEX.Net
{
	/// <summary>
	/// EventPackInfo のバージョンリスト. Each record: Int32 ID, Int32 Version.
	/// </summary>
	public class EventPackInfoList : PackInfoListBase<EventPackInfo>
	{
		protected override void Pack(EventPackInfo item, BinaryWriter writer)
		{
			item.Pack(writer);
		}

		protected override void Unpack(EventPackInfo item, BinaryReader reader)
		{
			item.Unpack(reader);
		}
	}
}
