// Game server stand-in: a multiplay hunt under way, between multiplay_start and multiplay_result.
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// A multiplay hunt under way: its room's leader and operation, the party and the rewards its enemies carry.
	/// </summary>
	public class MultiplayHunt
	{
		/// <summary>
		/// A reward an enemy of a wave carries (RocMultiplayReward): its index in the wave, its rarity and the lot reward
		/// group (Tm_multiplay_lot_reward) it is drawn from when the wave is cleared.
		/// </summary>
		public class Drop
		{
			public int WaveIndex;
			public int RewardIndex;
			public int Rarity;
			public int ItemGroupId;
		}

		public int LeaderPlayerId;
		public int OperationTemplateId;
		public List<int> PartyPlayerIds = new List<int>();
		/// <summary>The waves as multiplay_start sent them (RocMultiplayWave records).</summary>
		public List<object> Waves = new List<object>();
		public List<Drop> Drops = new List<Drop>();
	}
}
