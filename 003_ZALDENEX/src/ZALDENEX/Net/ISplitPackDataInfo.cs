namespace ZALDENEX.Net
{
	/// <summary>
	/// 分割パックの記録: one part of a pack; a pack's parts share the ID and differ by SplitID.
	/// </summary>
	public interface ISplitPackDataInfo : IPackDataInfo
	{
		/// <summary>
		/// 分割番号.
		/// </summary>
		int SplitID { get; }
	}
}
