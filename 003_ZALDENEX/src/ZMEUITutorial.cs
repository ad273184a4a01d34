/*
 * Drives the merge screen's tutorial overlay of hint arrows, a pick text and a blocking collider.
 * Create instantiates the prefab and initialises it; Start calls Init as well, and the m_Init
 * guard makes the second call a no-op. Display(true) reads the current step from TutorialMng,
 * hides all hints and plays that step's event; the event's close callback advances the tutorial,
 * shows the next hint and sets the end flag. Other screen code toggles individual hints through
 * the public methods and polls IsEnd.
 */
using UnityEngine;
using System.IO;

public class ZMEUITutorial : MonoBehaviour 
{
	void Start () 
	{
		Init();
	}

	private bool m_Init = false;
	private bool m_Disp = false;
	private bool m_IsEnd = false;

	/// <summary>
	/// Replaced by eOpening1 in Init and by TutorialMng's step in Display, so this start value is
	/// only a placeholder.
	/// </summary>
	private TutorialDefine.ETutorialEvent m_Step = TutorialDefine.ETutorialEvent.eBeforeMerge;

	/// <summary>
	/// Gates DispIconMergeOK; set through SetIsDispIconMerge.
	/// </summary>
	private bool m_IsDispIconMerge = false;

	private SceneZombieMergeEmpower m_Scene;

	// アイコン
	private GameObject m_IconScroll;
	private GameObject m_IconMerge;
	private GameObject m_IconSacrifice;
	private GameObject m_IconOK;
	private GameObject m_IconCockTail;
	/// <summary>
	/// Not found in Init; it is created only when the cocktail-execute step's event closes, so it
	/// is null before that.
	/// </summary>
	private GameObject m_IconSelectCockTail;

	private GameObject m_TextPick;

	private BoxCollider m_ColiPanel;
	private EventStage m_EventStage;

	[SerializeField]private GameObject	m_uiTextSelectCard;
	[SerializeField]private GameObject	m_uiTextConfirm;
	[SerializeField]private GameObject	m_uiScrollArrow;
	[SerializeField]private GameObject	m_PSP2ScrollArrowAnchor;
	[SerializeField]private GameObject	PSP2InfoDialog;
	

