/*
 * Locked variant of a stage button. With valid set, it stays active but cannot be clicked and
 * shows the unlock level or a text node; otherwise the whole object is deactivated.
 */
using UnityEngine;

/// <summary>
/// 未クリアの際に表示されるボタン
/// </summary>
public class HSStageBtnClose : IUIHuntStageBtn {

	public void Init( int idx, bool valid ) {
		if( valid ) {
			this.GetComponent<BoxCollider>().enabled = false;
			Transform lavelTrans = this.transform.FindChild( "Label_Lv" );
			Transform texTrans = this.transform.FindChild( "Text_Q" );
			// If either child is missing, the method returns before StageTicker.Init is called.
			if( lavelTrans == null || texTrans == null ) {
				return;
			}
			UILabel label = lavelTrans.gameObject.GetComponent<UILabel>();
			int needLevel = GameMng.Inst.HuntInfo.GetUnlockLevel( idx );
			// Levels 0 to 998 are shown as numbers; a negative level or one of 999 and above shows
			// the text node.
			if( needLevel >= 0 && needLevel < 999 ) {
				// 到達レベル表示
				lavelTrans.gameObject.SetActive( true );
				texTrans.gameObject.SetActive( false );
				label.text = needLevel.ToString();
			} else {
				// テキスト表示
				lavelTrans.gameObject.SetActive( false );
				texTrans.gameObject.SetActive( true );
			}
		} else {
			this.gameObject.SetActive( false );
		}
		StageTicker.Init( idx, valid, false );
	}

	public void SetDisp( bool disp ) {
		gameObject.SetActive( disp );
		StageTicker.SetDisplay( disp );
	}

	void Start() {

	}

	void Update() {

	}
}
