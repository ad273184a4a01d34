using System.IO;

namespace ZALDENEX.Net
{
	/// <summary>
	/// ModelPackInfo のバージョンリスト. Each record: Int32 ID, Int32 Version.
	/// </summary>
	public class ModelPackInfoList : PackInfoListBase<ModelPackInfo>
	{
		protected override void Pack(ModelPackInfo item, BinaryWriter writer)
		{
			item.Pack(writer);
		}

		protected override void Unpack(ModelPackInfo item, BinaryReader reader)
		{
			item.Unpack(reader);
		}
	}
}
