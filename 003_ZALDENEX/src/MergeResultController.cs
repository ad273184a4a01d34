/*
 * Drives the merge result screen as a per-frame step machine. Play grants the merge experience and
 * starts the card animation. Update then advances through the gauge, level-up, experience and
 * result animations, and each step waits for the UI manager to report its animation finished
 * before moving on. A panel touch either skips the remaining animations at once or, when idle,
 * ends the screen. Ending either moves to the empower scene or, while the tutorial is unfinished,
 * sends server requests before changing scene. m_LvUpCount and m_AbilityList carry level-up
 * results across steps.
 */
using UnityEngine;

public class MergeResultController : IMRController
{
	public MergeResultController(ZMRUIMng uimng, MergeCardInfo cardInfo)
	{
		// With a null UI manager the constructor leaves m_Init false, so Update does nothing for
		// the controller's whole life.
		if(uimng == null)
		{
			return;
		}
		
		this.m_UIMng = uimng;
		// IsLevelUp receives this list by reference at each level check, and its AcquiredNum later
		// decides whether a new ability is shown.
		this.m_AbilityList.Init(cardInfo.Card);
		
		int[] abilityIDList = cardInfo.Card.CardAbility.GetAbilityTempIdAry();
		System.Array.Copy(abilityIDList, this.m_AbilitySlot, abilityIDList.Length);
		
		string dumpStr = "slot1 :" + this.m_AbilitySlot[0] +
						"\nslot2 :" + this.m_AbilitySlot[1] +
						"\nslot3 :" + this.m_AbilitySlot[2];
		
		this.m_Step = EStep.eWaitInit;
		this.m_Init = true;
	}
	
	public override void Play(params object[] args)
	{
		GameMng.Inst.ZombieMergeInfo.AddExp();
		this.m_UIMng.StartMixedAnim(GameMng.Inst.ZombieMergeInfo.SacrificeNum);
		this.SetStep(EStep.eCardShowAnim);
	}
	
	public override void Update()
	{
		if(!this.m_Init)
		{
			return;
		}
		
		switch(this.m_Step)
		{
			case EStep.eWaitInit:	break;
			case EStep.eWait:		break;
			case EStep.eCardShowAnim:	this.CardShowAnim();	break;
			case EStep.eAddExpAnim:		this.AddExpAnim();		break;
			case EStep.eLevelUpAnim:	this.LevelUpAnim();		break;
			case EStep.eExpUpAnim:		this.ExpUpAnim();		break;
			case EStep.eResultAnim:	this.ResultAnim();	break;
			case EStep.ePanelTouchEnd:	this.TouchEnd();	break;
			case EStep.eExit:	this.Exit();	break;
		}
	}
	
	public override void PanelTouch_OnClick()
	{
		// Touches are ignored before Play and while the exit step is pending.
		if(m_Step == EStep.eWaitInit || this.m_Step == EStep.eExit)
		{
			return;
		}
		
		this.m_UIMng.Panel.enabled = false;
		
		// In eWait every animation has finished, so the touch ends the screen. Otherwise it skips
		// to the final state and re-enables the panel for the closing touch.
		if(this.m_Step == EStep.eWait)
		{
			this.SetStep(EStep.ePanelTouchEnd);
		}
		else
		{
			this.ExecTouched();
			
			this.SetStep(EStep.eWait);
			this.m_UIMng.Panel.enabled = true;
		}
	}
	
	private void SetStep(EStep step)
	{
		this.m_Step = step;
	}
	
