using UnityEngine;

/// <summary>
/// Quest panel of the hunt stage select screen (HuntSelectUIMng): the received hunt quest's title,
/// clear condition, areas and targets as HuntSelectQuestInfoText words them.
/// </summary>
public class HuntSelectQuestInfo : MCView
{
	/// <summary>Labels of the panel, in the order of the texts SetQuestInfo gives them.</summary>
	private static readonly string[] LABEL_NAMES = {
		"Label_Title", "Label_ClearCondition",
		"Label_Area1", "Label_Area2", "Label_Area3",
		"Label_Target1", "Label_Target2", "Label_Target3",
		"Label_TargetNum1", "Label_TargetNum2", "Label_TargetNum3",
	};

	/// <summary>
	/// The hunt quest the player has received: the campaign's first, else the one of the quest
	/// list; null when there is none.
	/// </summary>
	public static QuestInfo GetHuntQuest()
	{
		QuestInfo info = GameMng.Inst.PlayerInfo.Campaign.GetRecievedQuestByType( QuestDefine.EType.eHunt );
		if( info == null )
		{
			info = QuestInfoMng.Inst.GetRecievedQuestByType( QuestDefine.EType.eHunt );
		}
		return info;
	}

	/// <summary>Writes the received hunt quest into the panel (blank without one).</summary>
	public void SetQuestInfo()
	{
		InitInternalLabel( false );
		QuestInfo quest = GetHuntQuest();
		string[] texts = new string[LABEL_NAMES.Length];
		if( quest != null )
		{
			HuntSelectQuestInfoText text = new HuntSelectQuestInfoText( quest );
			texts = new string[] {
				text.Title, text.ClearCondition,
				text.Area1, text.Area2, text.Area3,
				text.Target1, text.Target2, text.Target3,
				text.TargetNum1, text.TargetNum2, text.TargetNum3,
			};
		}
		for( int i = 0; i < LABEL_NAMES.Length; i++ )
		{
			UILabel label;
			if( Labels.TryGetValue( LABEL_NAMES[i], out label ) )
			{
				label.text = texts[i] ?? string.Empty;
			}
		}
	}

	/// <summary>Shows the panel with the quest as it stands now.</summary>
	public void OpenInfo()
	{
		SetQuestInfo();
		gameObject.SetActive( true );
	}
}
