namespace ZALDENEX.Net
{
	/// <summary>
	/// Codes of the server's RocValueInfo records as the client's state holders test them.
	/// </summary>
	public static class UtilDefine
	{
		/// <summary>
		/// RocValueInfo.Type values, as ServerDefine's VALUE_INFO codes number them.
		/// </summary>
		public enum SupplyItemType
		{
			/// <summary>A card (NowValue 0: the card is gone).</summary>
			SupplyItemType_Card = (int)ServerDefine.VALUE_INFO_CARD,
			/// <summary>The number of cards the player may hold.</summary>
			SupplyItemType_MaxCard = (int)ServerDefine.VALUE_INFO_MAX_CARD,
		}
	}
}
