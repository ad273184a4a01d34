/*
 * Declares the "serialnumber_gain_bonus" request, which has no fields of its own and sets IsSync
 * false.
 */
namespace ZALDENEX.Net
{
	// 要求：シリアルナンバー報酬受け取り
	public class ReqApiSerialnumberGainBonus : ReqApiBase
	{
		public ReqApiSerialnumberGainBonus()
			: base()
		{
		}

		public override string ApiName { get { return "serialnumber_gain_bonus"; } }
		public override bool IsSync { get { return false; } }

	}
}
