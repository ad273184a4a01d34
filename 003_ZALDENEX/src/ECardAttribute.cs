/// <summary>
/// Card attributes in the order the support skill list shows them (the card attribute numbers,
/// fire first, as GameDefine.EAttr).
/// </summary>
public enum ECardAttribute
{
	ATTR_FIRE = 0,
	ATTR_WATER,
	ATTR_SOIL,
	ATTR_THUNDER,
	ATTR_WIND,
	ATTR_POISON,
	ATTR_UNDEAD,
	ATTR_MACHINE,
	ATTR_LIGHT,
}
