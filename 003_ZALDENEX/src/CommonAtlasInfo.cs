/// <summary>
/// Icon categories of the common item icon atlas (present type numbers the atlas draws).
/// </summary>
public static class CommonAtlasInfo
{
	public static class ECategory
	{
		/// <summary>Small gear icon (present type of equipment).</summary>
		public const int EQUIP_ICON_SMALL = 12;
	}
}
