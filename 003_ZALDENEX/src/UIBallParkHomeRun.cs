/*
 * Hands out bonus cards after a home run. Init reads a count from the hunt extension effect table
 * for the current hunt template, and Play grants that many cards through the scene.
 */
using UnityEngine;

public class UIBallParkHomeRun : UIBallParkBase
{
	private int m_CardGetCount = 0;

	public void Init(UIMng uimng)
	{
		InitBase(uimng);
		var templeteID = GameMng.Inst.HuntInfo.StartHuntTempleteID;
		// value0 of this row is truncated to an int and used as the number of cards.
		var card_data = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntExtensionEffectList(templeteID,3);
		m_CardGetCount = (int)card_data.value0;
	}

	public void Play()
	{
		CardGetCalc();
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void CardGetCalc()
	{
		for(var loop = 0;loop < m_CardGetCount;++loop)
		{
			HuntCardInfo info = GameMng.Inst.HuntInfo.GetHuntCardInfo();
			if(info == null)
			{
				// A null card info is skipped without a retry, so fewer cards than the count can
				// be granted.
				continue;
			}
			// Each card gets its gimmick effect turned off and goes to the scene as an eBom result
			// of 1.
			info.SetDisableGimmickEffect(true);
			//カード入手
			HuntCardGetInfo cardGetInfo = new HuntCardGetInfo(info,HuntDefine.EResType.eBom,1);
			m_Scene.SetCardGet(cardGetInfo,false,false,Vector3.zero);
		}
	}
}
