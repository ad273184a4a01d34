namespace ZALDENEX.Net
{
	/// <summary>
	/// Positions of the fields in the array of a RocPresentGain record, in the order the server writes
	/// them (the order RocPresentGain.Parse reads them in).
	/// </summary>
	public enum E_PRESENTGAIN
	{
		CLASSCODE_,
		GAININDEXLIST____,
		CARDLIST________,
		ITEMLIST________,
		EQUIPLIST_______,
		VALUELIST_______,
		HPLIST__________,
	}
}
