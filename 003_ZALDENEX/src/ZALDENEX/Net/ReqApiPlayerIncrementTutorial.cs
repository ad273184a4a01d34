/*
 * Declares the "player_increment_tutorial" request, which carries no fields beyond the base and
 * sends with IsSync false.
 */
namespace ZALDENEX.Net
{
	// 要求：チュートリアル進行
	public class ReqApiPlayerIncrementTutorial : ReqApiBase
	{
		public ReqApiPlayerIncrementTutorial()
			: base()
		{
		}

		public override string ApiName { get { return "player_increment_tutorial"; } }
		public override bool IsSync { get { return false; } }

	}
}
