/// <summary>
/// カードリソース情報
/// </summary>
public class CardResourceDefine
{
	/// <summary>
	/// 表示用の画像タイプ
	/// </summary>
	public enum ESpriteType
	{
		eCard,	//!< カード
		eBattle,//!< バトル
		eIcon,	//!< アイコン
		eSmall,	//!< スモールキャラ
		
		eMax,	//!< 表示用画像タイプ総数

		eBody = eCard,	//!< 全身 (カードの大きい画像)
	}
	
	/// <summary>
	/// 指定番号でループするため、必要な配列添字数を読み出せるように定義
	/// </summary>
	public static readonly int TYPE_MAX = (int)ESpriteType.eMax;
}
