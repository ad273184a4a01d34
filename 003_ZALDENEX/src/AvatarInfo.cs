using ZALDENEX.Net;

/// <summary>
/// A player character (icon) of the icon table (Tm_icon): its template ID, its number (its row in
/// the table) and the names of its textures and of the character.
/// </summary>
public class AvatarInfo
{
	public int ID { get; private set; }

	/// <summary>Row of the character in the icon table.</summary>
	public int No { get; private set; }

	/// <summary>Same as No: the short index multiplayer sends for the icon (GetInfoByNo maps it back).</summary>
	public int Index
	{
		get { return No; }
	}

	public int TemplateID
	{
		get { return ID; }
	}

	public string Name
	{
		get { return Localization.Localize( "CHARA_NAME_" + ID.ToString( "x8" ) ); }
	}

	/// <summary>Path of the small (icon) texture.</summary>
	public string ThumbTexName
	{
		get { return Localization.Localize( "TEX_CHARA_THUMB_" + ID.ToString( "x8" ) ); }
	}

	/// <summary>Path of the full character texture.</summary>
	public string CharTexName
	{
		get { return Localization.Localize( "TEX_CHARA_" + ID.ToString( "x8" ) ); }
	}

	private AvatarInfo( int id, int no )
	{
		ID = id;
		No = no;
	}

	/// <summary>
	/// The character of an icon template ID; an unknown ID gives the first character.
	/// </summary>
	public static AvatarInfo GetInfoByID( int id )
	{
		int index = 0;
		Tm_icon_list row = ZALDENEXApp.SharedInstance.ParamManager.GetTmIconList( id, ref index );
		return ( row != null ) ? new AvatarInfo( row.icon_template_id, index ) : GetInfoByNo( 0 );
	}

	/// <summary>
	/// The character in row no of the icon table (clamped to the table).
	/// </summary>
	public static AvatarInfo GetInfoByNo( int no )
	{
		Tm_icon_list[] icons = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_icon>().items;
		if( icons == null || icons.Length == 0 )
		{
			return new AvatarInfo( 0, 0 );
		}
		no = UnityEngine.Mathf.Clamp( no, 0, icons.Length - 1 );
		return new AvatarInfo( icons[no].icon_template_id, no );
	}

	/// <summary>
	/// Same as GetInfoByID (the index the multi-hunt members carry is the icon template ID).
	/// </summary>
	public static AvatarInfo GetInfoByIdx( int idx )
	{
		return GetInfoByID( idx );
	}
}
