/*
 * Runs the home-screen tutorial step by step. Display reads the current step from TutorialMng,
 * sets the matching background and calls that step's handler. The handler plays an event through
 * EventStage and then shows a guidance arrow, changes scene or fades. m_IsEnd is false while a
 * step runs and makes Display ignore further calls. Steps that hand over to the next one also set
 * m_IsNext for callers to poll. DispGuidance separately shows quest hints once the footer
 * animation ends.
 */
using UnityEngine;
using System;

public class HomeUITutorial : MonoBehaviour
{
	private bool m_Init = false;
	private bool m_IsNext = false;
	/// <summary>
	/// Starts true so the first Display call is accepted.
	/// </summary>
	private bool m_IsEnd = true;

	private TutorialDefine.ETutorialEvent m_TutorialStep = TutorialDefine.ETutorialEvent.eInColiseum;

	/// <summary>
	/// All four arrows must be assigned in the inspector, since ArrowObjects.Invalid dereferences
	/// each one.
	/// </summary>
	[SerializeField] private HomeUITutorial.ArrowObjects m_Arrows = new HomeUITutorial.ArrowObjects();

	[SerializeField] private GameObject		m_QuestIconMes = null;
	[SerializeField] private GameObject		m_QuestIconMesVita = null;

	[SerializeField] private UISprite		m_UISprite_Black = null;	// 黒背景
	[SerializeField] private UISprite		m_UISprite_BG = null;		// キャラ更新用背景
	[SerializeField] private UISprite		m_UISprite_OpBG = null;		// 通常OP用

	[Serializable]
	private class ArrowObjects
	{
		[SerializeField]
		public GameObject _Hunt = null;

		[SerializeField]
		public GameObject _Areana = null;

		[SerializeField]
		public GameObject _Bar = null;

		[SerializeField]
		public GameObject _Deadman = null;

		public void Invalid()
		{
			_Hunt.SetActive(false);
			_Areana.SetActive(false);
			_Bar.SetActive(false);
			_Deadman.SetActive(false);
		}
	};

	//--------------------------------------------------------------
	// 生成.
	public static HomeUITutorial Create( bool isTutorial, GameObject parent = null )
	{
		if( isTutorial == false )
		{
			return null;
		}

		// Init runs before the instance is returned, so Display can be called on it at once.
		GameObject wkObj = GameObject.Instantiate( MCSceneAssets.Load( "Home/UI_Tutorial_Home" ) ) as GameObject;

		HomeUITutorial wkHomeUITutorial = wkObj.GetComponent<HomeUITutorial>();
		wkHomeUITutorial.Init();

		return wkHomeUITutorial;
	}

	/// <summary>
	/// Create calls Init directly, so the later call from Start returns through the m_Init guard.
	/// </summary>
	public void Init()
	{
		if( m_Init )
		{
			return;
		}
		m_IsNext = false;
		m_IsEnd = true;

		m_TutorialStep = TutorialDefine.ETutorialEvent.eOpening1;
		Invalid();

		m_Init = true;
	}

	public void Invalid()
	{
		m_Arrows.Invalid();
		m_QuestIconMes.SetActive( false );
		m_UISprite_Black.enabled = false;
		m_UISprite_BG.enabled = false;
		m_UISprite_OpBG.enabled = false;
	}

	/// <summary>
	/// Does nothing for false or while a step is still running. At eMax the screen fades in and the
	/// call ends at once. A step with no handler also ends at once, after its background is set.
	/// </summary>
	public void Display( bool disp )
	{
		if( m_IsEnd == false )
		{
			return;
		}

		if( disp == true )
		{
			m_TutorialStep = (TutorialDefine.ETutorialEvent)TutorialMng.Inst.Home.TutorialStep;
			m_IsNext = false;
			m_IsEnd = false;

			// OP用背景設置
			SetBackGround();

			// チュートリアル終了
			if( TutorialDefine.ETutorialEvent.eMax == m_TutorialStep )
			{
				GraphicsMng.Inst.Fade.In( 0.3f );
				m_IsEnd = true;
				return;
			}

			switch( m_TutorialStep )
			{
				case TutorialDefine.ETutorialEvent.eOpening1	: Opening1();		break;
				case TutorialDefine.ETutorialEvent.eOpening2	: Opening2();		break;

				case TutorialDefine.ETutorialEvent.Hunt2Prologue: Hunt();			break;		// BOSS討伐後.
				case TutorialDefine.ETutorialEvent.eBeforeFieldDeck: FieldDeck();	break;		// 死神バトル前.
				case TutorialDefine.ETutorialEvent.eCardbattle	: CardBattle();		break;		// 死神バトル後.

				case TutorialDefine.ETutorialEvent.eBeforeMission: Mission();		break;		// EX討伐前.
				case TutorialDefine.ETutorialEvent.eBeforeMerge	: Merge();			break;		// 弱点コンIDゲット
				case TutorialDefine.ETutorialEvent.eBeforeCocktail: Cocktail();		break;		// カクテル使用前
				case TutorialDefine.ETutorialEvent.eBeforePrologue: BeforePrologue();	break;	// スタンバイレスポンスで開始
				case TutorialDefine.ETutorialEvent.ePrologue1	: Prologue1();		break;
				case TutorialDefine.ETutorialEvent.ePrologue2	: Prologue2();		break;
				case TutorialDefine.ETutorialEvent.ePrologue3	: Prologue3();		break;

				default: m_IsEnd = true; break;
			}
		}
	}

