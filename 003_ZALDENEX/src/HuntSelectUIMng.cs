/*
 * Sets up the shared UI of the hunt select screen. Init attaches the info bar under the panel,
 * wires its return button to the scene's BtnReturn, sets up the stage button manager, and opens
 * the UR rate and card count displays. UpdateQuestInfo refreshes each quest-related part that
 * exists. InvalidChara fades the character out and then deactivates its anchor.
 */
using UnityEngine;

public class HuntSelectUIMng : MCView {
	[SerializeField] private HSStageBtnMng	m_StageBtnMng;
	private GameObject						m_Parent	= null;
	private GameObject						m_Chara		= null;
	private UIInfobar						m_Infobar	= null;
	private HuntSelectQuestInfo				m_QuestInfo	= null;

	//------------------------------------------------------------------------.
	// プロパティ.
	//------------------------------------------------------------------------.
	public HSStageBtnMng StageBtnMng { get { return m_StageBtnMng; } }
	public UIInfobar Infobar { get { return m_Infobar; } }

	//------------------------------------------------------------------------.
	// 公開メソッド.
	//------------------------------------------------------------------------.
	public void Init( SceneHuntSelect scene ) {
		m_Parent = GameObject.Find( "UI_HuntSelect/Camera/Panel" );
		m_Infobar = UIInfobar.Attach( scene.INFO_BAR, m_Parent );
		m_Infobar.Init( true );
		m_Infobar.SetBntFunction( scene.gameObject, "BtnReturn" );
		m_Infobar.SetInformation( "RECENT_FIX_MESSAGE_000", true );
		// The info bar buttons stay disabled until the tutorial ends.
		if( !GameMng.Inst.TutorialMng.IsEnd ) {
			m_Infobar.BtnInvalid();
		}

		m_StageBtnMng.Init( scene );

		/// 王子を管理するオブジェクトを探す.
		m_Chara = GameObject.Find( "UI_HuntSelect/Camera/Chara_Anchor" );

		//////////////////////////////////////////////////////////////////////////
		/// 通常ハンティング画面でRR＆URの抽選確率表示をオープン.
		/////////////////////////////////////////////////////////////////////////
		GameObject parent = m_Parent.transform.FindChild( "SPcouse_URIncidence_AnchorL/SPcouse_URIncidence" ).gameObject;
		// UR出確率判定.
		int value = GameMng.Inst.HuntInfo.UrHuntMissedCount;
		// The UR display gets the missed count from HuntInfo as its value.
		HSUIUltraRare.Open( parent, value );

		GameObject parent_CardShoji = m_Parent.transform.FindChild( "CardShoji_AnchorR" ).gameObject;
		// Each call to Init adds another HSUICardCount component to this anchor.
		var card = parent_CardShoji.AddComponent<HSUICardCount>();
		card.Init();

	}

	public void UpdateQuestInfo() {
		if( m_StageBtnMng != null ) {
			m_StageBtnMng.UpdateQuestInfo();
		}

		if( m_QuestInfo != null ) {
			m_QuestInfo.SetQuestInfo();
		}

		// The quest info button is searched for in the scene on each call; if none is found,
		// nothing more is done.
		var qstInfoBtn = ( FindObjectOfType( typeof( HuntSelectQuestInfoBtn ) ) as HuntSelectQuestInfoBtn );
		if( qstInfoBtn == null ) {
			return;
		}

		qstInfoBtn.Init();
	}

	public void OpenQuestInfo() {
		if( m_QuestInfo != null ) {
			m_QuestInfo.OpenInfo();
		}

	}
	public void InvalidChara() {
		TweenAlpha tweenAlpha = m_Chara.transform.FindChild( "chara01" ).gameObject.GetComponent<TweenAlpha>();
		tweenAlpha.delay = 0;
		tweenAlpha.duration = 0.1f;
		tweenAlpha.from = 1f;
		tweenAlpha.to = 0f;
		// Naming the finish callback makes onEventFinished run after the 0.1 s fade. It hides the
		// whole Chara_Anchor, not just chara01.
		tweenAlpha.callWhenFinished = "onEventFinished";
		tweenAlpha.Reset();
		tweenAlpha.Play( true );
	}

	private void onEventFinished() {
		m_Chara.SetActive( false );
	}
}
