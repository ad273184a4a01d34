/// <summary>
/// SceneHuntSelect の View.
/// </summary>
public class SceneHuntSelectView : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Set by Init. The display flow, banner focus and entry checks all read it, so Init must run
	/// before them.
	/// </summary>
	private SceneHuntSelectModel _Model;

	// -------------------------------------------
	// prefab method for editor

	[UnityEngine.SerializeField]
	private UnityEngine.GameObject _InfobarRoot;

	/// <summary>
	/// Alpha tween on the welcome character. HideCharaProc retunes it into a quick fade-out.
	/// WelcomEvent deactivates its object directly when no welcome event is shown.
	/// </summary>
	[UnityEngine.SerializeField]
	private TweenAlpha _WelcomCharaAlpha;

	// -------------------------------------------
	// local member

	private System.Action m_DidReturn;
	/// <summary>
	/// Handler for starting a hunt. It is passed as is to each course window that
	/// callbackOnSelected opens.
	/// </summary>
	private System.Action<HuntStageInfo, ZALDENEX.Net.ServerDefine> m_DidSelected;

	/// <summary>
	/// The course window that is currently open, or null. callbackOnSelected refuses a new
	/// selection while it is set. The window's DidClose handler or CloseCourseWindow clears it.
	/// </summary>
	private UICourseWndBase m_CourseWnd;
	/// <summary>
	/// Created only in DisplayDefault. OnSelectMapIcon, callbackTouchBanner and
	/// CloseCourseWindowByError use it, so they expect DisplayDefault to have run.
	/// </summary>
	private UIHuntFieldSelector m_FieldSelector;
	[UnityEngine.SerializeField]
	private UIHuntFieldMapCtrl m_MapController;
	private UIHuntBanner m_BannerCtrl;
	/// <summary>
	/// Created by StartMonitorQuest. It is disabled while a course window or error dialog is up and
	/// enabled again when they close. EnableMonitorQuest ignores calls made before it exists.
	/// </summary>
	private HuntQuestWatcher m_MonitorQuest;

	/// <summary>
	/// One-shot fever trigger, set in DisplayDefault only when a fever effect is pending.
	/// callbackOnCompleteFocus hands it to the map controller, and it sets itself back to null once
	/// run.
	/// </summary>
	private System.Action m_ProcFeverTritger;

	// ------------------------------------------

	public void Init
	(
		SceneHuntSelectModel model,
		System.Action didReturn,
		System.Action<HuntStageInfo, ZALDENEX.Net.ServerDefine> didSelected
	)
	{
		// The view starts disabled. callbackOnSelected returns early while enabled is false, so
		// field selection stays locked until DisplayDefault enables it.
		this.enabled = false;
		_Model = model;
		m_DidReturn = didReturn;
		m_DidSelected = didSelected;
		this.GenerateInfobar();
		m_MapController.Init(this.OnSelectMapIcon);
	}

	private void HideCharactor()
	{
		// Runs the fade as a coroutine, so the character's object is deactivated only after the
		// tween time has passed.
		StartCoroutine(this.HideCharaProc(_WelcomCharaAlpha));
	}

	private System.Collections.IEnumerator HideCharaProc(TweenAlpha t_alpha)
	{
		// Overrides the tween's configured values: no delay, full to zero opacity over 0.1 s.
		// Reset is then called so Play starts from the new from value.
		t_alpha.delay = 0f;
		t_alpha.duration = 0.1f;
		t_alpha.from = 1f;
		t_alpha.to = 0f;
		t_alpha.Reset();
		t_alpha.Play(true);
		// Waits exactly the tween duration, so SetActive(false) happens when the fade reaches
		// zero.
		yield return new UnityEngine.WaitForSeconds(t_alpha.duration);
		t_alpha.gameObject.SetActive(false);
	}

	private void GenerateInfobar()
	{
		// Loads the infobar prefab by asset path and attaches it under _InfobarRoot.
		UnityEngine.GameObject prefab = MCSceneAssets.Load("Common/Infobar") as UnityEngine.GameObject;

		// Infobar の生成.
		var inst = UIInfobar.Attach(prefab, _InfobarRoot);

		inst.Init(true);
		// The handler is given as a method name string, so it must stay in step with OnReturn
		// below.
		inst.SetBntFunction(this.gameObject, "OnReturn");
		// 最近の出来事
		if (GameMng.Inst.HuntInfo.HuntEventCount == 0 || !GameMng.Inst.TutorialMng.IsEnd)
		{
			// Shows a fixed message when there are no hunt events or the tutorial is still
			// running. Otherwise it shows the recent hunt events.
			inst.SetInformation("RECENT_FIX_MESSAGE_000", true);
		}
		else 
		{
			inst.SetRecentForHuntSelect();
		}
		// チュートリアル中は戻るボタンを禁止
		if (!GameMng.Inst.TutorialMng.IsEnd)
		{
			inst.BtnInvalid();
		}
	}

	public void WelcomEvent
	(
		System.Action didExpansion,
		System.Action didMixing,
		System.Action didSell,
		System.Action didGearMixing,
		System.Action didGearScrap,
		System.Action didPay,
		System.Action<QuestInfo> didQuestClear
	)
	{
		// Deferred so the screen setup runs either right away or after the welcome event closes,
		// depending on whether GenerateWelcomEvent returned a parameter.
		var doEvent = new System.Action
		(
			()=>
			{
				InitDisplay(didExpansion, didMixing, didSell, didGearMixing, didGearScrap, didPay, didQuestClear);
			}
		);
		var param = this.GenerateWelcomEvent();
		if (param == null)
		{
			// 窓を生成しない場合は Active を切る
			_WelcomCharaAlpha.gameObject.SetActive(false);
			doEvent();
			return;
		}
		// EventAccessor shows the welcome event and receives doEvent as the callback to run when
		// it finishes.
		EventAccessor.Open(param, doEvent);
	}

	private void OnSelectMapIcon(int huntTemplateId)
	{
		// Map icon taps reach here through the registration made in Init, and they move the field
		// list to the tapped stage.
		m_FieldSelector.Focus(huntTemplateId);
	}

	private void InitDisplay(
		System.Action didExpansion,
		System.Action didMixing,
		System.Action didSell,
		System.Action didGearMixing,
		System.Action didGearScrap,
		System.Action didPay,
		System.Action<QuestInfo> didQuestClear)
	{
		_Model.CompleteDisplayOliver();
		// The card limit is checked before the gear limit. If either alert opens, the default hunt
		// screen is not built here; the dialog buttons hand control to the caller's actions
		// instead.
		var result = DisplayAlert(didExpansion, didMixing, didSell, didGearMixing, didGearScrap);
		HideCharactor();		// アルファのTween

		if (!result)
		{
			DisplayDefault(didPay, didQuestClear);
		}
		// 重量パスに対して、フィールドはもう戻る事はないので、メモリを開放しておく
		System.GC.Collect(1);	// マネージドだけを回収
	}

	private void DisplayDefault(
		System.Action didPay, 
		System.Action<QuestInfo> didQuestClear)
	{
		// Enables the view so callbackOnSelected accepts taps. The fever branch below disables it
		// again until the effect ends.
		this.enabled = true;

		// The quest panel opens first. Its DidClear is wired to the caller so that a cleared quest
		// reaches the scene.
		var quest = HSUIQuestInfo.Open();
		quest.DidClear = didQuestClear;

		// The selector reports selection, list movement and focus completion through these
		// callbacks. It starts focused on the model's current hunt id.
		m_FieldSelector = UIHuntFieldSelector.Open(
			this.callbackOnSelected, 
			this.callbackOnListMoveFinish,
			this.callbackOnCompleteFocus,
			this.callbackFocusComplete,
			_Model.GetFocusHuntId());

		var header = UIHuntFieldHeader.Open(didPay);

		m_BannerCtrl = UIHuntBanner.Open(this.callbackTouchBanner);

		var huntLog = UIHuntLogCtrl.Open(this.callbackLogFocus);

		// バトル選択で遷移後ハント ストーリーチェック
		if (!GameMng.Inst.TutorialMng.IsEnd)
		{
			// During the tutorial only the log plays. Fever handling and the disposed-quest check
			// are skipped.
			huntLog.PlayLog();
			return;
		}

		// With no pending fever effect, the log plays at once and disposed hunt quests are
		// checked. A true result refreshes the quest state and the field list.
		if (!m_FieldSelector.IsFeverEffect())
		{
			// ログを開く
			huntLog.PlayLog();

			QuestMng.Inst.DisposedMng.CheckDisposed(
				QuestDefine.EType.eHunt,
				(bool dispose) => 
				{
					if (dispose)
					{
						quest.UpdateQuestState();
						m_FieldSelector.UpdateFieldList(_Model.GetFocusHuntId());
					}
				},
				QuestMng.Inst.QuestInfoMng.RemoveQuest
			);

			return;
		}

		// フィーバー エフェクト登場
		this.enabled = false;
		// While the fever effect plays, the view, quest panel, header, back button and banner
		// touch are all locked.
		quest.enabled = false;
		header.enabled = false;
		UIInfobar.SharedInstance.BtnInvalid();
		m_BannerCtrl.EnableTouch(false);

		// フィーバーイベントに限定して、予めフィーバーイベントとして投入することで、
		// フィールドリストを動かした直後に演出が始まるように制御している
		m_FieldSelector.ReserveFeverProc();

		// フィーバー演出再生ロジックを登録しておき、
		// カーソルが指定したターゲットにフォーカスが合っている状態を確認した後で発動させる
		m_ProcFeverTritger = ()=>
		{
			// バナーが出力されるまで待機
			m_BannerCtrl.WaitLoadBanner(()=>
			{
				// 選択したフィールドの橋上で、演出開始
				m_FieldSelector.PlayFever(()=>
				{
					// Unlocks everything the fever branch locked except the back button. The back
					// button returns only after the server call for the finished effect completes.
					this.enabled = true;
					quest.enabled = true;
					header.enabled = true;
					m_BannerCtrl.EnableTouch(true);

					// ログを開く
					huntLog.PlayLog();

					// 演出終了時にSV
					_Model.RequestCompleteFeverEffect(
						m_FieldSelector.GetEffectedInfo(),
						()=>
						{
							UIInfobar.SharedInstance.BtnValid();

							// ゲーム情報をSVから取得
							QuestMng.Inst.DisposedMng.CheckDisposed(
								QuestDefine.EType.eHunt,
								(bool dispose)=>
								{
									// Quest monitoring resumes once the server state has been
									// checked, whether or not any quests were disposed.
									this.EnableMonitorQuest(true);

									if (dispose)
									{
										quest.UpdateQuestState();
										m_FieldSelector.UpdateFieldList(_Model.GetFocusHuntId());
									}
								},
								QuestMng.Inst.QuestInfoMng.RemoveQuest
							);
						}
					);
				});
			});

			// Cleared after the first run, so later focus events hand null to the map controller
			// and the fever sequence cannot start twice.
			m_ProcFeverTritger = null;
		};
	}

	/// <summary>
	/// A banner tap stores its hunt id in the model before focusing. When the focus completes,
	/// callbackFocusComplete pops that id and selects the stage, so a banner tap leads straight to
	/// the course window.
	/// </summary>
	private void callbackTouchBanner(int huntTempalteId)
	{
		// MainTaskが発動する
		_Model.PushBannerHuntId(huntTempalteId);
		
		m_FieldSelector.Focus(huntTempalteId);
	}

	private void callbackFocusComplete()
	{
		// Only focuses started from a banner leave a cached id. Ordinary list scrolling selects
		// nothing here.
		if (_Model.IsCacheBannerHuntId())
		{
			this.callbackOnSelected(_Model.PopBannerHuntId());
		}
	}

	private void callbackLogFocus(int huntTemplateId)
	{
		m_MapController.DisplayMapIcon(huntTemplateId);
	}

	private void callbackOnListMoveFinish(HuntStageInfo focusField)
	{
		// List movement moves the map cursor to the area of the focused stage.
		m_MapController.FocusCursor(focusField.AreaId);
	}

	/// <summary>
	/// Passes the area along with the pending fever trigger, or null when there is none.
	/// </summary>
	private void callbackOnCompleteFocus(HuntStageInfo focusField)
	{
		// ムーブ完了時にイベントを報告
		m_MapController.Focus(focusField.AreaId, m_ProcFeverTritger);
	}

	public void callbackOnSelected(int huntTemplateId)
	{
		// Ignored while the view is disabled (before DisplayDefault or during the fever effect) or
		// while a course window is open, so repeated taps open only one window.
		if(!this.enabled) { return; }
		if (m_CourseWnd != null) { return; }

		var info = GameMng.Inst.HuntInfo.FindHuntStageInfo(huntTemplateId);
		// Unknown and locked stages are ignored without any message.
		if (info == null) { return; }
		if (!info.IsUnlock()) { return; }

		// ハントステージ情報
		_Model.EntryHuntStageInfo(info);

		// Limited stages open the event course window and the others open the normal one. Both are
		// wired the same way.
		if (!info.isLimited)
		{
			// 遠征タブを開く
			m_CourseWnd = OpenCourceWnd(info);
		}
		else
		{
			// ビルボードイベントタブ
			m_CourseWnd = OpenCourseWndBillEvent(info);
		}
	}

	/// <summary>
	/// Calls onClose and clears the reference, so a second call does nothing.
	/// </summary>
	private void CloseCourseWindow()
	{
		if (m_CourseWnd != null)
		{
			m_CourseWnd.onClose();
			m_CourseWnd = null;
		}
	}

	/// <summary>
	/// Opening a course window disables the back button and the quest monitor. DidClose restores
	/// both and clears m_CourseWnd.
	/// </summary>
	private UICourseWndBase OpenCourseWndBillEvent(HuntStageInfo info)
	{
		UIInfobar.SharedInstance.BtnInvalid();
		this.EnableMonitorQuest(false);
		var wnd = UIEvCourseWndCtrl.Open(info, m_DidSelected);
		wnd.DidClose += ()=>
		{
			UIInfobar.SharedInstance.BtnValid();
			this.EnableMonitorQuest(true);
			m_CourseWnd = null;
		};
		// The rare list, guide and collection windows each replace the course window. It is closed
		// first, and when the sub-window closes, a new course window for the same stage is opened
		// and stored.
		wnd.DidRare += ()=>
		{
			this.CloseCourseWindow();
			this.EnableMonitorQuest(false);
			this.OpenRareCardList(info, 
				()=>
				{
					m_CourseWnd = OpenCourseWndBillEvent(info);
				}
			);
		};
		wnd.DidGuide += ()=>
		{
			this.CloseCourseWindow();
			this.EnableMonitorQuest(false);
			this.OpenGuideWindow(info,
				()=>
				{
					m_CourseWnd = OpenCourseWndBillEvent(info);
				}
			);
		};
		wnd.DidCollection += ()=>
		{
			this.CloseCourseWindow();
			this.EnableMonitorQuest(false);
			this.OpenCollectionWindow(info,
				()=>
				{
					m_CourseWnd = OpenCourseWndBillEvent(info);
				}
			);
		};

		// The window is shown only after the stage's atlas has loaded, so wnd is returned before
		// it is visible.
		_Model.LoadWindowAtlas(info, (UIAtlas atlas)=>{
			wnd.SetAtlas(atlas);
			wnd.OpenWindow();
		});

		return wnd;
	}

	/// <summary>
	/// Same flow as OpenCourseWndBillEvent, but it uses UICourseWndCtrl and reopens through itself.
	/// </summary>
	private UICourseWndBase OpenCourceWnd(HuntStageInfo info)
	{
		UIInfobar.SharedInstance.BtnInvalid();
		this.EnableMonitorQuest(false);
		var wnd = UICourseWndCtrl.Open(info, m_DidSelected);
		wnd.DidClose += ()=>
		{
			UIInfobar.SharedInstance.BtnValid();
			this.EnableMonitorQuest(true);
			m_CourseWnd = null;
		};
		wnd.DidRare += ()=>
		{
			this.CloseCourseWindow();
			this.EnableMonitorQuest(false);
			this.OpenRareCardList(info, 
				()=>
				{
					m_CourseWnd = OpenCourceWnd(info);
				}
			);
		};
		wnd.DidGuide += ()=>
		{
			this.CloseCourseWindow();
			this.EnableMonitorQuest(false);
			this.OpenGuideWindow(info,
				()=>
				{
					m_CourseWnd = OpenCourceWnd(info);
				}
			);
		};
		wnd.DidCollection += ()=>
		{
			this.CloseCourseWindow();
			this.EnableMonitorQuest(false);
			this.OpenCollectionWindow(info,
				()=>
				{
					m_CourseWnd = OpenCourceWnd(info);
				}
			);
		};

		_Model.LoadWindowAtlas(info, (UIAtlas atlas)=>{
			wnd.SetAtlas(atlas);
			wnd.OpenWindow();
		});

		return wnd;
	}

	private void OpenGuideWindow(HuntStageInfo info, System.Action didClose)
	{
		UIInfobar.SharedInstance.BtnInvalid();
		
		var guideCtrl = UIHuntGuideCtrl.Open(info, didClose);

		guideCtrl.LoadAtlas(_Model);
	}

	private void OpenCollectionWindow(HuntStageInfo info, System.Action didClose)
	{
		// Collection data is requested first. On failure, didClose runs at once, which reopens the
		// course window without showing the list.
		_Model.RequestCollectionData((bool success)=>
		{
			if (!success) { didClose(); return; }
			UIHuntAppearListCtrl.Open(info, didClose);
		});
	}

	private void OpenRareCardList(HuntStageInfo info, System.Action didClose)
	{
		var wnd = UIRareList.Open(info);
		wnd.DidClose += didClose;
	}

	/// <summary>
	/// For a play-count failure: closes any course window, pauses monitoring, and shows an OK
	/// dialog whose OK restores the back button and monitoring.
	/// </summary>
	public void DisplayFailedEntry_PlayCount()
	{
		this.CloseCourseWindow();
		this.EnableMonitorQuest(false);

		string text = Localization.Localize("SYSTEMPOP_HUNT_START_15");
		var wnd = Dialog_SystemOk.Open(text, true, true, true);
		wnd.DidOk += ()=>
		{
			wnd.Dispose();
			UIInfobar.SharedInstance.BtnValid();
			this.EnableMonitorQuest(true);
		};
	}

	public void DisplayFailedEntry(HuntStageInfo info, ZALDENEX.Net.ServerDefine courseType)
	{
		this.CloseCourseWindow();
		this.EnableMonitorQuest(false);

		// Each failure dialog restores the back button and the quest monitor when dismissed.
		// Unmatched course types only re-enable the monitor.
		switch (courseType)
		{
		case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_CONSTRAINT:	// ハントチケット（イベント限定）
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_ABILITY_RESET:		// 激励チケットを使ったマルチハント
			{
				string text = Localization.Localize("SYSTEMPOP_HUNT_START_03", new object[]{LocalizeName.HuntTicketN()});
				var wnd = Dialog_SystemOk.Open(text, true, true, true);
				wnd.DidOk += ()=>
				{
					wnd.Dispose();
					UIInfobar.SharedInstance.BtnValid();
					this.EnableMonitorQuest(true);
				};
			}
			break;
		case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_TRANSFER:	// モンスターハンタンー一般
		case ZALDENEX.Net.ServerDefine.DLG_MAINTENANCE:			// モンスターハンターG一般
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET:	// シングルハント一般
			{
				// Yes moves to the ePay scene. No returns to the selection screen.
				var wnd = Dialog_SystemYesNo.Open("SYSTEMPOP_HUNT_START_06", true, true, false);
				wnd.DidYes += ()=>{
					AppMng.Inst.SetNextScene(Define.EScene.ePay, 0.3f, 0.1f, 0.3f, null, false);
					wnd.Dispose();
				};
				wnd.DidNo += ()=>{
					wnd.Dispose();
					UIInfobar.SharedInstance.BtnValid();
					this.EnableMonitorQuest(true);
				};
			}
			break;
		case ZALDENEX.Net.ServerDefine.NODLG_BOOT:				// イベントハント
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_ABI:			// イベントハントガラド戦
			{
				var ticket = info.GetHuntTicket(courseType);
				string text = Localization.Localize("SYSTEMPOP_HUNT_START_07", new object[]{LocalizeName.HuntTicketEv(ticket.ticket_template_id)});
				var wnd = Dialog_SystemOk.Open(text, true, true, true);
				wnd.DidOk += ()=>{
					// Only this case pops the current key cursor before disposing the dialog.
					PSP2KeyInput.PopCurrentCursor();
					wnd.Dispose();
					UIInfobar.SharedInstance.BtnValid();
					this.EnableMonitorQuest(true);
				};
			}
			break;
		default:
			this.EnableMonitorQuest(true);
			break;
		}
	}

	/// <summary>
	/// Confirms a hunt start. On Yes, it checks that an event stage is still valid and that the
	/// fever has not finished before calling didEntry. No only closes the dialog.
	/// </summary>
	public void ConfirmEntry(HuntStageInfo info, ZALDENEX.Net.ServerDefine courseType, System.Action didEntry)
	{
		var wnd = Dialog_SystemYesNo.Open(this.GetEntryMessage(info, courseType), true, true, false);
		wnd.EnableProhibision(true);
		wnd.DidNo += ()=>{
			wnd.Dispose();
		};
		wnd.DidYes += ()=>{
			wnd.Dispose();
			// For a closed event stage, a notice is shown, then the course window is closed and
			// the field list and banners are refreshed.
			if (SceneHuntSelectModel.IsEvent(courseType) && !info.isValid)
			{
				NotifyEventClose(info.HuntID, ()=>{
					this.CloseCourseWindowByError(info);
				});
				return;
			}
			if (_Model.IsFinishedFever(info, courseType))
			{
				// フィーバー終了
				DisplayFailedEntryByFinishedFever(info);
				return;
			}
			if (didEntry != null) {
				didEntry();
			}
		};
	}

	/// <summary>
	/// Expects m_FieldSelector and m_BannerCtrl to exist already. info defaults to null and is
	/// passed to UpdateFieldList unchanged.
	/// </summary>
	public void CloseCourseWindowByError(HuntStageInfo info = null)
	{
		UIInfobar.SharedInstance.BtnValid();
		this.EnableMonitorQuest(true);
		this.CloseCourseWindow();

		// フィールドをアップデート
		m_FieldSelector.UpdateFieldList(info);
		// ビルボードの内容をアップデート
		m_BannerCtrl.UpdateBanner();
	}


	private void DisplayFailedEntryByFinishedFever(HuntStageInfo info)
	{
		this.CloseCourseWindow();
		this.EnableMonitorQuest(false);

		var wnd = Dialog_SystemOk.Open(Localization.Localize("SYSTEMPOP_HUNT_START_12"), true, true, true);
		wnd.DidOk += ()=>
		{
			wnd.Dispose();
			UIInfobar.SharedInstance.BtnValid();
			this.EnableMonitorQuest(true);
		};
	}

	/// <summary>
	/// 所持上限アラートをチェック
	/// </summary>
	/// <returns>アラートを表示したか</returns>
	private bool DisplayAlert(
		System.Action didExpansion,
		System.Action didMixing,
		System.Action didSell,
		System.Action didGearMixing,
		System.Action didGearScrap)
	{
		// Each button both disposes the dialog and calls the matching caller action, in the order
		// they were subscribed.
		if (_Model.isCardLimit)
		{
			var dialog = PopupCardlimit.Open();
			dialog.DidButton0 += dialog.Dispose;
			dialog.DidButton0 += didExpansion;
			dialog.DidButton1 += dialog.Dispose;
			dialog.DidButton1 += didMixing;
			dialog.DidButton2 += dialog.Dispose;
			dialog.DidButton2 += didSell;
			return true;
		}

		if (_Model.isGearLimit)
		{
			Dialog_SystemYesNo wnd = Dialog_SystemYesNo.Open("SYSTEMPOP_HUNT_START_11", true, true, false);
			wnd.switchButton(Dialog_SystemYesNo.ButtonType.EquipLimit);
			wnd.DidYes += wnd.Dispose;
			wnd.DidYes += didGearMixing;
			wnd.DidNo += wnd.Dispose;
			wnd.DidNo += didGearScrap;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Picks the welcome event in priority order: card limit, gear limit, gear capacity caption,
	/// then isOliver or an unfinished tutorial. Null means WelcomEvent skips the event entirely.
	/// </summary>
	private EventSimpleInfo GenerateWelcomEvent()
	{
		if (_Model.isCardLimit)
		{
			return new EventSimpleInfo("ICON_NAME_0f000002", "HUNT_SELECT_EVENT_02", string.Empty, false, 1, EventStageDefine.EPos.eLeft);
		}

		if (_Model.isGearLimit)
		{
			return new EventSimpleInfo("ICON_NAME_0f000002", "HUNT_SELECT_EVENT_06", string.Empty, false, 1, EventStageDefine.EPos.eLeft);
		}
		if (_Model.isCaptionGearLimit)
		{
			// Only this message is localized here, with the gear capacity filled in. The others
			// pass their key unchanged.
			return new EventSimpleInfo("ICON_NAME_0f000002", Localization.Localize("HUNT_SELECT_EVENT_05", new object[]{_Model.GearCapacity}), string.Empty, false, 1, EventStageDefine.EPos.eLeft);
		}

		bool isOliver = _Model.isOliver || !GameMng.Inst.TutorialMng.IsEnd;

		return isOliver ? new EventSimpleInfo("ICON_NAME_0f000002", "HUNT_SELECT_EVENT_00", string.Empty, false, 1, EventStageDefine.EPos.eLeft) : null;
	}

	/// <summary>
	/// Returns either a localization key or an already localized string, depending on the case.
	/// Unmatched course types give an empty string.
	/// </summary>
	private string GetEntryMessage(HuntStageInfo info, ZALDENEX.Net.ServerDefine courseType)
	{
		switch (courseType)
		{
		case ZALDENEX.Net.ServerDefine.PLAYER_INVALID_ID:		// 1枚チケット
			return "SYSTEMPOP_HUNT_START_02";
		case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_CONSTRAINT:	// ハントチケット（イベント限定）
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_INT:		// ガラド戦チケット（イベント限定）
			return "SYSTEMPOP_HUNT_START_00";
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_ABILITY_RESET:	// 激励チケットを使ったマルチハント
			// The key ends with the event id as eight lowercase hex digits; for example, id 26
			// gives the suffix 0000001a.
			return Localization.Localize("SYSTEMPOP_HUNT_START_MULTI_" + info.MultiTicketEvId.ToString("x8"));
		case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_DENIED:	// 1枚だけ配布チケット
			return "SYSTEMPOP_HUNT_START_01";
		case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_TRANSFER:	// モンスターハンタンー一般
		case ZALDENEX.Net.ServerDefine.DLG_MAINTENANCE:			// モンスターハンターG一般
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET:// イベント限定シングルハント（GET可能数限定）:
			{
				var play = info.GetPlayCount(courseType);
				var max  = info.GetPlayMax(courseType);
				var price   = info.GetPrice(courseType);
				// A max of zero or less shows no remaining count. Otherwise remaining is max -
				// play; for example, max 3 and play 1 gives 2.
				if (max <= 0)
				{
					return Localization.Localize("SYSTEMPOP_HUNT_START_04", new object[]{price});
				}
				return Localization.Localize("SYSTEMPOP_HUNT_START_14", new object[]{price, (max - play)});
			}

		case ZALDENEX.Net.ServerDefine.NODLG_BOOT:				// イベントハント
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_ABI:			// イベントハントガラド戦
			{
				var play = info.GetPlayCount(courseType);
				var max = info.GetPlayMax(courseType);
				var ticket = info.GetHuntTicket(courseType);
				var name = LocalizeName.HuntTicketEv(ticket.ticket_template_id);
				int count = ticket.count;

				if (max <= 0)
				{
					return Localization.Localize("SYSTEMPOP_HUNT_START_05", new object[]{name, count});
				}

				return Localization.Localize("SYSTEMPOP_HUNT_START_13", new object[]{name, count, (max - play)});
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Creates the watcher at most once, and later calls keep the first didError. Its success
	/// callback refreshes the quest panel.
	/// </summary>
	public void StartMonitorQuest(System.Action didError)
	{
		if (m_MonitorQuest != null) { return; }
		m_MonitorQuest = HuntQuestWatcher.Open();
		m_MonitorQuest.DidFailed  = didError;
		m_MonitorQuest.DidSuccess = this.callbackTimeOutQuest;
	}

	private void EnableMonitorQuest(bool enable)
	{
		if (m_MonitorQuest == null) { return; }
		m_MonitorQuest.enabled = enable;
	}

	/// <summary>
	/// Reopens the quest panel to refresh it, carrying the old DidClear handler over to the new
	/// instance. Does nothing if no panel is found.
	/// </summary>
	private void callbackTimeOutQuest()
	{
		// 開いてるWindowの状態をみて、時間切れかどうかを判断して処理を行う
		
		HSUIQuestInfo compClearInfo = UnityEngine.Object.FindObjectOfType<HSUIQuestInfo>();
		
		if(compClearInfo == null)
		{
			return;
		}
		
		System.Action<QuestInfo> action = compClearInfo.DidClear;
		
		compClearInfo.Dispose();
		
		compClearInfo = HSUIQuestInfo.Open();
		compClearInfo.DidClear = action;
	}

	/// <summary>
	/// Static, so it works without a view. The field name key uses eventId in unpadded lowercase
	/// hex; for example, 26 gives HUNT_FIELD_NAME_1a.
	/// </summary>
	public static void NotifyEventClose(int eventId, System.Action didEnd)
	{
		string text = Localization.Localize("SYSTEMPOP_HUNT_START_08");
		string ev = Localization.Localize("HUNT_FIELD_NAME_" + eventId.ToString("x"));

		var dialog = Dialog_SystemOk.Open(text, true, true, true);
		dialog.Format(new object[]{ev});
		dialog.DidOk += ()=>{
			dialog.Dispose();
			if (didEnd != null) { didEnd(); }
		};
	}

	private void OnReturn()
	{
		// Reached from the infobar's back button, which Init disables during the tutorial.
		if (m_DidReturn != null)
		{
			m_DidReturn();
		}
	}
}