	public void DispGuidance()
	{
		// The step is read now but used only when the footer's DidAnimEnd fires; a UIFooter must
		// exist because the lookup result is dereferenced.
		m_TutorialStep = (TutorialDefine.ETutorialEvent)TutorialMng.Inst.Home.TutorialStep;

		UIFooter footer = GameObject.FindObjectOfType( typeof(UIFooter) ) as UIFooter;
		footer.DidAnimEnd += () =>
		{
			switch ( m_TutorialStep )
			{
				case TutorialDefine.ETutorialEvent.eStartMission:
					m_QuestIconMes.SetActive( true );
					break;

				case TutorialDefine.ETutorialEvent.eInColiseum:
				{
					// Outside the mission scene, a running mission quest shows the quest icon.
					// Otherwise a cleared mission quest points to the bar, and with neither the
					// arrow points to the arena.
					if ( AppMng.Inst.NowScene == Define.EScene.eMission )
					{
						// ミッション画面ならば何もしない.
						break;
					}

					// ミッションのクエストが残っている.

					QuestInfo missionQuest = GameMng.Inst.QuestMng.QuestInfoMng.GetExecQuestByType( QuestDefine.EType.eMission );
					if ( missionQuest != null )
					{
						m_QuestIconMes.SetActive( true );
					}
					else if ( GameMng.Inst.QuestMng.QuestInfoMng.IsExistClearMissionQuest() == true )
					{
						m_Arrows._Bar.SetActive( true );
					}
					else
					{
						m_Arrows._Areana.SetActive( true );
					}
					break;
				}

				case TutorialDefine.ETutorialEvent.eDeckColEdit:
				case TutorialDefine.ETutorialEvent.eSelectColiseum:
				case TutorialDefine.ETutorialEvent.eInLeaguePoint1:
				case TutorialDefine.ETutorialEvent.eInLeaguePoint2:
					m_Arrows._Areana.SetActive( true );
					break;

				default:
					break;
			}

		};
	}


	public void InvalidBackGround()
	{
		// OP用背景は消さない.
		m_UISprite_Black.enabled = false;
		m_UISprite_BG.enabled = false;
	}

	public bool IsNext()
	{
		return m_IsNext;
	}

	public bool IsEnd()
	{
		return m_IsEnd;
	}

	void Start()
	{
		Init();
	}

	private void StartEvent( int eventID, Action didEnd )
	{
		StartEvent( eventID, UILabel.Effect.None, didEnd );
	}

	/// <summary>
	/// didEnd is attached to DidClose before Open, so it is in place however soon the event closes;
	/// a null didEnd adds nothing.
	/// </summary>
	private void StartEvent( int eventID, UILabel.Effect effect, Action didEnd )
	{
		if( didEnd != null )
		{
			EventStage.Inst.DidClose += didEnd;
		}

		EventStage.Inst.Open( eventID, EventStage.ECloseMode.eAuto, effect );
	}

