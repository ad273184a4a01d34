/*
 * Builds and animates the top deck-edit panel. Awake parks the panel off screen at zero alpha,
 * spawns ten card slots in a five-by-two grid and caches the deck label and both average-AP
 * labels. SetMoveAnim then slides the panel in from the left, or moves it up and back down,
 * through its TweenPosition; the first slide-in also starts the sibling btn_base tween.
 * SetDeckLabel, ChangeAttackAverageLabelDisp and SetAttackAverage switch between the field and
 * arena variants of the label and average display and fill in the number.
 */
using UnityEngine;

public class EditExecTopUI : MonoBehaviour {

	/// <summary>
	/// The delay and display time apply only to the eRight slide-in and its fade; eUp and eDown use
	/// m_EditDuration with no delay.
	/// </summary>
	public float m_InitDelay = 0.0f;		// エディット開始時表示遅延
	public float m_InitDuration = 0.5f;	// 表示時間
	public float m_EditDuration = 0.5f;	// 移動時間

	public enum EMoveDirection
	{
		/// <summary>
		/// eRight moves from MoveLimitLeft to MoveCenter with a fade-in; eUp and eDown move between
		/// MoveCenter and MoveLimitUp in opposite directions.
		/// </summary>
		eRight,		// 右から到着
		eUp,			// 上
		eDown,		// 下
	}
	
	public GameObject m_uiCamera;
	private GameObject m_deckLabel;
    private GameObject m_deckLabelChildField;
    private GameObject m_deckLabelChildColosseum;
	private GameObject m_AverageAP_A;
	private GameObject m_AverageAP_F;
	private UILabel m_LabelAverageAP_A;
	private UILabel m_LabelAverageAP_F;

	/// <summary>
	/// Stays true until the first eRight move, so btn_base's tween is started once only.
	/// </summary>
	bool m_Open = false;

	// 左オフセット
	private Vector3 MoveLimitLeft { get { return new Vector3( -100, -5, -1 ); } }
	// 上オフセット
	private Vector3 MoveLimitUp { get { return new Vector3( 0, 635, -1 ); } }
	// 実位置
	private Vector3 MoveCenter { get { return new Vector3( 0, -5, -1 ); } }

	void Awake()
	{
		// Parked far left and fully transparent so nothing shows before SetMoveAnim runs;
		// PopAlphaInit disables every child PopupAlpTween.
		this.transform.localPosition = new Vector3( -1000, 0, 0 );
		this.transform.GetComponent<UIPanel>().alpha = 0;
		PopAlphaInit();

		// The tween stays off until SetMoveAnim gives it from, to and timing.
		this.GetComponent<TweenPosition>().enabled = false;
		m_Open = true;

		for( int i = 0; i < 10; ++i )
		{
			GameObject gmobj = (GameObject)Instantiate( MCSceneAssets.Load("DeckEdit/UI_DeckEditCard") );
			gmobj.name = "Card" + i.ToString("0");
			gmobj.transform.parent = this.gameObject.transform;
			// Five columns 155 apart and two rows 285 apart. For example, card 7 sits at column 2,
			// row 1, giving x = -460 + 310 = -150 and y = 250 - 285 = -35.
			gmobj.transform.localPosition = new Vector3( -460 + 155*(i%5), 250-285*(i/5), -1 );
			gmobj.transform.localScale = new Vector3( 1, 1, 1 );
			UISprite obj = gmobj.transform.FindChild("tx_number").GetComponent<UISprite>();
			string nums = string.Empty;

			// Picks the ordinal suffix for each slot's number sprite, which is named Text_ plus
			// that suffix.
			switch( i )
			{
				case 0:		nums = "1st";		break;
				case 1:		nums = "2nd";		break;
				case 2:		nums = "3rd";		break;
				case 3:		nums = "4th";		break;
				case 4:		nums = "5ht";		break;
				case 5:		nums = "6th";		break;
				case 6:		nums = "7th";		break;
				case 7:		nums = "8th";		break;
				case 8:		nums = "9th";		break;
				case 9:		nums = "10th";		break;
			}
			obj.spriteName = "Text_" + nums;
		}

		m_deckLabel = (GameObject)transform.FindChild("DeckLabel").gameObject;
        m_deckLabelChildField = (GameObject)m_deckLabel.transform.FindChild("field").gameObject;
        m_deckLabelChildColosseum = (GameObject)m_deckLabel.transform.FindChild("colosseum").gameObject;
		m_AverageAP_A = (GameObject)transform.FindChild("AverageAP_A").gameObject;
		m_AverageAP_F = (GameObject)transform.FindChild("AverageAP_F").gameObject;
		m_LabelAverageAP_A = m_AverageAP_A.transform.FindChild("Label_HeikinAP").GetComponent<UILabel>();
		m_LabelAverageAP_F = m_AverageAP_F.transform.FindChild("Label_HeikinAP").GetComponent<UILabel>();
		// Both averages read 0 until SetAttackAverage is called.
		m_LabelAverageAP_A.text = "0";
		m_LabelAverageAP_F.text = "0";
	}

