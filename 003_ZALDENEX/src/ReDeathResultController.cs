/*
 * Runs the re-death result screen as a two-level step machine. m_Step holds the re-death or
 * add-point flow chosen by Play, and m_SubStep, an int shared by two enums with matching values,
 * tracks progress inside that flow. Update advances the sub-step as the card and point-gauge
 * animations finish. Panel touches either skip an animation or, at the touch-wait sub-step,
 * trigger the server request. Each flow ends by sending a reincarnation or reincarnation-prepare
 * request and moving to the empower scene on success.
 */
using UnityEngine;

public class ReDeathResultController : IMRController
{
	public ReDeathResultController(ZMRUIMng uimng, MergeCardInfo cardInfo)
	{
		if(this.m_Init == true)
		{
			return;
		}
		
		// With a null argument the controller stays uninitialised and Update does nothing.
		if(uimng == null || cardInfo == null)
		{
			return;
		}
		
		this.m_UIMng = uimng;
		this.m_CardInfo = cardInfo;
		this.SetStep(EStep.eWait);
		
		this.m_Init = true;
	}
	
	public override void Play(params object[] arg)
	{
		// args[0] must be a bool: true selects the re-death flow and false the add-point flow.
		bool isReDeath = (bool)arg[0];
		if(isReDeath == true)
		{
			this.m_UIMng.StartReDeathAnim(true);
			this.SetStep(EStep.eReDeath);
			this.SetSubStep(EReDeathStep.eCardAnim);
		}
		else
		{
			this.m_UIMng.StartReDeathAnim(false);
			this.SetStep(EStep.eAddPoint);
			this.SetSubStep(EPointStep.eCardAnim);
		}
	}
	
	public override void Update()
	{
		if(!this.m_Init)
		{
			return;
		}
		
		switch(this.m_Step)
		{
			case EStep.eWait:	break;
			case EStep.eAddPoint:	this.AddPoint();	break;
			case EStep.eReDeath:	this.ReDeath();		break;
		}
	}
	
	public override void PanelTouch_OnClick()
	{
		switch(this.m_Step)
		{
			case EStep.eWait:		break;
			case EStep.eAddPoint:
				// A touch during either add-point animation jumps the gauge to its final values; a
				// touch while waiting for input ends the screen.
				if(this.m_SubStep == (int)EPointStep.eCardAnim ||
				   this.m_SubStep == (int)EPointStep.eAddPointAnim)
				{
					this.AddPointSkip();
				}
				else if(this.m_SubStep == (int)EPointStep.ePanelTouchWait)
				{
					this.m_UIMng.Panel.enabled = false;
					this.SetSubStep(EPointStep.ePanelTouchEnd);
				}
				break;
			case EStep.eReDeath:
				// In the re-death flow only the card animation can be skipped; a touch during its
				// point animation is ignored.
				if(this.m_SubStep == (int)EReDeathStep.eCardAnim)
				{
					this.ReDeathSkip();
				}
				else if(this.m_SubStep == (int)EReDeathStep.ePanelTouchWait)
				{
					this.m_UIMng.Panel.enabled = false;
					this.SetSubStep(EReDeathStep.ePanelTouchEnd);
				}
				break;
		}
	}
	
	private void AddPoint()
	{
		switch((EPointStep)this.m_SubStep)
		{
			case EPointStep.eWait:				break;
			case EPointStep.eCardAnim:			this.AddPointCardAnim();	break;
			case EPointStep.eAddPointAnim:		this.AddPointAnim();		break;
			case EPointStep.ePanelTouchWait:	break;
			case EPointStep.ePanelTouchEnd:		this.AddPointTouchEnd();	break;
		}
	}
	
	private void ReDeath()
	{
		switch((EReDeathStep)this.m_SubStep)
		{
			case EReDeathStep.eWait:			break;
			case EReDeathStep.eCardAnim:		this.ReDeathCardAnim();		break;
			case EReDeathStep.eAddPointAnim:	this.ReDeathAddPointAnim();	break;
			case EReDeathStep.ePanelTouchWait:	break;
			case EReDeathStep.ePanelTouchEnd:	this.ReDeathTouchEnd();		break;
		}
	}
	