	private void ExecTouched()
	{
		SoundMng.Inst.SE.StopAll();
		bool isLevelUp = false;
		// Applies every pending level-up at once. With experience enough for two levels, the loop
		// runs StatusUp twice and stops at the third check.
		do
		{
			 isLevelUp = GameMng.Inst.ZombieMergeInfo.Card.IsLevelUp(ref m_AbilityList);
			 if (isLevelUp == true)
			 {
			 	GameMng.Inst.ZombieMergeInfo.Card.StatusUp();
				this.m_LvUpCount++;
			 }
		} while (isLevelUp == true);
		
		// m_LvUpCount also counts levels already animated before the skip, so any level-up in this
		// merge takes the full result branch.
		if(this.m_LvUpCount > 0)
		{
			this.m_UIMng.ResultUI.TouchResult();
			this.m_UIMng.ResultUI.DispLvup(false);
			this.m_UIMng.ResultUI.DispExpup(false);
			this.m_UIMng.ResultUI.DispGauge(false);
			this.m_UIMng.SetSlideUI(false);
			this.m_UIMng.ParamUI.PlayMerge(GameMng.Inst.ZombieMergeInfo.Card);
			this.DispNewAbility();
		}
		else
		{
			this.m_UIMng.ResultUI.DispExpup(false);
			this.m_UIMng.ResultUI.TouchExp();
		}
		
		this.m_UIMng.SetMergeSkip(this.m_LvUpCount>0);
	}
	
	private void CardShowAnim()
	{
		if(this.m_UIMng.IsAnimEnd())
		{
			this.m_UIMng.ResultUI.SetExp(GameMng.Inst.ZombieMergeInfo.Card.ExpRatio);
			this.m_UIMng.ResultUI.ExpAnim();
			SoundMng.Inst.SE.Play(SoundDefine.SE.SND3005, true);
			this.SetStep(EStep.eAddExpAnim);
		}
	}
	
	private void AddExpAnim()
	{
		if(this.m_UIMng.ResultUI.IsAnimEnd())
		{
			SoundMng.Inst.SE.Stop(SoundDefine.SE.SND3005);
			// Each pass checks one level. After a level-up the flow returns through LevelUpAnim to
			// CardShowAnim, so the gauge animates again for the remaining experience.
			if(GameMng.Inst.ZombieMergeInfo.Card.IsLevelUp(ref m_AbilityList))
			{
				GameMng.Inst.ZombieMergeInfo.Card.StatusUp();
				this.m_LvUpCount++;
				this.m_UIMng.ResultUI.LevelUpAnim();
				this.SetStep(EStep.eLevelUpAnim);
			}
			else
			{
				if(this.m_LvUpCount > 0)
				{
				this.m_UIMng.ResultUI.ExpUpAnim(false);
				}
				else
				{
					this.m_UIMng.ResultUI.ExpUpAnim(true);
				}
				
				this.SetStep(EStep.eExpUpAnim);			
			}
		}
	}
	
	private void LevelUpAnim()
	{
		if(this.m_UIMng.ResultUI.IsAnimEnd())
		{
			if(GameMng.Inst.ZombieMergeInfo.Card.IsLevelMax)
			{
				this.m_UIMng.ResultUI.ResultAnim();
				this.m_UIMng.SetSlideUI(false);
				this.SetStep(EStep.eResultAnim);
			}
			else
			{
				this.SetStep(EStep.eCardShowAnim);
			}
		}
	}
	
	private void ExpUpAnim()
	{
		if(this.m_UIMng.ResultUI.IsAnimEnd())
		{
			// Without any level-up there is no result animation, and the screen goes idle to wait
			// for the closing touch.
			if(this.m_LvUpCount > 0)
			{
				this.m_UIMng.ResultUI.ResultAnim();
				this.m_UIMng.SetSlideUI(false);
				this.SetStep(EStep.eResultAnim);
			}
			else
			{
				this.SetStep(EStep.eWait);
			}
		}
	}
	
	private void ResultAnim()
	{
		if(this.m_UIMng.ResultUI.IsAnimEnd())
		{
			this.m_UIMng.ParamUI.PlayMerge(GameMng.Inst.ZombieMergeInfo.Card);
			this.DispNewAbility();
			this.SetStep(EStep.eWait);
		}
	}
	
	private void TouchEnd()
	{
		this.m_UIMng.Panel.enabled = false;
		this.SetStep(EStep.eWait);
		
		if(TutorialMng.Inst.IsEnd==true)
		{
		    this.SetStep(EStep.eExit);
		}
		else
		{
		    this.RequestIncrementTutorial();
		}

	}
	
