using UnityEngine;
using ZALDENEX;

// SceneZombieMergePSP2（もう使わないからやっつける）
public class SceneZombieMergePSP2 : MonoBehaviour {

	public UIPanel MergeButton;
	public UIPanel EmpowerButton;

	/// <summary>
	/// Removes only this component on its first frame. The GameObject and the two serialized panels
	/// stay in the scene.
	/// </summary>
	void Start() {
		Destroy(this);
	}

	/// <summary>	カードの最上位メニュー画面	カーソル初期化
	/// 															※他の場所に持っていくの面倒だったので強引になってますが...... </summary>
	/// <param name="uiScroll">	横一列のリストだけbtnlistで使われてるのでその為の処理です</param>
	public static void InitCursorForTop(AJUICardScroll uiScroll, ZMEUISacrificeList ui) {}

	/// <summary>	カードリンクor死神強化の選択画面	カーソル初期化 </summary>
	/// <param name="bReDeath">	死神強化の初期化
	///																				※ほとんど使用されない機能です
	///																				強化本体から戻ってきた時に、複数選択の枠が残る場合があるそのリセット機能です </param>
	public static void InitCursorForSelectMode(ZMEUISacrificeList ui, bool bReDeath = false) {}

	/// <summary>	カード選択(カードリンク、死神強化のどちらも) カーソル初期化 </summary>
	public static void InitCursorForCardSelect(AJUICardScroll uiScroll, ZMEUISacrificeList ui, bool bMulti) {}

	/// <summary>	カードリンクor死神強化の最終確認画面	カーソル初期化 </summary>
	public static void InitCursorForMargeConfirm(ZMEUISacrificeList ui) {}

	/// <summary>	売却画面	カーソル初期化 </summary>
	public static void InitCursorForSell(AJUICardScroll uiScroll, ZMEUISacrificeList ui) {}
}
