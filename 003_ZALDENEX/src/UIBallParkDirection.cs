/*
 * Picks the left or right copy of the entry board and the extra-inning panel from the player's
 * position setting, and forwards show and hide requests to the chosen copies. Init must run before
 * SetDispEntryPicher or SetDispExtraInning, since both use the fields it fills.
 */
using UnityEngine;

public class UIBallParkDirection : MonoBehaviour {
	#region シリアライズ変数
	[SerializeField]
	private GameObject m_EntryPicherL = null;
	[SerializeField]
	private GameObject m_EntryPicherR = null;

	[SerializeField]
	private UIAnchor m_AnchorL = null;
	[SerializeField]
	private UIAnchor m_AnchorR = null;

	[SerializeField]
	private UIBallParkDirExtraInning m_ExtraInningL = null;
	[SerializeField]
	private UIBallParkDirExtraInning m_ExtraInningR = null;
	#endregion

	#region メンバ変数
	//================================
	// メンバ変数
	//================================
	private GameObject m_EntryPicher;
	private UIBallParkDirExtraInning m_ExtraInning;
	#endregion

	//================================
	// public関数
	//================================
	/**
	 * 初期化.
	 */
	public void Init(UIMng uimng){
		// 配置を決める.
		if (ZALDENEXApp.SharedInstance.LocalData.Config.Position == GameDefine.EConfigPos.eLeft){
			// A left setting selects the right-hand objects, and the other way round; only the
			// chosen side's anchor gets the UI camera, and the other side is hidden.
			m_AnchorR.uiCamera = uimng.UICamera;
			m_EntryPicher = m_EntryPicherR;
			m_ExtraInning = m_ExtraInningR;
			m_EntryPicherL.SetActive(false);
			m_ExtraInningL.SetDisp(false);
		} else {
			m_AnchorL.uiCamera = uimng.UICamera;
			m_EntryPicher = m_EntryPicherL;
			m_ExtraInning = m_ExtraInningL;
			m_EntryPicherR.SetActive(false);
			m_ExtraInningR.SetDisp(false);
		}

		// The chosen panel is initialised, and then both chosen elements start hidden.
		m_ExtraInning.Init();

		SetDispEntryPicher ( false );
		SetDispExtraInning ( false );
	}

	/**
	 * 入場電板の表示非表示.
	 */
	public void SetDispEntryPicher(bool disp){
		m_EntryPicher.SetActive(disp);
	}

	/**
	 * ExtraInninigの表示非表示.
	 */
	public void SetDispExtraInning(bool disp, int addTimeCount = 0){
		m_ExtraInning.SetDisp (disp);

		// The time count only matters when showing; hiding ignores it.
		if (disp) {
			m_ExtraInning.SetDispTimeCount( addTimeCount );
		}
	}

	//================================
	// 継承関数
	//================================
	/**
	 * 開始.
	 */
	void Start() {
	}
	
	/**
	 * 更新.
	 */
	void Update() {
	}
}
