namespace ZALDENEX.Net
{
	/// <summary>
	/// Positions of the fields in the array of a RocPresentInfo record, in the order the server writes
	/// them (the order RocPresentInfo.Parse reads them in).
	/// </summary>
	public enum E_PRESENTINFO
	{
		CLASSCODE_,
		INDEX________,
		REGISTERDATE__,
		DELETEDATE_____,
		ISNEW_______,
		TYPE_________,
		MESSAGETEXTID_,
		PLAYERNAME___,
		ONLINEID______,
		MESSAGE________,
		VALUE0_________,
		VALUE1_________,
		VALUE2_________,
		VALUE3_________,
		ENTRYLIST_____,
		CHATDISABLED__,
	}
}
