/// <summary>
/// Present types (the PRESENT_TYPE_* numbers) under the names the mission texts use.
/// </summary>
public enum _ZALDENEXPresentType
{
	ePRESENT_TYPE_CARD = 1,
	ePRESENT_TYPE_ITEM = 2,
	ePRESENT_TYPE_GEM = 3,
	ePRESENT_TYPE_HUNTING_PASS = 4,
	ePRESENT_TYPE_BOOSTER_PASS = 5,
	ePRESENT_TYPE_COUPON = 6,
	ePRESENT_EVENTHUNT2_TICKET = 8,
	ePRESENT_AMMUNITION_PACK = 11,
	ePRESENT_TYPE_EQUIP = 12,
}
