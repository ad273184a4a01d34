/// <summary>
/// Gear icons of the item icon atlas by size (the present type of equipment).
/// </summary>
public enum EEquipItemAtlas
{
	UI128 = 12,
}
