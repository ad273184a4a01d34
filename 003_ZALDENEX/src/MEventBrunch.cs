/*
 * Runs a branch floor event in which the player picks left or right, with an optional paid coin
 * toss. UpdateEvent steps through m_Step each frame: eWait reads input and sends the chosen side
 * through FloorMng, and only when both requests succeed does m_Step++ move on to eSetFade. From
 * there the fade out, floor update, fade in and direction manager are awaited in turn before
 * SetFaseEnd. The coin path runs eTossConnect and eTossWait and returns to eWait through Init,
 * with m_isCoin cleared so the coin is offered at most once.
 */
using UnityEngine;

public class MEventBrunch : MEventBase
{
	private enum EStep : int
	{
		eWait = 0,		//!< 待機
		eSetFade,		//!< フェード設定
		eCheckFadeOut,	//!< フェードアウト完了待ち
		eSuccess,		//!< 成功
		eSuccessDir,	//!< 演出
		eSuccessEnd,	//!< 演出完了
		eFaild,			//!< 失敗
		eTossConnect,	//!< コイントス
		eTossWait,		//!< コイントス
		eTassFailed,	//!< コイントス失敗
		eEnd,			//!< 終了
	}

	private enum EFaildStep
	{
		eInit = 0,		//!< 初期化
		eDispWnd,		//!< ウィンドウ表示
		eWait,			//!< 待機
		eReset,			//!< リセット
		eEnd,			//!< 終了
	}

	private MissionFieldMng	m_FieldMng;		//!< フィールド制御

	private MUIDirection3DCoin		m_Coin;	//!< コイン演出
	private MUIDirectionMng			m_DirMng;		//!< 演出

	private EStep					m_Step;			//!< ステップ

	/// <summary>
	/// Cleared by TossConnect and never set again, so Init offers the coin button at most once for
	/// this object.
	/// </summary>
	private bool					m_isCoin = true;
	
	public	MEventBrunch( MissionFloorArea area, MissionFieldMng fieldMng, MUIEffectMng effectMng, MUIDirectionMng dirMng, SceneMission scene )
		: base( area )
	{
		m_FieldMng = fieldMng;
		m_DirMng = dirMng;

		// The coin animation is told which side is correct at construction; a later UpdateFloor
		// only replaces Floor and does not rebuild it.
		bool left = area.Branch_Correct == MissionFloorArea.EBranchDir.eLeft;

		m_Coin = new MUIDirection3DCoin( effectMng.Dir3DMng, left );
	}

	/// <summary>
	/// 初期化
	/// </summary>
	protected override void Init()
	{
		UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eJunction, MUI3DBtnMng.EDir.eNone, 0 );
		UIMng.EventUIMng.isCoinEnable = true;
		// The coin button shows only when GP is above 0, the floor allows a coin and it is unused;
		// e.g. GP 5 shows it, yet IsCoinToss refuses anything below 10.
		UIMng.EventUIMng.Disp( MEventUIMng.EEvent.eBrunch, (GameMng.Inst.PlayerInfo.Value.GP > 0 && Floor.Branch_IsCoin) && m_isCoin );

		// When the floor's event is already done, one junction side is disabled according to the
		// correct direction and the coin UI is hidden.
		if ( Floor.IsEventDone == false ) {
		} else {
			UIMng.Btn3DMng.DisableJunction( Floor.Branch_Correct != MissionFloorArea.EBranchDir.eLeft );
			UIMng.EventUIMng.isCoinEnable = false;
			UIMng.EventUIMng.Disp( MEventUIMng.EEvent.eBrunch, false );
		}

