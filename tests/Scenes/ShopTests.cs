// The coin shop and recovery jobs of 003: the header's pay button opens the coin shop, whose list comes from the store.
using Player;
using Tests.TestSupport;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Tests.Scenes
{
	[Collection(EngineCollection.Name)]
	public class ShopTests
	{
		private readonly ITestOutputHelper m_out;
		public ShopTests(ITestOutputHelper o) { m_out = o; }

		[Fact]
		public void Explore()
		{
			using var game = new GameSession();
			game.RegisterToHome("Shop");
			int at = game.Log.ToString().Length;
			foreach (UIButtonMessage b in Object.FindObjectsOfType(typeof(UIButtonMessage))) m_out.WriteLine(Path(b.transform));
			PlayerHost.Execute("press UI_Home/Camera/UIHeaderAnchor/UIHeader/Coin/Button_pay");
			try { game.RunUntil(() => Application.loadedLevelName == "Pay"); EngineRuntime.RunFrames(300); }
			finally { m_out.WriteLine(game.Log.ToString().Substring(at)); }
			foreach (UIButtonMessage b in Object.FindObjectsOfType(typeof(UIButtonMessage))) m_out.WriteLine(Path(b.transform));
			m_out.WriteLine("UIEvent " + (Object.FindObjectOfType<UIEvent>() != null) + " lock " + MCUIManager.SharedInstance.LockInput);
			for (int i = 0; i < 10 && Object.FindObjectOfType<UIEvent>() != null; i++) { PlayerHost.Execute("click 480 320"); EngineRuntime.RunFrames(30); }
			m_out.WriteLine("UIEvent " + (Object.FindObjectOfType<UIEvent>() != null) + " lock " + MCUIManager.SharedInstance.LockInput);
			at = game.Log.ToString().Length;
			PlayerHost.Execute("press Root2D/Screen_Pay/CoinVendor/List_Coin/Grid/99/Button_Buy");
			EngineRuntime.RunFrames(60);
			PlayerHost.Execute("send Dialog_SystemYesNo(Clone) onYes");
			EngineRuntime.RunFrames(60);
			m_out.WriteLine(game.Log.ToString().Substring(at));
			m_out.WriteLine("coin " + GameMng.Inst.PlayerInfo.Value.Coin);
			IABPlugin.PurchaseSucceeds = true;
			at = game.Log.ToString().Length;
			PlayerHost.Execute("press Root2D/Screen_Pay/CoinVendor/List_Coin/Grid/99/Button_Buy");
			EngineRuntime.RunFrames(60);
			PlayerHost.Execute("send Dialog_SystemYesNo(Clone) onYes");
			game.RunUntil(() => GameMng.Inst.PlayerInfo.Value.Coin > 0);
			EngineRuntime.RunFrames(60);
			m_out.WriteLine(game.Log.ToString().Substring(at));
			m_out.WriteLine("coin " + GameMng.Inst.PlayerInfo.Value.Coin + " month " + GameMng.Inst.PlayerInfo.Value.PurchaceMonth + " label " + GameObject.Find("Root2D/Screen_Pay/MoneyNum/Label_coin").GetComponent<UILabel>().text);
			m_out.WriteLine(GameObject.Find("Root2D/Screen_Pay/CoinVendor/List_Coin/Grid/99/Label_Name").GetComponent<UILabel>().text + " " + GameObject.Find("Root2D/Screen_Pay/CoinVendor/List_Coin/Grid/99/Label_En").GetComponent<UILabel>().text);
		}

		static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }
	}
}
