/// <summary>
/// アビリティ効果情報(WebAPIのTM_special_skill_levelテーブルを元にしている).
/// tgt,status,valueの３つはセットで扱われる。
/// </summary>
public class AbilityEffectInfo
{
	//! 正常な値を持っているか.
	public	bool						Valid{ get; set; }
	//! 対象.
	public AbilityDefine.ETgt			Tgt{ get; set; }
	//! ステータス.
	public AbilityDefine.EStatus		Status{ get; set; }
	//! 効果値
	public int							Value{ get; set; }

	/// <summary>
	/// Appends one labelled line per property to whatever str already holds; because str is passed
	/// by ref, the caller's variable ends up holding the combined text.
	/// </summary>
	public void Dump( ref string	str )
	{
		str = str+"Valid  : " + Valid + "\n";
		str = str+"Tgt    : " + Tgt + "\n";
		str = str+"Status : " + Status + "\n";
		str = str+"Value  : " + Value + "\n";
	}
}
