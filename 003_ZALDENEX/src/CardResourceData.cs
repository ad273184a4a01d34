/// <summary>
/// カード情報。
/// </summary>
public class CardResourceData
{
	private string m_strFileName = string.Empty;	//!< ファイル名
	/// <summary>
	/// ファイル名
	/// </summary>
	public string FileName
	{
		get{	return m_strFileName;	}
		// The setters do nothing on purpose; values are only set through the constructor.
		set
		{
			//	使用禁止
		}
	}
	private string m_strHabitat = string.Empty;		//!< 住居
	/// <summary>
	/// 住居
	/// </summary>
	public string Habitat
	{
		get{	return m_strHabitat;	}
		set
		{
			//	使用禁止
		}
	}
	private string m_strCommentary = string.Empty;	//!< 解説
	/// <summary>
	/// 解説
	/// </summary>
	public string Commentary
	{
		get{	return m_strCommentary;	}
		set
		{
			//	使用禁止
		}
	}

	public CardResourceData()
	{
	}
	public CardResourceData( string fileName, string habitat, string commentary )
	{
		//	本クラスはDataUtil.GetResourceData( fileName )で生成される。
		//	上記メソッドで生成するとき、３つの値は全て最初から入っている値で生成する。
		//	生成側の責任せいで、生成してはならない。
		m_strFileName = fileName;
		m_strHabitat = habitat;
		m_strCommentary = commentary;
	}
	
	/// <summary>
	/// 指定されたファイル名からスプライト名を取得する
	/// </summary>
	/// <param name="type">表示用スプライト画像タイプ</param>
	/// <returns></returns>
	public string GetSlicedName( CardResourceDefine.ESpriteType type )
	{
		// eCard has no case and uses the plain file name; the others add a suffix, for example "x"
		// with eBattle gives "x_b".
		switch( type )
		{
		case CardResourceDefine.ESpriteType.eIcon:		return FileName + "_c";
		case CardResourceDefine.ESpriteType.eBattle:	return FileName + "_b";
		case CardResourceDefine.ESpriteType.eSmall:
			return FileName + "_d";
		}
		return FileName;
	}
}
