/*
 * Shows a popup with the player's purchased, presented and total coin counts, always in the
 * smartphone layout. Awake registers the static instance, saves the current key-input layer and
 * cursor, then moves input to layer 200 with no cursor. Start fills the three labels and opens the
 * dialog, keeping both input systems blocked until the dialog reports it has opened. The back
 * button closes the dialog, and only when the close finishes is the object destroyed and the saved
 * layer and cursor restored, so every push in Awake is matched by one pop.
 */
using UnityEngine;

/// <summary>
/// フロート通貨の説明を表示するポップアップ
/// </summary>
public class CoinInfoPopup : MonoBehaviour {

	/// <summary>
	/// Label, grid and scroll references for one layout; the popup keeps one set per platform and
	/// uses only the smartphone set.
	/// </summary>
	[System.Serializable]
	public class PrefabData
	{
		public UILabel purchasedCoinNum;
		public UILabel presentedCoinNum;
        public UILabel totalCoinNum;
        public UILabel attention;
        public UIGrid  depositListGrid;
		public UIScrollBar scrollBar;
        public UIDraggablePanel draggablePanel;
	}

	[SerializeField]
	GameObject objectPSP2;
	[SerializeField]
	GameObject objectSmartPhone;
	
	[SerializeField]
	PrefabData prefabdataPSP2;
	[SerializeField]
	PrefabData prefabdataSmartPhone;
    
    [SerializeField]
    Dialog_DispAction m_dispAction;

	private static CoinInfoPopup instance;

	/// <summary>
	/// True from Awake until OnDestroy clears the static reference, so callers can tell whether a
	/// popup is open.
	/// </summary>
	public static bool Exists
	{
		get { return instance != null; }
	}
	
	/// <summary>
	/// Layer ID saved in Awake and restored when the close animation ends.
	/// </summary>
	private int prevCurrentLayerID;
	private PrefabData m_prefabdata;

	void Awake() 
	{
		instance = this;
		prevCurrentLayerID = PSP2KeyInput.CurrentLayerID;
		// Pushing the cursor here pairs with PopCurrentCursor in the DidClose handler; skipping
		// either leaves the cursor stack unbalanced.
		PSP2KeyInput.PushCurrentCursor();
		PSP2KeyInput.SetCurrentCursor(null);
		PSP2KeyInput.SetCurrentLayerID(200);
		
		m_dispAction.Init();
		// The PSP2 layout is always hidden and its prefab data is never used.
		objectPSP2.SetActive(false); objectSmartPhone.SetActive(true);
		m_prefabdata = prefabdataSmartPhone;

        m_prefabdata.attention.text = Localization.Localize("PAY_LIST_MESSAGE");
    }
	void Start()
	{
		// Input stays blocked during the open animation and is released only by the DidOpen
		// handler below.
		MCUIManager.SharedInstance.LockInput = true; PSP2KeyInput.BlockInput = true;

		m_prefabdata.purchasedCoinNum.text = GameMng.Inst.PlayerInfo.Value.CoinPurchased.ToString();
		m_prefabdata.presentedCoinNum.text = GameMng.Inst.PlayerInfo.Value.CoinPresented.ToString();
        m_prefabdata.totalCoinNum.text     = GameMng.Inst.PlayerInfo.Value.Coin.ToString();

        m_dispAction.Open();
        m_dispAction.DidOpen = () => {	MCUIManager.SharedInstance.LockInput = false; PSP2KeyInput.BlockInput = false;	};
       
	}
	
	
	void OnDestroy()
	{
		instance = null;
	}
	
	public void OnTapBackButton()
	{
        m_dispAction.Close();
        // The handler restores the saved layer before popping the cursor, mirroring the reverse of
        // the order used in Awake.
        m_dispAction.DidClose = () =>
        {
            Destroy(gameObject);
            PSP2KeyInput.SetCurrentLayerID(prevCurrentLayerID);
            PSP2KeyInput.PopCurrentCursor();
        };
    }
}