	/// <summary>
	/// Enables at most one sprite: black for eOpening1, ePrologue1 and ePrologue3, the opening
	/// background for eOpening2, the character background for ePrologue2, and none for any other
	/// step.
	/// </summary>
	private void SetBackGround()
	{
		switch( m_TutorialStep )
		{
			// OP0～1
			case TutorialDefine.ETutorialEvent.eOpening1:
				m_UISprite_OpBG.enabled = false;
				m_UISprite_BG.enabled = false;
				m_UISprite_Black.enabled = true;
				break;

			// OP2～3
			case TutorialDefine.ETutorialEvent.eOpening2:
				m_UISprite_OpBG.enabled = true;
				m_UISprite_BG.enabled = false;
				m_UISprite_Black.enabled = false;
				break;

			case TutorialDefine.ETutorialEvent.ePrologue1:
			case TutorialDefine.ETutorialEvent.ePrologue3:
				m_UISprite_OpBG.enabled = false;
				m_UISprite_BG.enabled = false;
				m_UISprite_Black.enabled = true;
				break;

			case TutorialDefine.ETutorialEvent.ePrologue2:
				m_UISprite_OpBG.enabled = false;
				m_UISprite_BG.enabled = true;
				m_UISprite_Black.enabled = false;
				break;

			default:
				m_UISprite_OpBG.enabled = false;
				m_UISprite_BG.enabled = false;
				m_UISprite_Black.enabled = false;
				break;
		}
	}

	private void RequestHuntGetList()
	{
		// Success ends the step and moves to the hunt scene. On failure the player is asked to
		// retry; a yes repeats the request, otherwise nothing further happens and m_IsEnd stays
		// false.
		ZALDENEXNetManager.SharedInstance.NetAPI.Hunt.RequestHuntGetList( (bool success) =>
		{
			if( success == true )
			{
				m_IsEnd = true;

				GameMng.Inst.HuntInfo.HuntStart_Tutorial();
				AppMng.Inst.SetNextScene( Define.EScene.eHunt );
			}
			else
			{
				ZALDENEXApp.SharedInstance.ConnectRetryCheck( (bool success2) =>
				{
					if( success2 == true ) RequestHuntGetList();
				});
			}
		});

	}

	// ハント、バー、コロシアムを非表示.
	private void RemoveObject()
	{
		HomeMapMng homeMapMng = GameObject.FindObjectOfType( typeof(HomeMapMng) ) as HomeMapMng;
		if( homeMapMng != null )
		{
			GameObject.Destroy( homeMapMng.gameObject );
		}
	}

	/// <summary>
	/// Plays no event and finishes inside the Display call, so both flags are set as soon as
	/// Display returns.
	/// </summary>
	private void Opening1()
	{
		// BGM停止
		SoundMng.Inst.BGM.Stop( false );

		// Language index 0 gets speed 35 and any other language gets 100; either value is applied
		// only while eOpening1 is not yet done.
		if( (int)Localization.instance.StartingLanguage == 0 )
		{
			if( !TutorialMng.Inst.IsDone( TutorialDefine.ETutorialEvent.eOpening1 ) )
			{
				ZALDENEXApp.SharedInstance.LocalData.Config.MsgSpd = 35;
			}
		}
		// 翻訳が未実装なのでUS/EU/RU/KR/CHEは文字スピードを速くしておく
		else if( !TutorialMng.Inst.IsDone( TutorialDefine.ETutorialEvent.eOpening1 ) )
		{
			// メッセージスピードを上げる
			ZALDENEXApp.SharedInstance.LocalData.Config.MsgSpd = 100;
		}

		// オブジェクト消去.
		RemoveObject();

		// 次へ.
		m_IsNext = true;
		m_IsEnd = true;
	}

	private void Opening2()
	{
		// The event starts only after the manual fade and loading screen end, and closing it
		// triggers the hunt list request.
		FadeCtrl fade = AppMng.Inst.ManualFadeInAndLoadingL();
		fade.DidEnd += () =>
		{
			StartEvent( GameMng.Inst.TutorialMng.GetTutorialEventId( 0 ), UILabel.Effect.Outline, () =>
			                                                   {
				RequestHuntGetList();
			});
		};
	}

	/// <summary>
	/// Hunt, FieldDeck, Mission, Merge and Cocktail share one shape: after the event closes they
	/// light one arrow and end without setting m_IsNext.
	/// </summary>
	private void Hunt()
	{
		StartEvent( GameMng.Inst.TutorialMng.GetTutorialEventId( 0 ), () =>
		                                                 {
			m_Arrows._Hunt.SetActive( true );
			m_IsEnd = true;
		});
	}

	private void FieldDeck()
	{
		StartEvent( GameMng.Inst.TutorialMng.GetTutorialEventId( 0 ), () =>
		                                                 {
			m_Arrows._Deadman.SetActive( true );
			m_IsEnd = true;
		});
	}

