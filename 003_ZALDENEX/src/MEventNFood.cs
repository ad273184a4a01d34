/*
 * Runs a food event that always counts as a success. Init queues a process request; once it
 * finishes, the event shows the food UI, plays a sound and opens a window with the exp and gp
 * differences, and confirming that window ends the event.
 */
using UnityEngine;

public class MEventNFood : MEventBase
{
	private enum EStep
	{
		eWait = 0,
		eAgree,
		eEnd,
	}

	private MEventNFood.EStep m_Step = EStep.eWait;

	public MEventNFood(MissionFloorArea area ) : base( area )
	{
		isSuccess = true;
	}
	
	protected override void Init()
	{
		if( Floor.IsEventDone )
		{
			m_Step = EStep.eEnd;
			UIMng.Btn3DMng.SetBtnMode(MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone, 0);
			return;
		}
		UIMng.SetEnableFooter(false);
		// Sends the request as right and clear, matching the isSuccess value set in the
		// constructor.
		EventMng.PushProcess(true, true);
	}

	protected override void UpdateEvent()
	{
		switch( m_Step )
		{
		case EStep.eWait:
			{
				// On a failed request the footer is turned back on and the step moves to eAgree
				// without opening the window.
				if( EventMng.isError )
				{
					m_Step = EStep.eAgree;
					UIMng.SetEnableFooter(true);
				}
				else
				{
					UIMng.EventUIMng.Disp(MEventUIMng.EEvent.eFood);
					AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND1018, false, false );
	
					MUIWnd wnd = MUIWnd.Open(Localization.Localize("MISSION_EVENTTYPE_FOOD_MESSAGE_00"));
		            wnd.Format(3, GameMng.Inst.MissionInfo.FloorMng.GetDifExp(), GameMng.Inst.MissionInfo.FloorMng.GetDifGp(false), null);
					// The step advances twice: ++m_Step below moves eWait to eAgree at once, and
					// DidEnter moves eAgree to eEnd when the window is confirmed. The enum order
					// must therefore stay eWait, eAgree, eEnd.
					wnd.DidEnter = ()=>{
						wnd.Dispose();
						m_Step++;
					};
					++m_Step;
				}
			}
			break;
		case EStep.eAgree:
			break;
		case EStep.eEnd:
		default:
			SetFaseEnd();
			break;
		}
	}

	public override void MissionSuccess(SceneMission scene)
	{
		SceneMission.MissionReward reward = new SceneMission.MissionReward(0);
		reward.Money = 0;
		scene.RewardBranch(reward);
	}
}