		// Init also serves as the reset path after a coin toss or a failed request, so it always
		// ends in eWait with the footer enabled.
		SetStepWait();
	}
	
	/// <summary>
	/// 更新
	/// </summary>
	protected override void UpdateEvent()
	{
		// The coin animation is ticked every frame whatever the step, so it keeps running while
		// eTossWait polls isEnd.
		m_Coin.Update();

		switch ( m_Step ) {
		case EStep.eWait:
			Wait();
			break;

		case EStep.eSetFade:
			FadeOut( FADE_TIME_SLOW );
			m_Step = EStep.eCheckFadeOut;
			break;

		case EStep.eCheckFadeOut:
			CheckFadeOut();
			break;

		case EStep.eSuccess:
			Success();
			break;

		case EStep.eSuccessDir:
			SuccessDir();
			break;

		case EStep.eSuccessEnd:
			SuccessEnd();
			break;

		case EStep.eFaild:
			break;

		case EStep.eTossConnect:
			TossConnect ();
			break;

		case EStep.eTossWait:
			if ( m_Coin.isEnd == false ) {
				break;
			}
			// コイントス終了
			Disp_CoinTossEnd( false );
				
			// A winning toss calls Init again; since m_isCoin is now false the coin button stays
			// hidden.
			if ( m_Coin.isSuccess == true ) {
				// 当たり
				Init();
				SetStepWait();
			} else {
				// 外れ
				UIMng.WndMng.SysWnd.Disp( "MISSION_EVENTTYPE__COINTOSS_MESSAGE_00", true );
				m_Step = EStep.eTassFailed;
			}
			break;
		case EStep.eTassFailed:
			if ( UIMng.WndMng.SysWnd.IsDisp() == false ) {
				break;
			}
			Init();
			SetStepWait();
			break;

		case EStep.eEnd:
		default:
			SetFaseEnd();
			break;
		}
	}

	private void SetStepWait()
	{
		UIMng.SetEnableFooter( true );
		m_Step = EStep.eWait;
	}

	/// <summary>
	/// ミッション成功
	/// </summary>
	public override void MissionSuccess( SceneMission scene )
	{
		scene.SendMessage( "RewardBranch", new SceneMission.MissionReward() );
		UIMng.EventUIMng.isCoinEnable = false;
		scene.SendMessage( "JunctionSuccess" );
		UIMng.SetEnableFooter( false );
	}

	public override void MissionFailed( SceneMission scene )
	{
		UIMng.EventUIMng.isCoinEnable = false;
		scene.SendMessage( "RewardEventUpdateEnd" );
		UIMng.SetEnableFooter( false );
	}

	public override bool LastUpdate()
	{
		// LastUpdate reports true for as long as the direction manager has not ended.
		return m_DirMng.IsEnd() == false;
	}

