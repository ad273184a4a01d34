using System.IO;

namespace ZALDENEX.Net
{
	/// <summary>
	/// SilhouetteIconPackInfo のバージョンリスト. Each record: Int32 ID, Int32 Version.
	/// </summary>
	public class SilhouetteIconPackInfoList : PackInfoListBase<SilhouetteIconPackInfo>
	{
		protected override void Pack(SilhouetteIconPackInfo item, BinaryWriter writer)
		{
			item.Pack(writer);
		}

		protected override void Unpack(SilhouetteIconPackInfo item, BinaryReader reader)
		{
			item.Unpack(reader);
		}
	}
}
