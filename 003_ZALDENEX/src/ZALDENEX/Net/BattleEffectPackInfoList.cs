using System.IO;

namespace ZALDENEX.Net
{
	/// <summary>
	/// BattleEffectPackInfo のバージョンリスト. Each record: Int32 ID, Int32 Version.
	/// </summary>
	public class BattleEffectPackInfoList : PackInfoListBase<BattleEffectPackInfo>
	{
		protected override void Pack(BattleEffectPackInfo item, BinaryWriter writer)
		{
			item.Pack(writer);
		}

		protected override void Unpack(BattleEffectPackInfo item, BinaryReader reader)
		{
			item.Unpack(reader);
		}
	}
}
