using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_hunt_silhouette_param の1行.
	/// Columns of the row array, by index: 0 AnimBlendTime (int), 1 AtkAnimSpd (int), 2 AtkRange (int),
	/// 3 AttackInterval (int), 4 AttackWalkSpd (int), 5 IdleTimeMax (int), 6 IdleTimeMin (int), 7
	/// MoveRange (int), 8 RunAwayAnimSpd (int), 9 RunAwayRange (int), 10 RunAwaySpd (int), 11 Scale
	/// (int), 12 ShadowScale (int), 13 WalkAnimSpd (int), 14 WalkRange (int), 15 WalkSpdMax (int), 16
	/// WalkSpdMin (int), 17 extend_silhouette (int), 18 hunt_template_id (int), 19 silhouette (int).
	/// </summary>
	public class Tm_hunt_silhouette_param_list : IMsgPack
	{
		public int AnimBlendTime;
		public int AtkAnimSpd;
		public int AtkRange;
		public int AttackInterval;
		public int AttackWalkSpd;
		public int IdleTimeMax;
		public int IdleTimeMin;
		public int MoveRange;
		public int RunAwayAnimSpd;
		public int RunAwayRange;
		public int RunAwaySpd;
		public int Scale;
		public int ShadowScale;
		public int WalkAnimSpd;
		public int WalkRange;
		public int WalkSpdMax;
		public int WalkSpdMin;
		public int extend_silhouette;
		public int hunt_template_id;
		public int silhouette;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			AnimBlendTime = Convert.ToInt32(obj[0]);
			AtkAnimSpd = Convert.ToInt32(obj[1]);
			AtkRange = Convert.ToInt32(obj[2]);
			AttackInterval = Convert.ToInt32(obj[3]);
			AttackWalkSpd = Convert.ToInt32(obj[4]);
			IdleTimeMax = Convert.ToInt32(obj[5]);
			IdleTimeMin = Convert.ToInt32(obj[6]);
			MoveRange = Convert.ToInt32(obj[7]);
			RunAwayAnimSpd = Convert.ToInt32(obj[8]);
			RunAwayRange = Convert.ToInt32(obj[9]);
			RunAwaySpd = Convert.ToInt32(obj[10]);
			Scale = Convert.ToInt32(obj[11]);
			ShadowScale = Convert.ToInt32(obj[12]);
			WalkAnimSpd = Convert.ToInt32(obj[13]);
			WalkRange = Convert.ToInt32(obj[14]);
			WalkSpdMax = Convert.ToInt32(obj[15]);
			WalkSpdMin = Convert.ToInt32(obj[16]);
			extend_silhouette = Convert.ToInt32(obj[17]);
			hunt_template_id = Convert.ToInt32(obj[18]);
			silhouette = Convert.ToInt32(obj[19]);
		}
	}
}
