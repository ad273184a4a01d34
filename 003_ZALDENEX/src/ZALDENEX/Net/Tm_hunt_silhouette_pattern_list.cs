using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_hunt_silhouette_pattern の1行.
	/// Columns of the row array, by index: 0 AtkDirRatio (int), 1 DamageAtkRatio (int), 2
	/// RunAwayDirRatio (int), 3 WalkDirRatio (int), 4 hunt_template_id (int).
	/// </summary>
	public class Tm_hunt_silhouette_pattern_list : IMsgPack
	{
		public int AtkDirRatio;
		public int DamageAtkRatio;
		public int RunAwayDirRatio;
		public int WalkDirRatio;
		public int hunt_template_id;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			AtkDirRatio = Convert.ToInt32(obj[0]);
			DamageAtkRatio = Convert.ToInt32(obj[1]);
			RunAwayDirRatio = Convert.ToInt32(obj[2]);
			WalkDirRatio = Convert.ToInt32(obj[3]);
			hunt_template_id = Convert.ToInt32(obj[4]);
		}
	}
}
