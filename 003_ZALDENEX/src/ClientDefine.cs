using ElbeRix.Unity;

/// <summary>
/// Local folders of the client, all under the app's permanent data folder. Parameter and version
/// paths end with '/', as their callers append file names; the pack folders do not, as their
/// callers append suffixes ("_1", "/_2").
/// </summary>
public static class ClientDefine
{
	private static string Root
	{
		get { return MCSystem.PermanentDirectoryPath; }
	}

	/// <summary>Local save data (login, config, quests...).</summary>
	public static string SaveDataDirectoryPath { get { return Root + "/save"; } }

	/// <summary>Master data and the local version file.</summary>
	public static string ParameterDirectoryPath { get { return Root + "/param/"; } }

	/// <summary>Version lists of the packs.</summary>
	public static string VersionDirectoryPath { get { return Root + "/version/"; } }

	public static string CardDirectoryPath { get { return Root + "/card"; } }

	/// <summary>Map packs; multiplay map files go straight into it.</summary>
	public static string MapDirectoryPath { get { return Root + "/map/"; } }

	public static string ItemIconDirectoryPath { get { return Root + "/itemicon"; } }

	public static string ModelDirectoryPath { get { return Root + "/model"; } }

	public static string BattleEffectDirectoryPath { get { return Root + "/battleeffect"; } }

	public static string CharaDirectoryPath { get { return Root + "/chara"; } }

	public static string CharaIconDirectoryPath { get { return Root + "/charaicon"; } }

	public static string SilhouetteIconDirectoryPath { get { return Root + "/silhouetteicon"; } }

	public static string AttributeIconDirectoryPath { get { return Root + "/attributeicon"; } }

	public static string EventDirectoryPath { get { return Root + "/event"; } }

	/// <summary>Banner files, named by their callers.</summary>
	public static string BannerDirectoryPath { get { return Root + "/banner/"; } }
}