	private void SetStep(EStep step)
	{
		this.m_Step = step;
	}
	
	private void SetSubStep(EPointStep step)
	{
		this.m_SubStep = (int)step;
	}

	private void SetSubStep(EReDeathStep step)
	{
		this.m_SubStep = (int)step;
	}
	
	private void AddPointCardAnim()
	{
		if(this.m_UIMng.IsAnimEnd())
		{
			// Both values are ratios: the gauge animates from the card's current reincarnation
			// point ratio to the ratio after this merge.
			float now = this.m_CardInfo.ReincarnatePointRatio;
			float next = GameMng.Inst.ZombieMergeInfo.ReDeathPointRatio;
			this.m_UIMng.ReDeathResult.PlayAddPointAnim(now, next);
			this.SetSubStep(EPointStep.eAddPointAnim);
		}
	}
	
	private void AddPointAnim()
	{
		if(this.m_UIMng.ReDeathResult.IsEnd())
		{
			this.SetSubStep(EPointStep.ePanelTouchWait);
		}
	}
	
	private void AddPointTouchEnd()
	{
        // The request runs asynchronously. The sub-step drops to eWait right away so it is sent
        // once, and a failed request leaves the screen idle.
        GameMng.Inst.ZombieMergeInfo.RequestCardReincarnatPrepare(
				this.m_CardInfo.UniqueCardID,
				GameMng.Inst.ZombieMergeInfo.SacrificeList,
				(bool success) =>
				{
					if (success)
					{
						GameMng.Inst.ZombieMergeInfo.Mode = ZombieMergeDefine.EMode.eMerge;
						GameMng.Inst.ZombieMergeInfo.SubMode = ZombieMergeDefine.ESubMode.eSelectReDeath;
						AppMng.Inst.SetNextScene(Define.EScene.eZombieMergeEmpower, 0.3f, 0.1f, 0.3f);
					}
				});
		this.SetSubStep(EPointStep.eWait);
	}
	
	private void AddPointSkip()
	{
		float now = this.m_CardInfo.ReincarnatePointRatio;
		float next = GameMng.Inst.ZombieMergeInfo.ReDeathPointRatio;
		// The ratios are shown as percentages; for example, 0.25 and 0.4 become 25 and 40.
		this.m_UIMng.ReDeathResult.SetPoint(now * 100f, next * 100f);
		this.m_UIMng.SetRedeathSkip(false);
		this.SetSubStep(EPointStep.ePanelTouchWait);
	}
	
	private void ReDeathCardAnim()
	{
		if(this.m_UIMng.IsAnimEnd())
		{
			float now = this.m_CardInfo.ReincarnatePointRatio;
			float next = GameMng.Inst.ZombieMergeInfo.ReDeathPointRatio;
			// When IsEnableRedeath is true, the point animation is not played and the invalid
			// display is shown at once.
			if (this.m_CardInfo.IsEnableRedeath == true)
			{
				this.m_UIMng.ReDeathResult.InvalidDisplay();
				this.m_UIMng.SetSlideUI(true);
				// EPointStep.ePanelTouchWait and EReDeathStep.ePanelTouchWait both equal 3, so
				// this sets the re-death touch-wait sub-step.
				this.SetSubStep(EPointStep.ePanelTouchWait);
			}
			else
			{
				this.m_UIMng.ReDeathResult.PlayAddPointAnim(now, next);
				this.SetSubStep(EReDeathStep.eAddPointAnim);
			}
		}
	}
	
	private void ReDeathAddPointAnim()
	{
		if(this.m_UIMng.ReDeathResult.IsEnd())
		{
			this.m_UIMng.ReDeathResult.InvalidDisplay();
			this.m_UIMng.SetSlideUI(true);
			this.SetSubStep(EPointStep.ePanelTouchWait);
		}
	}
	
