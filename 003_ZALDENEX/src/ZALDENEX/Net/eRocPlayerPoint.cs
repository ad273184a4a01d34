namespace ZALDENEX.Net
{
	/// <summary>
	/// Point types of RocPointInfo/RocValueInfo that RocPlayerSync applies, as ServerDefine's
	/// POINT_INFO codes number them.
	/// </summary>
	public enum eRocPlayerPoint
	{
		/// <summary>Action points (NowHp): POINT_INFO_ACTION_POINT.</summary>
		NowHp = (int)ServerDefine.POINT_INFO_ACTION_POINT,
	}
}