	private void Exit()
	{
		// Runs every frame in eExit until the result UI animation stops. It then does its work
		// once and switches to eWait at the end, which keeps the scene change or fusion request
		// from repeating.
		if(!this.m_UIMng.ResultUI.IsAnimEnd())
		{
			return;
		}
		
		GameMng.Inst.ZombieMergeInfo.Mode = ZombieMergeDefine.EMode.eMerge;
		GameMng.Inst.ZombieMergeInfo.SubMode = ZombieMergeDefine.ESubMode.eSelectMerge;
		GameMng.Inst.ZombieMergeInfo.SetAbilityList(m_AbilityList);
		
		if(TutorialMng.Inst.IsEnd)
		{
			AppMng.Inst.SetNextScene(Define.EScene.eZombieMergeEmpower, 0.3f, 0.1f, 0.3f);
		}
		else
		{
			MergeCardInfo mergeCard = GameMng.Inst.ZombieMergeInfo.Card;
			mergeCard.Dump();
			
			CardInfo cardInfo = GameMng.Inst.PlayerInfo.Card.GetCardByID(mergeCard.UniqueCardID);
			MergeCardInfo cacheCard = new MergeCardInfo(cardInfo);
			int exp = cacheCard.Exp;
			
			cacheCard.Dump();
			
			mergeCard = cacheCard;
			mergeCard.Exp = exp;
			
			mergeCard.Dump();
			
			int uniqueCardID = GameMng.Inst.ZombieMergeInfo.Card.UniqueCardID;
			int[] sck = GameMng.Inst.ZombieMergeInfo.SacrificeList;
			this.RequestFusion(uniqueCardID, sck);
		}
		
		this.SetStep(EStep.eWait);
	}
	
	private void DispNewAbility()
	{
		if(this.m_AbilityList.AcquiredNum <= 0)
		{
			return;
		}
		
		this.m_AbilityList.Dump();
		
		CardAbilityInfo ability = this.m_AbilityList.GetNewAbility();
		this.m_UIMng.AbilityUI.Play(ability);
	}

    private void RequestIncrementTutorial()
    {
        // On failure the user is asked through ConnectRetryCheck. A confirmed retry resends the
        // request recursively; a declined one leaves the step at eWait.
        ZALDENEXNetManager.SharedInstance.NetAPI.Player.RequestPlayerIncrementTutorial((bool success) =>
        {
            if (success == true)
            {

                this.SetStep(EStep.eExit);
            }
            else
            {
                ZALDENEXApp.SharedInstance.ConnectRetryCheck((bool success2) =>
                {
                    if (success2 == true)
                    {
                        RequestIncrementTutorial();
                    }
                });
            }

        });
    }

	private void RequestFusion(int UniqueCardID, int[] sacrificeList)
	{
		// Success moves to the home scene. Failure follows the same retry-check pattern and
		// resends the same card ID and sacrifice list.
		ZALDENEXNetManager.SharedInstance.NetAPI.Card.RequestCardFusion(UniqueCardID, sacrificeList, ( bool success, ZALDENEXNetAPICard.EErrType type ) =>
		{
			if(success == true)
			{
				AppMng.Inst.SetNextScene(Define.EScene.eHome, 0.3f, 0.1f, 0.3f);
			}
			else
			{
				ZALDENEXApp.SharedInstance.ConnectRetryCheck((bool success2) =>
				{
					if(success2 == true)
					{
						RequestFusion(UniqueCardID, sacrificeList);
					}
				});
			}
		});
	}

	
	//フィールド==============
	private enum EStep
	{
		eWaitInit = 0,
		eWait,
		eCardShowAnim,
		eAddExpAnim,
		eLevelUpAnim,
		eExpUpAnim,
		eResultAnim,
		ePanelTouchEnd,
		eExit,
	}
	
	private EStep m_Step = EStep.eWaitInit;
	ZMRUIMng m_UIMng = null;
	
	private ZMRAbilityList m_AbilityList = new ZMRAbilityList();
	private int[] m_AbilitySlot = new int[3];
	
	bool m_Init = false;
	
	/// <summary>
	/// Counts level-ups applied in this merge, both animated and skipped; it is never reset.
	/// </summary>
	int m_LvUpCount = 0;
}
