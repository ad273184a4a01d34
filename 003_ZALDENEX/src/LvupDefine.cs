/// <summary>
/// Level-up figures of the player and of cards.
/// </summary>
public static class LvupDefine
{
	/// <summary>
	/// A player's level with the total experience the next level needs and the caps it gives.
	/// </summary>
	public class PlayerLvState
	{
		public int Lv { get; private set; }

		/// <summary>
		/// Total experience needed for the next level.
		/// </summary>
		public int Exp { get; private set; }
		public int MaxCard { get; private set; }
		public int MaxFriend { get; private set; }

		public PlayerLvState(int lv, int exp, int maxCard, int maxFriend)
		{
			Lv = lv;
			Exp = exp;
			MaxCard = maxCard;
			MaxFriend = maxFriend;
		}
	}

	/// <summary>
	/// Experience a card needs from its level to the next: NextExp for the step, NextTotalExp as
	/// the running total the card's stored experience is counted in. Both are 0 at the top level.
	/// </summary>
	public class CardLevelState
	{
		public int NextExp { get; private set; }
		public int NextTotalExp { get; private set; }

		public CardLevelState(int nextExp, int nextTotalExp)
		{
			NextExp = nextExp;
			NextTotalExp = nextTotalExp;
		}

		/// <summary>
		/// How far the stored (total) experience is into the current level, from 0 to 1.
		/// </summary>
		public float GetRatio(int exp)
		{
			if (NextExp <= 0) return 0f;
			float progress = NextExp - (NextTotalExp - exp);
			return UnityEngine.Mathf.Clamp01(progress / NextExp);
		}
	}

	public static CardLevelState GetCardLevelState(int level, int levelMax)
	{
		if (level >= levelMax) return new CardLevelState(0, 0);
		ZALDENEX.Net.Tm_card_levelup_list next = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardLevelupList(level + 1);
		if (next == null) return new CardLevelState(0, 0);
		return new CardLevelState(next.exp, next.total_exp);
	}
}
