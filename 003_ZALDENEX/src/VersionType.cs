/// <summary>
/// バージョン種別. One value per content version in version.dat; the name is also the CDN
/// folder ({cdn}/data/{FileType}/{VersionType}/{version}/). The order is the column order of
/// the versions in a Tm_version_list_list row.
/// </summary>
public enum VersionType
{
	param_game,
	param_other,
	localize,
	abundle_card,
	abundle_map,
	abundle_itemicon,
	abundle_model,
	abundle_battleeffect,
	abundle_chara,
	abundle_charaicon,
	abundle_silhouetteicon,
	abundle_attributeicon,
	abundle_banner,
	eventdata,
	media_movie,
}
