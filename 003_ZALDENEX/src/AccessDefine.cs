/// <summary>
/// Definitions of the access device (friends, mail, presents, trades).
/// </summary>
public static class AccessDefine
{
	/// <summary>
	/// Folder of the access device prefabs among the scene assets.
	/// </summary>
	public const string PrefabRoot = "Access/";
}