	private void ReDeathTouchEnd()
	{
		// Mode and sub-mode are set before the request, so the empower scene opens in return mode
		// once the reincarnation succeeds.
		GameMng.Inst.ZombieMergeInfo.Mode = ZombieMergeDefine.EMode.eMerge;
		GameMng.Inst.ZombieMergeInfo.SubMode = ZombieMergeDefine.ESubMode.eReturn;
		GameMng.Inst.ZombieMergeInfo.RequestCardReincarnat(
			this.m_CardInfo.UniqueCardID,
			(bool success) =>
			{
				if (success)
					AppMng.Inst.SetNextScene(Define.EScene.eZombieMergeEmpower, 0.3f, 0.1f, 0.3f);
			});
		this.SetSubStep(EReDeathStep.eWait);
	}
	
	private void ReDeathSkip()
	{
		this.m_UIMng.SetSlideUI(true);
		this.m_UIMng.SetRedeathSkip(true);
		this.SetSubStep(EReDeathStep.ePanelTouchWait);
	}
	
	/// <summary>
	/// Asks for confirmation before re-death. Yes restarts the screen in the re-death flow, behind
	/// a fade-out and fade-in when called after adding points. No returns to the empower scene in
	/// return mode.
	/// </summary>
	private void DisplayReDeathDialog(bool isAfterAddPoint = false)
	{
		// The panel is disabled while the dialog is open and is re-enabled only when yes is
		// chosen.
		this.m_UIMng.Panel.enabled = false;
		
		string msgID = "SYSTEMPOP_DEDMAN_REDEATH_02";
		if (isAfterAddPoint == true)
		{
			msgID = "SYSTEMPOP_DEDMAN_REDEATH_01";
		}
		
		Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open(msgID, true, true);
		Vector3 lp = dialog.transform.localPosition;
		lp.z = -1f;
		dialog.transform.localPosition = lp;
		
		dialog.DidYes += () =>
		{
			dialog.Dispose();

			if (isAfterAddPoint == true)
			{
				GraphicsMng.Inst.Fade.Out(0.3f);
				GraphicsMng.Inst.Fade.DidEnd = () =>
				{
					this.m_UIMng.StartReDeathAnim(true);
					this.m_UIMng.Panel.enabled = true;
					
					GraphicsMng.Inst.Fade.In(0.3f);
					
					this.SetStep(EStep.eReDeath);
					this.SetSubStep(EReDeathStep.eCardAnim);
				};
			}
			else
			{
				this.m_UIMng.StartReDeathAnim(true);
				this.m_UIMng.Panel.enabled = true;
				
				this.SetStep(EStep.eReDeath);
				this.SetSubStep(EReDeathStep.eCardAnim);
			}
		};
		
		dialog.DidNo += () =>
		{
			dialog.Dispose();
			
			GameMng.Inst.ZombieMergeInfo.Mode = ZombieMergeDefine.EMode.eMerge;
			GameMng.Inst.ZombieMergeInfo.SubMode = ZombieMergeDefine.ESubMode.eReturn;
			AppMng.Inst.SetNextScene(Define.EScene.eZombieMergeEmpower, 0.3f, 0.1f, 0.3f);
		};
	}
	
	//フィールド
	
	private enum EPointStep
	{
		eWait = 0,
		eCardAnim,
		eAddPointAnim,
		ePanelTouchWait,	//タッチ→タッチ後への処理待ち
		ePanelTouchEnd,
	}
	
	private enum EReDeathStep
	{
		eWait = 0,
		eCardAnim,
		eAddPointAnim,
		ePanelTouchWait,	//タッチ→タッチ後への処理待ち
		ePanelTouchEnd,
	}
	
	private enum EStep
	{
		eWait = 0,
		eAddPoint,
		eReDeath,
	}
	
	private EStep m_Step = EStep.eWait;
	/// <summary>
	/// Holds an EPointStep or EReDeathStep value depending on m_Step; both enums number 0 to 4 in
	/// the same order.
	/// </summary>
	private int m_SubStep = 0;
	private ZMRUIMng m_UIMng = null;
	private MergeCardInfo m_CardInfo = null;
	
	private bool m_Init = false;
}
