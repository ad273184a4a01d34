using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_multiplay_operation の1行.
	/// Columns of the row array, by index: 0 area_id (int), 1 clr_rwd_A (int), 2 clr_rwd_B (int), 3
	/// clr_rwd_C (int), 4 cost (int), 5 event_flg (int), 6 first_rwd_A (int), 7 first_rwd_B (int), 8
	/// first_rwd_C (int), 9 map_object_id (int), 10 operation_template_id (int), 11 ptl_base_rwd (int),
	/// 12 ptl_clr_rwd_A (int), 13 ptl_clr_rwd_B (int).
	/// </summary>
	public class Tm_multiplay_operation_list : IMsgPack
	{
		public int area_id;
		public int clr_rwd_A;
		public int clr_rwd_B;
		public int clr_rwd_C;
		public int cost;
		public int event_flg;
		public int first_rwd_A;
		public int first_rwd_B;
		public int first_rwd_C;
		public int map_object_id;
		public int operation_template_id;
		public int ptl_base_rwd;
		public int ptl_clr_rwd_A;
		public int ptl_clr_rwd_B;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			area_id = Convert.ToInt32(obj[0]);
			clr_rwd_A = Convert.ToInt32(obj[1]);
			clr_rwd_B = Convert.ToInt32(obj[2]);
			clr_rwd_C = Convert.ToInt32(obj[3]);
			cost = Convert.ToInt32(obj[4]);
			event_flg = Convert.ToInt32(obj[5]);
			first_rwd_A = Convert.ToInt32(obj[6]);
			first_rwd_B = Convert.ToInt32(obj[7]);
			first_rwd_C = Convert.ToInt32(obj[8]);
			map_object_id = Convert.ToInt32(obj[9]);
			operation_template_id = Convert.ToInt32(obj[10]);
			ptl_base_rwd = Convert.ToInt32(obj[11]);
			ptl_clr_rwd_A = Convert.ToInt32(obj[12]);
			ptl_clr_rwd_B = Convert.ToInt32(obj[13]);
		}
	}
}
