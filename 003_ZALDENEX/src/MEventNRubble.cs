/*
 * Runs the rubble event as a per-frame state machine. Init either opens the rubble UI and starts a
 * TIME_LIMIT countdown, or, when _Data already holds a connected result, skips the game and goes
 * straight to the result steps. During eGame each tap or Triangle press adds one point of damage
 * to m_Info: breaking it before the timer ends is a success, and letting the timer run out is a
 * failure. Either result is stored with SetEventResult and SaveEvent before PushProcess, then
 * cleared again in AppearDirection. The later steps play the reward animation, build the result
 * message from the fields DispItem filled, and close the rubble UI before SetFaseEnd.
 */
using UnityEngine;

/// <summary>
/// イベント　瓦礫
/// </summary>
public class MEventNRubble : MEventBase
{
	// 制限時間
	private const float TIME_LIMIT = 2.0f;

	/// <summary>
	/// Steps run in declaration order, with two exceptions: eResultStart moves to eError when
	/// EventMng reports an error, and Init can start the event at eResultStart or eEnd.
	/// </summary>
	private enum EStep
	{
		eWait,			// 初期化
		eGame,			// ゲーム実行ウェイト
		eResultStart,	// 成功・失敗演出開始
		eDispItem,		// 獲得物、表示
		eResult,		// 成功・失敗演出終了ウェイト
		eEnd,			// イベント終了
		eError,			// エラーが出た
	};

	private EStep m_Step = EStep.eWait;
	private Timer m_Timer = new Timer(true);
	/// <summary>
	/// Stays false while WaitResult returns false, so StepResult calls WaitResult again on the next
	/// frame.
	/// </summary>
	private bool m_bResult = false;	// 結果表示を呼んだかどうか
		
	/// <summary>
	/// These reward fields are filled by DispItem on success and read by WaitResult to build the
	/// reward message. On failure they keep their defaults.
	/// </summary>
	private MissionDefine.ERubbleReward m_Reward = MissionDefine.ERubbleReward.eNone;
	private int m_RewardNum = 0;
	private bool m_IsOver = false;
	private ulong m_RewardTempleteID = 0;

	MissionDebriInfo m_Info;
	MUIRubble m_Rubble;

	private MUIDirectionMng DirMng { get; set; }

	public MEventNRubble(MissionFloorArea area, MUIDirectionMng dirMng)
		:
		base(area)
	{
		DirMng = dirMng;
		m_Info = new MissionDebriInfo(Floor);
	}

	protected override void Init()
	{
		// When the floor is already done or the debris info is invalid, there is no game: the
		// buttons are cleared and the next update ends the event.
		if(Floor.IsEventDone || !m_Info.isValid)
		{
			// 設置済みor初期化失敗
			UIMng.Btn3DMng.SetBtnMode(MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone, 0);
			m_Step = EStep.eEnd;
			return;
		}

		// Resumes a result already saved in _Data. The game is skipped and m_Rubble is never
		// opened, so it stays null, which WaitResult's failure branch checks for.
		if(_Data.isConnect)
		{
			isSuccess = _Data.isSuccess;
			UIHeader.SharedInstance.isUpdate = false;
			EventMng.PushProcess(true,isSuccess);
			m_Step = EStep.eResultStart;
		}
		else
		{
			// 瓦礫
			m_Rubble = MUIRubble.Open(UIMng.EventUIMng.Camera_2D);
			m_Rubble.SetDebriInfo(m_Info);
			// システム表示
			UIMng.WndMng.SysWnd.Disp ("MISSION_EVENTTYPE_DEBRIS_MESSAGE_00", true);
			// Timer有効化
			m_Timer.Set(TIME_LIMIT);
		}
	}
	protected override void UpdateEvent()
	{
		switch ( m_Step )
		{
			case EStep.eWait:			StepWait();			break;
			case EStep.eGame:			StepGame();			break;
			case EStep.eResultStart:	
				if(EventMng.isError)
				{
					UIMng.SetEnableFooter(true);
					m_Step = EStep.eError;
				}
				else
				{
					AppearDirection();	
				}
				break;
			case EStep.eDispItem:		DispItem();			break;
			case EStep.eResult:			StepResult();		break;
			case EStep.eEnd:			
				UIHeader.SharedInstance.isUpdate = true;
				SetFaseEnd();	break;
			case EStep.eError:	break;
		}
	}

