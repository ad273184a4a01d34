using ZALDENEX.Net;

/// <summary>
/// One reward of a multi hunt: what it is (present type), which one (template ID) and how many.
/// Built from the operation's lot table (the rewards on offer) or from the result reply (the
/// rewards won). Two rewards with the same type, template and value are the same reward.
/// </summary>
public class MultiPlayResultReward
{
	/// <summary>Present type (PRESENT_TYPE_*).</summary>
	public int Type { get; private set; }
	public int TemplateId { get; private set; }
	public int Value { get; private set; }

	/// <summary>Reward group of the result (MultiPlayInfo.EMultiPacketRewardType); -1 for a table row.</summary>
	public int RewardType { get; private set; }
	public int Rarity { get; private set; }

	public MultiPlayResultReward( Tm_multiplay_lot_reward_list row )
	{
		Type		= row.type;
		TemplateId	= row.template_id;
		Value		= row.value;
		RewardType	= -1;
		Rarity		= 0;
	}

	public MultiPlayResultReward( RocMultiplayResultReward roc )
	{
		Type		= roc.Type;
		TemplateId	= roc.TemplateId;
		Value		= roc.Value;
		RewardType	= roc.RewardType;
		Rarity		= roc.Rarity;
	}

	public override bool Equals( object obj )
	{
		MultiPlayResultReward other = obj as MultiPlayResultReward;
		return other != null && other.Type == Type && other.TemplateId == TemplateId && other.Value == Value;
	}

	public override int GetHashCode()
	{
		return ( Type * 397 ^ TemplateId ) * 397 ^ Value;
	}
}
