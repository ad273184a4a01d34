/*
 * Holds the state the right-hand shortcut menu needs. Counts and tutorial flags are read live from
 * the global managers each time. IsOpenTeam is computed once, in the constructor, from tutorial
 * and campaign state, and UIShortCutRView reads all of these in its Init.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// モデル
/// </summary>
public class UIShortCutRModel
{
	public UIShortCutRModel(bool isMission)
	{
		IsMission		= isMission;
		IsOpenTeam		= false;
		// IsOpenTeam is a snapshot taken here. Campaign changes after construction are not
		// reflected.
		SetTeamActive();
	}

	/// <summary>
	/// メインチュートリアル中か
	/// </summary>
	public bool IsMainTutorial
	{
		get
		{
			if (TutorialMng.Inst == null)
			{
				return false;
			}

			// A missing tutorial manager counts as not being in the main tutorial.
			return (TutorialMng.Inst.IsEnd == false);
		}
	}

	/// <summary>
	/// チームチュートリアル完了
	/// </summary>
	public bool IsEndTeamTutorial
	{
		get
		{
			if (ZALDENEXApp.SharedInstance == null)
			{
				return false;
			}

			return ZALDENEXApp.SharedInstance.LocalData.Tutorial.GetFlag(ZALDENEX.ETutorial.eCampaign);
		}
	}

	/// <summary>
	/// プレゼント数取得
	/// </summary>
	public int PresentCount
	{
		get
		{
			return GameMng.Inst.PlayerInfo.PresentCount;
		}
	}

	/// <summary>
	/// メッセージ数取得
	/// </summary>
	public int MessageCount
	{
		get
		{
			return GameMng.Inst.PlayerInfo.MessageCount;
		}
	}

	public bool IsMission
	{
		get;
		private set;
	}

	public bool IsOpenTeam
	{
		get;
		private set;
	}

	/// <summary>
	/// 破棄
	/// </summary>
	public void Dispose()
	{
		IsMission		= false;
	}

	/// <summary>
	/// チームのインフォマーク表示
	/// </summary>
	public bool IsTeamInfomark()
	{
		// 作ってる時
		if (GameMng.Inst.PlayerInfo.Campaign.IsTeamMaked() == true)
		{
			return true;
		}

		// クリア溜まってたら
		ArrayList aryQuest = GameMng.Inst.PlayerInfo.Campaign.GetAllQuestAry();
		for (int i = 0; i < aryQuest.Count; i++)
		{
			QuestInfo questInfo = (QuestInfo)aryQuest[i];
			if (questInfo.QuestState == QuestDefine.EState.eClear)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// チームボタンの表示判定
	/// </summary>
	private void SetTeamActive()
	{
		// メインチュートリアルは見せない
		if (IsMainTutorial == true)
		{
			IsOpenTeam 	= false;
			return;
		}

		PlayerCampaignInfo campaignInfo	= GameMng.Inst.PlayerInfo.Campaign;

		Debug.LogWarning("CampaignId : " + GameMng.Inst.RecentMng.CampaignId.ToString());
		// キャンペーンIDで判定
		IsOpenTeam		= (GameMng.Inst.RecentMng.CampaignId > 0);
		Debug.LogWarning("IsOpenTeam1 : " + IsOpenTeam.ToString());

		// チームチュートリアル未完了
		if (IsMainTutorial == false && IsEndTeamTutorial == false)
		{
			// 遊んでいる最中
			if (campaignInfo.IsExist == true &&
				campaignInfo.State == CampaignDefine.EState.eOpen &&
				campaignInfo.PlayerState == CampaignDefine.EPlayerState.eStart)
			{
				IsOpenTeam	= true;
			}

			// 未読のクローズが残っている
			if (IsCloseRead(campaignInfo) == false)
			{
				IsOpenTeam	= true;
			}
		}
		else
		{
			// 未読のクローズが残っていたら開く
			if (IsCloseRead(campaignInfo) == false)
			{
				IsOpenTeam	= true;
			}
		}

		Debug.LogWarning("IsOpenTeam2 : " + IsOpenTeam.ToString());
	}

	/// <summary>
	/// 読まずに閉じれないクローズ
	/// </summary>
	private bool IsCloseRead(PlayerCampaignInfo campaignInfo)
	{
		// This returns false only when a campaign exists, is in eCollect or eClose, and its
		// closing is unread. With no campaign it returns true.
		if (campaignInfo.IsExist == true)
		{
			if (campaignInfo.State == CampaignDefine.EState.eCollect ||
				campaignInfo.State == CampaignDefine.EState.eClose)
			{
				if (campaignInfo.IsCloseRead == false)
				{
					return false;
				}
			}
		}

		return true;
	}
}
