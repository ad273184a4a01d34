/*
 * Shows the hunt-result tutorial overlay as a singleton built from a prefab, kept inactive until a
 * tutorial step needs it. Display(true) reads the current event ID and step from TutorialMng and
 * starts that event on EventStage; the step's callback runs when the event closes and either fades
 * the background in, moves the info frame, or closes the panel. When a background fade finishes,
 * the scale dialog opens, and its DidOpen and DidClose handlers show the frame or tear everything
 * down. Callers poll IsNext and IsEnd to learn when a step has finished and whether another one
 * follows.
 */
using UnityEngine;
using System;

public class HRUITutorial : MonoBehaviour
{
	/// <summary>
	/// Frame placements used by SetFramePositon; any value other than eNormal gets the special
	/// placement.
	/// </summary>
	private enum EPos
	{
		eNormal,
		eSpecial,
		eMax
	}

	private bool m_Init = false;
	private bool m_IsOpen = false;
	private bool m_IsNext = false;
	private bool m_IsEnd = false;

	private UISprite m_UISprite_Frame;
	private TutorialDefine.ETutorialEvent m_TutorialStep = TutorialDefine.ETutorialEvent.eTouchPanel;

	private int m_EventID = 0;

	private TweenAlpha[] m_Ta;
	private int m_TweenCount = 0;

	// ================================================================================= //
	// シングルトンパターン.

	private static HRUITutorial ms_Inst = null;

	public static void Create()
	{
		// Inst stays null until Create runs, and Display depends on fields that Init fills, so
		// Create must come first.
		GameObject tutorialObj = Instantiate(Resources.Load("Scene/HuntResult/UI_Tutorial_HuntResult")) as GameObject;
		ms_Inst = tutorialObj.AddComponent<HRUITutorial>();
		ms_Inst.Init();
	}

	public static HRUITutorial Inst
	{
		 get{ return ms_Inst; }
		private set{}
	}
	// ================================================================================= //

	public void Init()
	{
		// A second call returns here, so components are not added to the same objects twice.
		if( m_Init )
		{
			return;
		}

		m_IsNext = false;
		m_IsEnd = false;

		// アニメーション
		Dialog_DispAction dispAction = transform.FindChild("Anchor/Panel/Aspect/Scale").gameObject.AddComponent<Dialog_DispAction>();
		dispAction.Init( dispAction.gameObject );
		// The scale child starts at 1% size and only appears once Dialog_DispAction opens it.
		dispAction.gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);

		dispAction.DidOpen = delegate()
		{
			SetFramePositon( EPos.eNormal );

			// アニメ終了時にインフォメーション枠を表示
			m_UISprite_Frame.enabled = true;
		};
		// Runs after the close started in DescriptionHunt2. It destroys this object, so the
		// instance cannot be reused afterwards.
		dispAction.DidClose = delegate()
		{
			// 消す
			m_UISprite_Frame.enabled = false;

			UITutorialReturnIcon.Create();
			Dispose();
		};

		// インフォメーションFrame
		m_UISprite_Frame = transform.FindChild("Anchor/Panel/Aspect/Scale/Waku").gameObject.GetComponent<UISprite>();
		m_UISprite_Frame.gameObject.AddComponent<BlinkAnim>();

		// 背景
		GameObject bgObj = transform.FindChild("Anchor/Panel/BackGround").gameObject;
		m_TweenCount = bgObj.transform.childCount;
		m_Ta = new TweenAlpha[m_TweenCount];

		// Adds one fade per background child, each starting disabled and reporting to
		// onFinishedAlpha when it completes.
		for( int i=0; i<m_TweenCount; i++ )
		{
			m_Ta[i] = bgObj.transform.GetChild(i).gameObject.AddComponent<TweenAlpha>();
			m_Ta[i].enabled = false;
			m_Ta[i].from = 0.0f;
			m_Ta[i].to = 1.0f;
			m_Ta[i].duration = 0.3f;
			m_Ta[i].eventReceiver = this.gameObject;
			m_Ta[i].callWhenFinished = "onFinishedAlpha";
		}

