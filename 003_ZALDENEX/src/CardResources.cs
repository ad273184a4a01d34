/*
 * Builds Resources-relative paths and file names for card assets from a card id; for example,
 * GetTexturePath(255) gives "Card/Texture/card000ff".
 */
using UnityEngine;

public class CardResources
{
	// +++++++++++++++++++++++++++++++++++++++++++++
	// コンストラクタ
	// +++++++++++++++++++++++++++++++++++++++++++++
	public CardResources()
	{
	}

	// 開放
	public static void ReleaseLoadResources()
	{
		Resources.UnloadUnusedAssets();
	}

	//	リソースパスの作成
	public static string GetResourcesPath(string folderName, int baseCardId)
	{
		return GetTextureFolderPath() + folderName + "/" + MakeFileName(baseCardId);
	}

	//	ファイル名の取得
	public static string GetFileName(int baseCardId)
	{
		return MakeFileName(baseCardId);
	}

	//	カードテクスチャパスの取得
	public static string GetTexturePath(int baseCardId)
	{
		return GetResourcesPath("Texture", baseCardId);
	}

	//	カードプレハブパスの取得
	public static string GetPrefabPath(int baseCardId)
	{
		return GetResourcesPath("Prefab", baseCardId);
	}
	
	//	カードテクスチャフォルダパスの取得
	public static string GetTextureFolderPath()
	{
		return "Card/";
	}
	
	//	リソースに必要なデータの取得
	public static CardResourceData GetResourceData(int baseCardId)
	{
		return new CardResourceData(MakeFileName(baseCardId), string.Empty, string.Empty);
	}

	//	ファイル名の作成
	public static string MakeFileName(int baseCardID)
	{
		// The mask keeps the low 20 bits, which is exactly five hex digits, so "x5" always yields
		// five lowercase digits after "card": 0x12345678 becomes 0x45678, giving "card45678".
		baseCardID = baseCardID & 0x000fffff;
		return "card" + baseCardID.ToString("x5");
	}
}
