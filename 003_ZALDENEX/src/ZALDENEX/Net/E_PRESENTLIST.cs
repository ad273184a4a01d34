namespace ZALDENEX.Net
{
	/// <summary>
	/// Positions of the fields in the array of a RocPresentList record, in the order the server writes
	/// them (the order RocPresentList.Parse reads them in).
	/// </summary>
	public enum E_PRESENTLIST
	{
		CLASSCODE_____,
		PRESENTLIST____,
		PRESENTTOTALCOUNT,
	}
}
