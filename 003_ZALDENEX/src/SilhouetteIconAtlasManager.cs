/// <summary>
/// シルエットアイコン用アトラスマネージャ: the same serial loader as the chara icons, on its own
/// network tag.
/// </summary>
public class SilhouetteIconAtlasManager : CharaIconAtlasManager
{
	protected override string NET_TAG
	{
		get
		{
			return "SilhouetteIconAtlas";
		}
	}
}