	private void CardBattle()
	{
		StartEvent( GameMng.Inst.TutorialMng.GetTutorialEventId( 0 ), () =>
		                                                 {
			LoadColosseum();
		});
	}

	private void LoadColosseum()
	{
		TutorialMng.Inst.Colosseum.Load( (bool success ) =>
		{
			// On a failed load the player is offered a retry, as in RequestHuntGetList.
			if( success == true )
			{
				// BGM stops and the practice flag is set before the card battle scene is
				// requested; m_IsEnd is set only on this path.
				TutorialMng.Inst.Colosseum.SetPracticeBattle( true );
				SoundMng.Inst.BGM.Stop( false );
				AppMng.Inst.SetNextScene( Define.EScene.eCardBattle );
				m_IsEnd = true;
			}
			else
			{
				ZALDENEXApp.SharedInstance.ConnectRetryCheck( (bool success2) =>
				{
					if( success2 == true ) LoadColosseum();
				});
			}
		});
	}

	private void Mission()
	{
		StartEvent( GameMng.Inst.TutorialMng.GetTutorialEventId( 0 ), () =>
		                                                 {
			m_Arrows._Bar.SetActive( true );
			m_IsEnd = true;
		});
	}

	private void Merge()
	{
		StartEvent( GameMng.Inst.TutorialMng.GetTutorialEventId( 0 ), () =>
		                                                 {
			m_Arrows._Deadman.SetActive( true );
			m_IsEnd = true;
		});
	}

	private void Cocktail()
	{
		StartEvent( GameMng.Inst.TutorialMng.GetTutorialEventId( 0 ), () =>
		                                                 {
			m_Arrows._Deadman.SetActive( true );
			m_IsEnd = true;
		});
	}

	/// <summary>
	/// Sets m_IsNext and m_IsEnd only after both the event and a 1 s fade-out have finished.
	/// </summary>
	private void BeforePrologue()
	{
		StartEvent( GameMng.Inst.TutorialMng.GetTutorialEventId( 0 ), () =>
		                                                 {
			SoundMng.Inst.BGM.Stop( false );

			GraphicsMng.Inst.Fade.Out( 1.0f );
			GraphicsMng.Inst.Fade.DidEnd += () =>
			{
				m_IsNext = true;
				m_IsEnd = true;
			};
		} );
	}

	/// <summary>
	/// Each prologue step fades in over 0.3 s before its event. Prologue2 also fades out over 1 s
	/// before setting the flags, and Prologue3 changes to the quest scene instead of setting
	/// m_IsNext.
	/// </summary>
	private void Prologue1()
	{
		GraphicsMng.Inst.Fade.In( 0.3f );
		GraphicsMng.Inst.Fade.DidEnd += () =>
		{
			StartEvent( GameMng.Inst.TutorialMng.GetTutorialEventId( 0 ), () =>
			                                                 {
				m_IsNext = true;
				m_IsEnd = true;
			});
		};
	}

	private void Prologue2()
	{
		GraphicsMng.Inst.Fade.In( 0.3f );
		GraphicsMng.Inst.Fade.DidEnd += () =>
		{
			StartEvent( GameMng.Inst.TutorialMng.GetTutorialEventId( 0 ), () =>
			                                                 {
				GraphicsMng.Inst.Fade.Out( 1.0f );
				GraphicsMng.Inst.Fade.DidEnd += () =>
				{
					m_IsNext = true;
					m_IsEnd = true;
				};
			});
		};
	}

	private void Prologue3()
	{
		GraphicsMng.Inst.Fade.In( 0.3f );
		GraphicsMng.Inst.Fade.DidEnd += () =>
		{
			StartEvent( GameMng.Inst.TutorialMng.GetTutorialEventId( 0 ), () =>
			{
				AppMng.Inst.SetNextScene( Define.EScene.eQuest, 0.0f, 0.1f, 0.3f, null, false );
				m_IsEnd = true;
			});
		};
	}

	/// <summary>
	/// Builds a text of the end flag, the current event ID as eight hex digits, and the step.
	/// </summary>
	private void Dump()
	{
		string wkStr = string.Empty;
		wkStr += "EndSection   : " + m_IsEnd.ToString() + "\n";
		wkStr += "EventID      : " + GameMng.Inst.TutorialMng.GetTutorialEventId( 0 ).ToString("x8") + "\n";
		wkStr += "TutorialStep : " + m_TutorialStep.ToString();
	}

}