	// 成功報酬演出(ミッション成功時)
	public override void MissionSuccess(SceneMission scene)
	{
		// GP表示をする
		SceneMission.MissionReward reward = new SceneMission.MissionReward(0);
		reward.Money = 0;
		scene.RewardBranch(reward);
		scene.SendMessage("RewardEventEnd");
		// PSP2カーソル非表示
		PSP2KeyInput.PopCurrentCursor();
	}

	// 失敗報酬演出(ミッション失敗時)
	public override void MissionFailed(SceneMission scene)
	{
		// PSP2カーソル非表示
		PSP2KeyInput.PopCurrentCursor();
	}

	// Step:Wait
	private void StepWait()
	{
		// システム表示の終了ウェイト
		if ( !UIMng.WndMng.SysWnd.IsDisp() ) return;
		// 演出スタート
		m_Step = EStep.eGame;
	}
	// Step:Game
	private void StepGame()
	{
		// Expiry is checked before input, so a press on the frame the timer ends does not count.
		if ( m_Timer.End )
		{
			isSuccess = false;
			_Data.SetEventResult(isSuccess);
			SaveEvent();
			EventMng.PushProcess(true,isSuccess);
			// 失敗SEの印象が強いので音を変更
			AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND1007,false,false);
			m_Step = EStep.eResultStart;
			return;
		}

