namespace ZALDENEX
{
	/// <summary>
	/// One-time guides whose "seen" flag is saved locally (TutorialData); the value indexes the
	/// saved flag list, so new entries go at the end, before Max.
	/// </summary>
	public enum ETutorial
	{
		eCampaign,
		eCardEquip,
		eRedeath,
		eCardScrap,
		eCardScrapWithEquip,
		eCardMergeWithEquip,
		eCardReDeathWithEquip,
		EquipGearMixing_First,
		EquipGearMixing_Second,
		EquipGearRemove,
		eMultiPlayGuide,
		Max,
	}
}
