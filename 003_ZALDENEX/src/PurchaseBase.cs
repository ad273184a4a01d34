/*
 * Builds store product IDs by putting a language prefix in front of a base ID. GetProductID uses
 * Localization's StartingLanguage as an index into a two-entry prefix table, so language 0 takes
 * the first prefix and 1 the second. Start and Update are empty.
 */
using UnityEngine;

//============================================================================================================
/** ショップの参照スクリプト
*/
//============================================================================================================
public class PurchaseBase : MonoBehaviour
{
	//============================================================================================================
	/** 多言語化した際の商品リスト用OJの接頭辞を返す。
		商品名を記入する際に日本語以外は多言語化した言語の2文字の接頭辞をつけるが、
		必ずProductListの先頭に来なければならないので、OJのインデックスと連結子に対応した文字を返してあげます。
	*/
	
	static readonly string[] TOP_APPEND_LANGUAGE =	new string[]
	{
		"deadmanscrossjp_",
		"deadmanscrossww_"
	};
	
	
	public static string GetProductID(string productID)
	{
		// Any StartingLanguage outside 0–1 falls outside the array and throws
		// IndexOutOfRangeException.
		return TOP_APPEND_LANGUAGE[(int)Localization.instance.StartingLanguage] + productID;
	}
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
