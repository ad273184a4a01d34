using ZALDENEX.Net;

/// <summary>
/// A player icon (character) the player owns: its template, whether it is new, and when it came.
/// </summary>
public class IconInfo
{
	public int IconTemplateId { get; private set; }

	/// <summary>Non-zero while the icon is new.</summary>
	public int IsNew { get; private set; }

	public int Count { get; private set; }
	public ulong RegisterDate { get; private set; }

	private IconInfo()
	{
	}

	public static IconInfo CreateIcon( RocIcon roc )
	{
		IconInfo info = new IconInfo();
		info.IconTemplateId	= roc.IconTemplateId;
		info.IsNew			= roc.IsNew;
		info.Count			= roc.Count;
		info.RegisterDate	= roc.RegisterDate;
		return info;
	}
}
