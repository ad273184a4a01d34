namespace ZALDENEX.Net
{
	/// <summary>
	/// Battle constants under the names the battle direction code uses; the values are the
	/// server's (ServerDefine BATTLE_EVENT_*) or the card master data's.
	/// </summary>
	public static class Const
	{
		/// <summary>Attack effect of a card (BaseCardData.AtkEffect): which 3D effect its plain attack plays.</summary>
		public enum CARD_ATK_EFFECT
		{
			NONE		= 0,
			/// <summary>Normal attack (blood wave).</summary>
			FRONT		= 1,
			/// <summary>Attack without gauge (ability A effect).</summary>
			FRONT_PUNCE	= 2,
		}

		/// <summary>Attack effect of an ability (BattleLogInfoAbility.AbilityAtkEffID).</summary>
		public enum BATTLE_ABILITY_ATK_EFFECT_ID
		{
			NONE	= 0,
			/// <summary>The ability deals damage, so a damage step follows.</summary>
			DAMAGE	= 1,
		}

		/// <summary>Battle log events that heal at the turn's end.</summary>
		public enum BATTLE_EVENT_TYPE
		{
			CONSTANT_HEAL		= (int)ServerDefine.BATTLE_EVENT_RESULT_HEAL,
			CONSTANT_REGENERATE	= (int)ServerDefine.BATTLE_EVENT_RESULT_REGENERATE,
		}
	}
}
