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
			Application.systemLanguage = SystemLanguage.Japanese;
			using var game = new GameSession();
			game.RegisterToHome("Shop");
			int at = game.Log.ToString().Length;
			PlayerHost.Execute("press UI_Home/Camera/UIHeaderAnchor/UIHeader/Coin/Button_pay");
			try { game.RunUntil(() => GameObject.Find("UIPopUpAge(Clone)") != null); EngineRuntime.RunFrames(100); }
			finally { m_out.WriteLine(game.Log.ToString().Substring(at)); }
			PlayerHost.Execute("press UIPopUpAge(Clone)/Root/Button_16_19");
			game.RunUntil(() => Object.FindObjectOfType<UIEvent>() != null);
			for (int i = 0; i < 10 && Object.FindObjectOfType<UIEvent>() != null; i++) { PlayerHost.Execute("click 480 320"); EngineRuntime.RunFrames(30); }
			m_out.WriteLine("UIEvent " + (Object.FindObjectOfType<UIEvent>() != null) + " lock " + MCUIManager.SharedInstance.LockInput + " type " + GameMng.Inst.PlayerInfo.BirthDayType);
			IABPlugin.PurchaseSucceeds = true;
			at = game.Log.ToString().Length;
			PlayerHost.Execute("press Root2D/Screen_Pay/CoinVendor/List_Coin/Grid/98/Button_Buy");
			EngineRuntime.RunFrames(60);
			PlayerHost.Execute("press UIPopUpAttention(Clone)/Root/Button_Yes");
			game.RunUntil(() => GameMng.Inst.PlayerInfo.Value.Coin > 0);
			EngineRuntime.RunFrames(60);
			m_out.WriteLine(game.Log.ToString().Substring(at));
			m_out.WriteLine("coin " + GameMng.Inst.PlayerInfo.Value.Coin + " month " + GameMng.Inst.PlayerInfo.Value.PurchaceMonth);
			at = game.Log.ToString().Length;
			PlayerHost.Execute("press Root2D/Screen_Pay/CoinVendor/List_Coin/Grid/98/Button_Buy");
			EngineRuntime.RunFrames(60);
			m_out.WriteLine(game.Log.ToString().Substring(at));
			m_out.WriteLine("ok dialog " + (GameObject.Find("Dialog_SystemOk(Clone)") != null) + " att " + (GameObject.Find("UIPopUpAttention(Clone)") != null));
			Application.systemLanguage = SystemLanguage.English;
		}
	}
}
