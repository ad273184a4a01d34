/*
 * Label button for one ability slot of the select dialog: it shows the ability name, highlights
 * itself while the dialog reports its slot as selected, and reports its slot and text through
 * DidPush.
 */
using UnityEngine;
using System;

public class ZMRUIAbilitySelectBtn : MCView {					// アビリティボタン

    private int m_Idx = -1;						// アビリティ枠番号

	public event Action<int, string> DidPush;

	public ZMRUIAbilitySelectBtn() {}

	// Method
	public void Init( int idx, AbilityInfo info) {					// 初期化

		InitInternalLabel(false);
		m_Idx = idx;
		Labels["Label"].color = Color.white;

		if (info != null) {
			Labels["Label"].text = info.Name;
		} else {
			// Without ability info the label shows a placeholder built from the slot number.
			Labels["Label"].text = "no" + idx.ToString();
		}
	}//************************************

	// Use this for initialization
	void Start () {

	}//************************************

	// Update is called once per frame
	void Update () {

		// Recolored every frame so the highlight follows the dialog's selection with no event
		// needed.
		if (MUIAbilitySelect.IsSelectedIdx(m_Idx)) {
			Labels["Label"].color = Color.yellow;			// 選択してる
		} else {
			Labels["Label"].color = Color.white;			// 未選択
		}
	}//************************************

	private void onSelect() {

		if (DidPush != null) {
			DidPush(m_Idx, Labels["Label"].text);				// 選択したことを報告
		}
	}//************************************
}