	public Vector3 GetEditExecTopUIlocalPosition() {
		return this.transform.localPosition;
	}

	public void SetMoveAnim(EMoveDirection dir)
	{
		Debug.LogWarning("SetMoveAnim: " + dir);

		TweenPosition tp = GetComponent<TweenPosition>();
	
		switch( dir )
		{
			case EMoveDirection.eRight:
				tp.from = MoveLimitLeft;
				tp.to = MoveCenter;
				tp.delay = m_InitDelay;
				tp.duration = m_InitDuration;
				TweenAnim.AlphaIn( this.gameObject, m_InitDelay, m_InitDuration );
				// Only the first slide-in enables the btn_base tween found under the parent.
				if( m_Open )
				{
					m_Open = false;
					this.transform.parent.FindChild("btn_base").GetComponent<TweenPosition>().enabled = true;
				}
				break;
				
			case EMoveDirection.eUp:
				tp.from = MoveCenter;
				tp.to = MoveLimitUp;
				tp.delay = 0;
				tp.duration = m_EditDuration;
				break;
				
			case EMoveDirection.eDown:
				tp.from = MoveLimitUp;
				tp.to = MoveCenter;
				tp.delay = 0;
				tp.duration = m_EditDuration;
				break;
		}
		
		tp.enabled = true;
		// Reset then Play(true) restarts the tween forward from its new from value, so a repeated
		// call replays the whole move.
		tp.Reset();
		tp.Play(true);
	}

	public void SetDeckLabel( PlayerDeckInfo.EDeckType type )
	{
		GameObject obj = null;
		// Activates the chosen variant and deactivates the other; its PopupAlpTween is then
		// opened.
		switch( type ) {
			case PlayerDeckInfo.EDeckType.eField:
				obj = m_deckLabelChildField;
				m_deckLabelChildField.SetActive(true);
				m_deckLabelChildColosseum.SetActive(false);	//;こっちもincactiveにしてた
				break;
			case PlayerDeckInfo.EDeckType.eArena:
				obj = m_deckLabelChildColosseum;
				m_deckLabelChildColosseum.SetActive(true);
				m_deckLabelChildField.SetActive(false);	//;こっちもincactiveにしてた
				break;
		}
		PopupAlpTween pp = obj.GetComponent<PopupAlpTween>();
		pp.Open();

		// iPhone対応でObjectアクティブ切り替え時はここでアニメーション開始.
		TweenPosition tp = m_deckLabel.GetComponent<TweenPosition>();
		tp.Reset();
		tp.Play(true);
	}

	public void SetAttackAverage( PlayerDeckInfo.EDeckType type, int m_AttackAverage )
	{
		switch( type ) {
			case PlayerDeckInfo.EDeckType.eField:
				// Field averages go to the _F label and arena averages to the _A label; other deck
				// types change nothing.
				m_LabelAverageAP_F.text = m_AttackAverage.ToString();
				break;
			case PlayerDeckInfo.EDeckType.eArena:
				m_LabelAverageAP_A.text = m_AttackAverage.ToString();
				break;
		}
	}

	public void ChangeAttackAverageLabelDisp(PlayerDeckInfo.EDeckType type) {
		switch( type ) {
			case PlayerDeckInfo.EDeckType.eField:
				// Shows only the average block that matches the deck type.
				m_AverageAP_A.SetActive( false );
				m_AverageAP_F.SetActive( true );
				break;
			case PlayerDeckInfo.EDeckType.eArena:
				m_AverageAP_A.SetActive( true );
				m_AverageAP_F.SetActive( false );
				break;
		}
	}

	private void PopAlphaInit() {
		// Runs from Awake, so every child pop tween starts disabled.
		PopupAlpTween[] pops = this.gameObject.GetComponentsInChildren<PopupAlpTween>();
		foreach ( PopupAlpTween pop in pops ) {
			pop.enabled = false;
		}
	}
}
