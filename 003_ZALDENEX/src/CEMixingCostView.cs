/*
 * Shows the player's money, the cost and kit count of the pending mix, and the kit's icon and name
 * images, and it enables or disables the decision button. Init must run first so the button starts
 * disabled and the callback is stored; after that, UpdateCost and UpdateMoney refresh the labels
 * as the selection changes.
 */
using UnityEngine;

// 合成メニューのコスト表示
public class CEMixingCostView : MonoBehaviour
{
	[SerializeField]
	private UILabel _Money;
	[SerializeField]
	private UILabel _CostNum;
	[SerializeField]
	private UILabel _useKitNum;
	[SerializeField]
	private UIButton _btnDecision;
	[SerializeField]
	private UILocalize _KitImage;
	[SerializeField]
	private UILocalize _KitNameImage;

	private System.Action m_DidOk;
	private int m_Money;

	public void Init( int money, System.Action didOk )
	{
		UpdateMoney( money );
		SetCostNum( 0 );
		SetKitNum( 0 );
		m_DidOk = didOk;
		_btnDecision.SetEnable( false );
	}

	public void UpdateCost( EquipInfo.MixingCost cost, bool isMixing )
	{
		SetCostNum( cost.useMoney );
		SetKitNum( cost.useKitNum );

		// The template id is written as eight zero-padded lowercase hex digits, so an id of 255
		// gives the suffix "000000ff", and Localize then loads the image for that key.
		_KitImage.key = "TEX_ICON_BOOSTTOOL_" + cost.templateId.ToString( "x8" );
		_KitImage.Localize();

		_KitNameImage.key = "TEX_TEXT_BOOSTTOOL_" + cost.templateId.ToString( "x8" );
		_KitNameImage.Localize();

		_btnDecision.SetEnable( isMixing );
	}

	private bool IsPlentyMoney( int useMoney ) { return useMoney <= m_Money; }

	public void UpdateMoney( int money )
	{
		m_Money = money;
		SetText( money, ref _Money );
	}

	private void SetCostNum( int cost )
	{
		SetText( cost, ref _CostNum );
	}

	private void SetKitNum( int useKitNum )
	{
		SetText( useKitNum, ref _useKitNum );
	}

	private void SetText( int val, ref UILabel label )
	{
		label.text = val.ToString();
	}

	private void onSelectOk()
	{
		if( m_DidOk != null )
			m_DidOk();
	}

	void Awake() { this.enabled = false; }
	void Start() { }
	void Update() { }
}