	public static ZMEUITutorial Create()
	{
		var obj = Instantiate(MCSceneAssets.Load("Merge/UI/UI_Tutorial_Gousei"));
		var inst = ( obj as GameObject).GetComponentInChildren<ZMEUITutorial>();
		inst.Init();
		return inst;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	private void Init()
	{
		if( m_Init ){ return; }

		m_Scene = GameMng.Inst.ThisScene<SceneZombieMergeEmpower>();

		m_Disp	= false;
		m_IsEnd = false;
		m_Step = TutorialDefine.ETutorialEvent.eOpening1;

		// Each path is dereferenced at once, so every child must exist in the prefab.
		m_IconScroll 		= transform.FindChild("Icon_Scrollarrow").gameObject;
		m_IconMerge 		= transform.FindChild("Scale/Icon_Triangle_Gousei").gameObject;
		m_IconSacrifice 	= transform.FindChild("Scale/Icon_Triangle_Kettei").gameObject;
		m_IconCockTail 		= transform.FindChild("Scale/Icon_Triangle_Cocktail").gameObject;
		m_IconOK 			= transform.FindChild("Cost/Icon_Triangle_OK").gameObject;

		m_TextPick			= transform.FindChild("Text_Pick").gameObject;
		m_TextPick.AddComponent<BlinkAnim>();
		m_ColiPanel			= transform.FindChild("PanelColi").gameObject.GetComponent<BoxCollider>();
		// The blocking collider starts disabled.
		SetColiPanel(false);


		// イベントの初期化
		var panel = GameObject.Find("UI_ZombieMergeEmpower/Camera/Panel");
		// The event stage is parented under the merge screen panel found by name; events are later
		// played through EventStage.Inst.
		m_EventStage = EventStage.Create( m_Scene.EVENT_STAGE, panel);
		ParentChild.MakeParentChild( panel, m_EventStage.gameObject);

		// フィルター系はすべて無効化
		Invalid();

		// 初期化のすべてが完了したぽ
		m_Init = true;
	}


	/// <summary>
	/// アイコンフィルター系をすべて無効化
	/// </summary>
	private void Invalid()
	{
		m_IconScroll.SetActive( false );
		m_IconMerge.SetActive( false );
		m_IconSacrifice.SetActive( false );
		m_IconOK.SetActive( false );
		m_IconCockTail.SetActive( false );

		DispSacrificeText( false );
	}


	public void Display( bool disp)
	{
		m_Disp = disp;
		if( disp )
		{
			// The step is stored as an integer in TutorialMng and cast back to the enum here.
			m_Step = (TutorialDefine.ETutorialEvent)TutorialMng.Inst.Merge.TutorialStep;
			m_IsEnd = false;

			// フィルター系を無効化
			Invalid();

			switch( m_Step )
			{
			case TutorialDefine.ETutorialEvent.eMergeButton:
			// eOpening1 is handled the same as eMergeButton.
			case TutorialDefine.ETutorialEvent.eOpening1:
				MergeButton();
				break;
			case TutorialDefine.ETutorialEvent.eSacrificeSelect:
				SacrificeSelect();
				break;
			case TutorialDefine.ETutorialEvent.eMergeExec:
				MergeExec();
				break;
			case TutorialDefine.ETutorialEvent.eCocktailButton:
				CocktailButton();
				break;
			case TutorialDefine.ETutorialEvent.eCocktailExec:
				CocktailExec();
				break;
			case TutorialDefine.ETutorialEvent.eCocktailEnd:
				CocktailEnd();
				break;
			default:
				break;
			}
		}
		else
		{
			// Hiding the tutorial counts as finished.
			m_IsEnd = true;
		}
	}

	/// <summary>
	/// 合成アイコンのフィルター表示		
	/// </summary>
	/// <param name="disp"></param>
	public void SetDispIcon( bool disp, CardDefine.ERank rank = CardDefine.ERank.eRank1 )
	{
		// Both icons hide when disp is false or the rank is below eRank2, e.g. the default eRank1;
		// otherwise only the icon for the current step is shown.
		if( !disp || rank < CardDefine.ERank.eRank2 )
		{
			m_IconMerge.SetActive( false );
			m_IconCockTail.SetActive( false );
			return;
		}

		switch( m_Step )
		{
		case TutorialDefine.ETutorialEvent.eMergeButton:
			m_IconMerge.SetActive( disp );
			break;
		case TutorialDefine.ETutorialEvent.eCocktailButton:
			m_IconCockTail.SetActive( disp );
			break;

		default:
			break;
		}
	}

	public void SetIsDispIconMerge( bool disp )
	{
		m_IsDispIconMerge = disp;
		// Turning the flag off also hides the sacrifice arrow right away.
		if( disp == false )
		{
			m_IconSacrifice.SetActive( false );
		}
	}

	public void DispSacrificeText( bool disp )
	{
		m_TextPick.SetActive( disp );
	}
	// 合成決定ボタン
	public void DispIconMergeOK( bool disp )
	{
		// Has no effect until SetIsDispIconMerge(true) has been called.
		if( !m_IsDispIconMerge ){ return; }

		if( disp ){
			// The sacrifice arrow is moved to local (260, -65) before it is shown; hiding leaves
			// its position unchanged.
			var pos = m_IconSacrifice.transform.localPosition;
			pos.x = 260f;
			pos.y = -65f;
			m_IconSacrifice.transform.localPosition = pos;
		}
		m_IconSacrifice.SetActive(disp);
	}
	public void DispIconSelectCockTail( bool disp )
	{
		if( m_IconSelectCockTail == null ){ return; }
		m_IconSelectCockTail.SetActive( disp );
	}
	public void SetColiPanel( bool enable )
	{
		m_ColiPanel.enabled = enable;
	}
	public bool IsEnd()
	{
		return m_IsEnd;
	}

	/// <summary>
	/// イベント再生
	/// </summary>
	/// <param name="eventID"></param>
	private void StartEvent( int eventID, System.Action didEnd)
	{
		// The callback is added to DidClose with += and is not removed here.
		if( didEnd != null )
		{
			EventStage.Inst.DidClose += didEnd;
		}
		// Uses auto close mode, so DidClose fires without further calls from this class.
		EventStage.Inst.Open( eventID, EventStage.ECloseMode.eAuto, UILabel.Effect.None );
	}

	/// <summary>
	/// チュートリアルカード：合成ボタンを押すよう促す
	/// </summary>
	private void MergeButton()
	{

		// Every step handler asks for event id 0, so which event plays depends on TutorialMng's
		// current state; SetNextEvent in the callback advances it.
		StartEvent( GameMng.Inst.TutorialMng.GetTutorialEventId(0), () =>
		               {
					GameMng.Inst.TutorialMng.SetNextEvent();
					m_IconScroll.SetActive(true);
			m_IsEnd = true;
			// Calls SetPrevCursor by name after 0.1 seconds; its body is empty.
			Invoke("SetPrevCursor", 0.1f);
		});
	}

	/// <summary>
	/// チュートリアルカード：合成素材選択へ促す
	/// </summary>
	private void SacrificeSelect()
	{
		StartEvent( GameMng.Inst.TutorialMng.GetTutorialEventId(0), () =>
		{ 
					GameMng.Inst.TutorialMng.SetNextEvent();
					m_IconSacrifice.SetActive(true);
			m_IsEnd = true;
			Invoke("SetPrevCursor", 0.1f);
		});
	}

	/// <summary>
	/// チュートリアルカード：合成実行へ促す
	/// </summary>
	private void MergeExec()
	{
		StartEvent( GameMng.Inst.TutorialMng.GetTutorialEventId(0), () => {
					GameMng.Inst.TutorialMng.SetNextEvent();
			m_IconOK.SetActive(true);
			m_IsEnd = true;
			Invoke("SetPrevCursor", 0.1f);
		});
	}

	/// <summary>
	/// チュートリアルカクテル：カクテルへ促す
	/// </summary>
	private void CocktailButton()
	{
		// Unlike the other steps, this one does not schedule SetPrevCursor.
		StartEvent( GameMng.Inst.TutorialMng.GetTutorialEventId(0), () => {
					GameMng.Inst.TutorialMng.SetNextEvent();
					m_IconScroll.SetActive(true);
			m_IsEnd = true;
		});
	}

	private void CocktailExec()
	{
		StartEvent( GameMng.Inst.TutorialMng.GetTutorialEventId(0), () =>
		{
			GameMng.Inst.TutorialMng.SetNextEvent();
			// The cocktail window is looked up when the event closes, and the new arrow is
			// parented under its Anchor/Panel.
			ZMEUICocktail inst = FindObjectOfType(typeof(ZMEUICocktail)) as ZMEUICocktail;
			var panel = inst.gameObject.transform.FindChild("Anchor/Panel").gameObject;
			m_IconSelectCockTail = Instantiate(MCSceneAssets.Load("Merge/UI/Icon_Triangle_CocktailList")) as GameObject;
			ParentChild.MakeParentChild(panel, m_IconSelectCockTail);

			m_IconSelectCockTail.SetActive(true);
			m_IsEnd = true;
		});
	}

	private void CocktailEnd()
	{
		StartEvent( GameMng.Inst.TutorialMng.GetTutorialEventId(0), () =>
		           {
			GameMng.Inst.TutorialMng.SetNextEvent();
			// The final step adds the return icon and releases the blocking collider.
			UITutorialReturnIcon.Create();
			SetColiPanel(false);
			m_IsEnd = true;
			Invoke("SetPrevCursor", 0.1f);
		});
	}
	
	private void SetPrevCursor()
	{
	}

	private void Dump()
	{
		// Builds a text snapshot of the display flag, end flag, step and the current event id as
		// eight hex digits.
		string work = string.Empty;
		work += "Disp         : " + m_Disp.ToString() + "\n";
		work += "IsEnd        : " + m_IsEnd.ToString() + "\n";
		work += "Step         : " + m_Step.ToString() + "\n";
		work += "EventID      : " + GameMng.Inst.TutorialMng.GetTutorialEventId(0).ToString("x8");
	}
}