#region Private

	/// <summary>
	/// コインを使って良いか？
	/// </summary>
	private bool IsCoinToss()
	{
		// A toss needs at least 10 GP; below that a dialog is opened with 10 as its format
		// argument, disposes itself on OK, and false is returned.
		if ( GameMng.Inst.PlayerInfo.Value.GP >= 10 ) { 
			return true;
		}

		Dialog_SystemOk wnd = Dialog_SystemOk.Open( "MISSION_EVENTTYPE__COINTOSS_MESSAGE_01", true, true, true );
		wnd.Format( new object[]{ 10.ToString() } );

		wnd.DidOk += delegate() {	//!< 決定
			wnd.Dispose();
		};

		return false;

	}
	/// <summary>
	/// 待機
	/// </summary>
	private void Wait()
	{
		if ( UIMng.EventUIMng.TapBtn == MEventUIMng.EBtn.eCoin ) {
			// コインボタンを押した時

			if ( IsCoinToss() == false ) {
				// Clears the tap so the same coin press is not read again on the next frame.
				UIMng.EventUIMng.ResetTap();
				return;
			}

			EventMng.PushProcess( false );
			m_Step = EStep.eTossConnect;	
			return;
		}

		// eMax means no 3D button is pressed this frame.
		if ( UIMng.Btn3DMng.PressBtn == MUI3DBtnMng.EBtnType.eMax ) {
			return;
		}

		QuestInfo info = GameMng.Inst.MissionInfo.FloorMng.GetQuestInfo();

		// With HP under the move cost the selection is reset and the recover UI is opened instead
		// of choosing a side.
		if ( GameMng.Inst.PlayerInfo.HP < info.Mission_MoveHP ) {
			UIMng.Btn3DMng.ResetSelect();
			UIHeader.SharedInstance.DidTapRecover();
			return;
		}

		switch ( UIMng.Btn3DMng.PressBtn ) {
		case MUI3DBtnMng.EBtnType.eJuncL:
			// isSuccess records whether the pressed side matches Branch_Correct; selectBrunchDir
			// keeps the choice for the callback below.
			isSuccess = ( Floor.Branch_Correct == MissionFloorArea.EBranchDir.eLeft );
			GameMng.Inst.MissionInfo.selectBrunchDir = MissionFloorArea.EBranchDir.eLeft;
			break;

		case MUI3DBtnMng.EBtnType.eJuncR:
			isSuccess = ( Floor.Branch_Correct == MissionFloorArea.EBranchDir.eRight );
			GameMng.Inst.MissionInfo.selectBrunchDir = MissionFloorArea.EBranchDir.eRight;
			break;

		default:
			return;
		}

		UIMng.EventUIMng.Undisp();
		UIMng.SetEnableFooter( false );
		// Input is disabled before the request so no second choice can be made while it is in
		// flight.
		UIMng.Btn3DMng.SetEnable( false );
		// Sceneへリクエストを送る
		GameMng.Inst.MissionInfo.FloorMng.PreRequestStepMission( delegate( bool success ) {
			if ( !success ) {
				// A failed pre-request rebuilds the UI through Init so the player can choose
				// again.
				Init();
				return;
			}
			
			// 時間切れ
			if ( GameMng.Inst.MissionInfo.QuestInfo.isTimeOver ) {
				EventMng.isTimeOut = true;
				return;
			}

			GameMng.Inst.MissionInfo.FloorMng.RequestProcessToCache( false, false, delegate( bool obj ) {
				if ( obj ) {
					switch ( GameMng.Inst.MissionInfo.selectBrunchDir ) {
					case MissionFloorArea.EBranchDir.eLeft:
						m_FieldMng.CameraCtrl.SetAngleL( 1.0f );
						break;
					case MissionFloorArea.EBranchDir.eRight:
						m_FieldMng.CameraCtrl.SetAngleR( 1.0f );
						break;
					}
					
					if ( GameMng.Inst.MissionInfo.FloorMng.isRoCache ) {
						UIMng.DisableUpdateQuestText();
					}

					// Relies on enum order: eSetFade directly follows eWait, so this enters the
					// fade-out step; reordering EStep would change where this lands.
					m_Step++;
				}
			} );
		} );
	}
	
	private void CheckFadeOut()
	{
		if ( IsFadeEnd() == false ) {
			return;
		}

		// When UpdateFloor returns false the step is kept, so it is retried next frame after the
		// fade has finished.
		if ( EventMng.UpdateFloor() == false ) {
			// 次のエリア更新
			return;
		}

		m_FieldMng.CameraCtrl.SetDefaultAngle();
		UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone, 0 );
		UIMng.Btn3DMng.SetEnable( false );
		// イベント直前のブロックの表示設定
		m_FieldMng.SetStartBlock( MissionFieldDefine.EFieldType.ePassage, EventMng.Floor );

		FadeIn( FADE_TIME );

		if ( Floor.Branch_Type == MissionFloorArea.EBranchType.eBonusRoot ) {
			isSuccess = true;
			m_Step = EStep.eSuccess;
			return;
		}

		// Both this path and the bonus-root branch set isSuccess to true and go to eSuccess,
		// replacing the value Wait set from the chosen side.
		isSuccess = true;
		m_Step = EStep.eSuccess;
	}

	private void Success()
	{
		// Waits for the fade in started in CheckFadeOut.
		if ( IsFadeEnd() == false ) {
			return;
		}

		m_Step = EStep.eSuccessDir;
	}

	private void SuccessDir()
	{
		if ( m_DirMng.IsEnd() == false ) {
			return;
		}

		m_FieldMng.StartAnim();
		m_Step = EStep.eSuccessEnd;
	}


	private void SuccessEnd()
	{
		m_Step = EStep.eEnd;
	}

	private void TossConnect()
	{
		m_isCoin = false;	// コイン使ったので消す

		UIMng.EventUIMng.Undisp();
		UIMng.SetEnableFooter( false );
		UIMng.Btn3DMng.SetEnable( false );
		UIMng.EventUIMng.isCoinEnable = false;

		// The toss result is taken from FloorMng before the animation starts; the animation only
		// plays that result out.
		m_Coin.StartAnim( GameMng.Inst.MissionInfo.FloorMng.IsCoinTossSuccess() );
		m_Step = EStep.eTossWait;

		// When the animation ends it shows the tap-to-close prompt, which eTossWait hides again.
		m_Coin.setDidEnd( () => {
			Disp_CoinTossEnd( true );
		});
	}

#endregion
}
