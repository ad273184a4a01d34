/*
 * Plays a conversation event. Init reports the event process at once and hooks a one-shot handler
 * on the floor manager's DidUpdate, which opens the floor's character event stage and shows the
 * fever message. UpdateEvent waits for the stage to close, then closes the event and ends the
 * phase.
 */
using UnityEngine;

/*************************************************************************//*!
		@brief	
*//**************************************************************************/
public class MEventTalk : MEventBase
{
	/*************************************************************************//*!
		@brief	初期化
	*//**************************************************************************/
	protected override void Init()
	{
		EventMng.PushProcess(true, true);

		GameMng.Inst.MissionInfo.FloorMng.DidUpdate += () =>
		{
			UIMng.EventStage.Open(Floor.NormalEvent_Chara_EventID, EventStage.ECloseMode.eAuto);

			// フィーバー突入メッセージ表示
			SetFormatTextHuntFever();
			// Assigning null clears every DidUpdate subscriber, not only this handler, so the
			// handler runs at most once.
			GameMng.Inst.MissionInfo.FloorMng.DidUpdate = null;
		};
	}

	/*************************************************************************//*!
		@brief	更新
	*//**************************************************************************/
	protected override void UpdateEvent()
	{
		if (UIMng.EventStage.IsClose() == false)
			return;

		EventClose(() =>
		{
			SetFaseEnd();
		});
	}

	#region コンストラクタ
	/*************************************************************************//*!
		@brief	コンストラクタ
	*//**************************************************************************/
	public MEventTalk(MissionFloorArea floor) : base(floor) { }
	#endregion
}
