namespace ZALDENEX.Net
{
	/// <summary>
	/// Positions of the fields in the array of a RocPresentSend record, in the order the server writes
	/// them (the order RocPresentSend.Parse reads them in).
	/// </summary>
	public enum E_PRESENTSEND
	{
		CLASSCODE_____,
		TARGETPLAYERID_,
		TARGETONLINEID,
		DISPOSELIST___,
	}
}
