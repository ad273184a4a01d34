/// <summary>
/// CDN上のファイル種別: "file" for data files (master tables), "asset" for pack data. The
/// name is the folder under {cdn}/data/.
/// </summary>
public enum FileType
{
	asset,
	file,
}