		m_IsOpen = false;
		// Leaves the whole object inactive until HuntResult's callback activates it.
		Invalid();
		m_Init = true;
	}

	public void Dispose()
	{
		// The singleton is cleared first, so Inst returns null once the object is gone.
		ms_Inst = null;
		
		Destroy(this.gameObject);
	}

	public void Invalid()
	{
		m_UISprite_Frame.enabled = false;
		this.gameObject.SetActive(false);
	}

	public void Display( bool disp )
	{
		if( disp )
		{
			m_EventID = TutorialMng.Inst.Hunt.TutorialEventID;
			m_TutorialStep = (TutorialDefine.ETutorialEvent)TutorialMng.Inst.Hunt.TutorialStep;
			m_IsEnd = false;


			// Any other step starts no event, so IsEnd stays false until Display(false) is called.
			switch( m_TutorialStep )
			{
			case TutorialDefine.ETutorialEvent.eHuntResult:
				HuntResult();
				break;
			case TutorialDefine.ETutorialEvent.eDescriptionHunt1:
				DescriptionHunt1();
				break;
			case TutorialDefine.ETutorialEvent.eDescriptionHunt2:
				DescriptionHunt2();
				break;
			}
		}
		else
		{
			m_IsEnd = true;
		}
	}

	public bool IsNext()
	{
		return m_IsNext;
	}

	public bool IsEnd()
	{
		return m_IsEnd;
	}

	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{

	}

	// イベント開始
	private void StartEvent( int eventID, Action didEnd )
	{
		// Each call adds to EventStage's DidClose, and the callback fires when the auto-closing
		// event ends.
		if( didEnd != null )
		{
			EventStage.Inst.DidClose += didEnd;
		}
		//表示できる状態にする
		EventStage.Inst.Open( eventID, EventStage.ECloseMode.eAuto );
	}

	private void SetFramePositon( EPos pos )
	{
		if( pos == EPos.eNormal )
		{
			m_UISprite_Frame.gameObject.transform.localPosition = new Vector3( -178.7f, 62.7f, -100.0f );
		}
		else
		{
			m_UISprite_Frame.gameObject.transform.localPosition = new Vector3( 166.0f, 62.7f, -100.0f );
		}
	}

	private void onFinishedAlpha()
	{
		// Every background tween calls this when it finishes; the flag lets only the first call
		// open the dialog.
		if( m_IsOpen )
		{
			return;
		}

		Dialog_DispAction dispAction = GameObject.FindObjectOfType(typeof(Dialog_DispAction)) as Dialog_DispAction;
		dispAction.Open();
		m_IsOpen = true;
	}

	private void HuntResult()
	{
		StartEvent( m_EventID, delegate()
		{
			// 開く
			gameObject.SetActive( true );
			for( int i=0; i<m_TweenCount; i++ )
			{
				// The fades run from alpha 0 to 1 over 0.3 s, and their completion opens the
				// dialog through onFinishedAlpha.
				m_Ta[i].enabled = true;
			}
			m_IsNext = true;
			m_IsEnd = true;
		});
	}

	private void DescriptionHunt1()
	{
		StartEvent( m_EventID, delegate()
		{
			SetFramePositon( EPos.eSpecial );
			m_IsNext = true;
			m_IsEnd = true;
		});
	}

	private void DescriptionHunt2()
	{
		StartEvent( m_EventID, delegate()
		{
			Dialog_DispAction dispAction = GameObject.FindObjectOfType(typeof(Dialog_DispAction)) as Dialog_DispAction;
			dispAction.Close();

			for( int i=0; i<m_TweenCount; i++ )
			{
				m_Ta[i].from = 1.0f;
				m_Ta[i].to = 0.0f;
				m_Ta[i].duration = 0.15f;
				// Reverses each fade to run from 1 to 0 over 0.15 s. The empty callback keeps
				// onFinishedAlpha from running, and Reset restarts the tween from its new start
				// value.
				m_Ta[i].callWhenFinished = string.Empty;
				m_Ta[i].Reset();
				m_Ta[i].enabled = true;
			}

			// IsNext false tells the caller this step was the last one.
			m_IsNext = false;
			m_IsEnd = true;
		});
	}
}
