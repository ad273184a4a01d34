using ZALDENEX.Net;

/// <summary>
/// Display name and quantity text of a present by its type (PRESENT_TYPE_*) and template.
/// </summary>
public static class PresentName
{
	/// <summary>
	/// Name of what a present of this type and template gives.
	/// </summary>
	public static string GetName( int presentType, int templateId )
	{
		switch( (ServerDefine)presentType )
		{
		case ServerDefine.PRESENT_TYPE_CARD:					return LocalizeName.CardName( templateId );
		case ServerDefine.PRESENT_TYPE_ITEM:					return LocalizeName.ItemName( templateId );
		case ServerDefine.PRESENT_TYPE_GP:						return LocalizeName.Money();
		case ServerDefine.PRESENT_TYPE_NORMALHUNT_TICKET:		return LocalizeName.HuntTicketN();
		case ServerDefine.PRESENT_TYPE_SPECIALHUNT_TICKET:		return LocalizeName.HuntTicketSP();
		case ServerDefine.PRESENT_TYPE_COLOSSEUM_TICKET:		return LocalizeName.ColosseumTicket();
		case ServerDefine.PRESENT_TYPE_ICON:					return LocalizeName.CharactorIcon();
		case ServerDefine.PRESENT_TYPE_COIN:					return LocalizeName.Coin();
		case ServerDefine.PRESENT_TYPE_LIMITBREAKER_HP:			return LocalizeName.LimitBreakHP();
		case ServerDefine.PRESENT_TYPE_CARDBINDER:				return LocalizeName.CardBinder();
		case ServerDefine.PRESENT_TYPE_MEDAL:					return LocalizeName.Medal();
		case ServerDefine.PRESENT_TYPE_EQUIP:					return LocalizeName.EquipName( templateId );
		}
		return string.Empty;
	}

	/// <summary>
	/// Quantity text ("3 tickets") of num presents of this type; a template of an item (not -1)
	/// uses the item's own counting word when it has one.
	/// </summary>
	public static string GetQuantity( int presentType, int num, int templateId = -1 )
	{
		string key = "PRESENT_QUANTITY_" + presentType.ToString( "00" );
		if( templateId >= 0 && (ServerDefine)presentType == ServerDefine.PRESENT_TYPE_ITEM )
		{
			string itemKey = "ITEM_QUANTITY_" + templateId.ToString( "x8" );
			if( Localization.Localize( itemKey ) != itemKey )
			{
				key = itemKey;
			}
		}
		return LocalizeName.Quantity( num, key, key + "_S" );
	}
}
