namespace ZALDENEX.Net
{
	/// <summary>
	/// Positions of the fields in the array of a RocPresentReturn record, in the order the server writes
	/// them (the order RocPresentReturn.Parse reads them in).
	/// </summary>
	public enum E_PRESENTRETURN
	{
		CLASSCODE_______,
		TARGETPLAYERID____,
		TARGETONLINEID___,
		RETURNPRESENTINDEX,
	}
}