		// Each press adds exactly 1 damage, and m_Info decides when the total makes isBroken true.
		if (AppMng.Inst.InputMng.IsDown() || (PSP2KeyInput.GetKeyButtonTrigger(PSP2KeyInput.ButtonName.Triangle)))
		{
			m_Info.AddDamage(1);
			m_Rubble.Effect.AddEffect();
			// まめでっぽうSEを鳴らす
			AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND1005,false,false);
		}

		// 破壊度が上限突破
		if ( m_Info.isBroken )
		{
			m_Rubble.Undisp();

			// 炎を燃やす
			UIMng.EventUIMng.Disp(MEventUIMng.EEvent.eMine_Burn,true);	
			// 炎消えるSEを鳴らす
			AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND1006,false,false);

			// The result is saved before PushProcess, so a later Init with isConnect set resumes
			// at eResultStart instead of replaying the game.
			isSuccess = true;
			_Data.SetEventResult( isSuccess );
			SaveEvent();
			UIHeader.SharedInstance.isUpdate = false;
			EventMng.PushProcess(true,isSuccess);
			m_Step = EStep.eResultStart;
			return;
		}
		else
		{
			// The timer only advances while the rubble is intact, and its RestRate drives the UI
			// gauge.
			m_Timer.Update();
			m_Rubble.Timer.SetRatio( m_Timer.RestRate );
		}
	}
	// Step:AppearDirection
	private void AppearDirection()
	{
		if( isSuccess )
		{
			DirMng.ItemGet ();	// 演出：瓦礫中から出てくる演出
		}

		// 破壊状態のリセット
		_Data.Reset();
		// Saves the _Data cleared by the Reset call above.
		SaveEvent();
		m_Step = EStep.eDispItem;
	}
	// Step:DispItem
	private void DispItem()
	{
		if ( isSuccess )
		{
			MissionDefine.ERubbleReward reward = MissionDefine.ERubbleReward.eNone;
			int rewardNum = 0;
			// The reward kind and count come back by ref from the floor manager, then the template
			// ID and m_IsOver. WaitResult uses all four to build its message.
			GameMng.Inst.MissionInfo.FloorMng.GetCurrentGet( ref reward, ref rewardNum );
			m_Reward = reward;
			m_RewardNum = rewardNum;

			m_IsOver = false;
			m_RewardTempleteID = GameMng.Inst.MissionInfo.FloorMng.GetCurrentGetTemplateID(ref m_IsOver);
			AppearItem(m_Reward, m_RewardTempleteID);
		}

		m_Step = EStep.eResult;
	}
	// Step:Result
	private void StepResult()
	{
		// 演出が終わったかどうか
		if ( !DirMng.IsEnd() ) return; 

		// The first pass shows the result window. Later passes wait until SysWnd.IsDisp() returns
		// true, which this code treats as the window having finished.
		if ( !m_bResult )
		{
			m_bResult = WaitResult();
		}
		else
		{
			if ( !UIMng.WndMng.SysWnd.IsDisp() ) return;

			// 瓦礫の終了
			MUIRubble.Close();
			// Dropped after Close so that no later step touches the closed UI.
			m_Rubble = null;

			// 瓦礫UIを消去
			UIMng.EventUIMng.Undisp();

			m_Step = EStep.eEnd;
		}
	}
	// 終了処理
	private bool WaitResult()
	{
		// Returns false only on failure while m_Rubble still has effect children, which makes
		// StepResult retry. Otherwise it shows the window and returns true.
		if ( isSuccess )
		{
			// 成功
			string title = Localization.Localize("MISSION_EVENTTYPE_DEBRIS_MESSAGE_02");
			// The localized title takes {0} as the experience difference and {1} as the GP
			// difference.
			title = string.Format(title,GameMng.Inst.MissionInfo.FloorMng.GetDifExp(),GameMng.Inst.MissionInfo.FloorMng.GetDifGp(false));							
			string messge = MEventDefine.RewardRubbleKey((int)m_Reward, m_RewardNum, m_RewardTempleteID, m_IsOver);
			// Named rewards pass the template's localized name as {0} and the count as {1}; other
			// kinds pass only the count as {0}. Example: eCard with count 2 formats the key's text
			// with CardName((int)m_RewardTempleteID) and 2.
			switch (m_Reward) {
			case MissionDefine.ERubbleReward.eItem:
				messge = string.Format (messge, LocalizeName.ItemName((int)m_RewardTempleteID), m_RewardNum);
				break;
			case MissionDefine.ERubbleReward.eCard:
				messge = string.Format (messge, LocalizeName.CardName((int)m_RewardTempleteID), m_RewardNum);
				break;
			case MissionDefine.ERubbleReward.eEquip:
				messge = string.Format (messge, LocalizeName.EquipName((int)m_RewardTempleteID), m_RewardNum);
				break;
			default:
				messge = string.Format (messge, m_RewardNum);
				break;
			}

			UIMng.WndMng.SysWnd.Disp (title, messge, "\n");
		}
		else
		{
			// 失敗
			if (m_Rubble != null && m_Rubble.Effect.ChildNum() > 0) return false;
			UIMng.WndMng.SysWnd.Disp ("MISSION_EVENTTYPE_DEBRIS_MESSAGE_01", true);
		}

		return true;
	}
	// アイテム出す演出
	private void AppearItem(MissionDefine.ERubbleReward reward, ulong templateID)
	{
		// Each reward kind selects a ServerDefine value, which is cast to int and passed as
		// DispAppend's first argument along with the template ID. Kinds not listed keep
		// PLAYER_INVALID_ID.
		ZALDENEX.Net.ServerDefine dir = ZALDENEX.Net.ServerDefine.PLAYER_INVALID_ID;
		// 右から来るか左から来るか決定
		switch (reward) {
		case MissionDefine.ERubbleReward.eColosseumTicket://カレー
			dir = ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_INT;
			break;
		case MissionDefine.ERubbleReward.eNormalHuntTicket://カレー
			dir = ZALDENEX.Net.ServerDefine.DLG_MAINTENANCE;
			break;
		case MissionDefine.ERubbleReward.eSpecialHuntTicket://カレー
			dir = ZALDENEX.Net.ServerDefine.NODLG_BOOT;
			break;
		case MissionDefine.ERubbleReward.eGP://ドーナツ
			dir = ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_TRANSFER;
			break;
		case MissionDefine.ERubbleReward.eMedicine://ドーナツ
		case MissionDefine.ERubbleReward.eItem://ドーナツ
			dir = ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_DENIED;
			break;
		case MissionDefine.ERubbleReward.eCard://ドーナツ
			dir = ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_CONSTRAINT;
			break;
		case MissionDefine.ERubbleReward.eEquip:
			dir = ZALDENEX.Net.ServerDefine.PRESENT_TYPE_EQUIP;
			break;
		default:
			break;
		}

		UIMng.EventUIMng.DispAppend( (int)dir, (int)templateID);
	}


}
