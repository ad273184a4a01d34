// The hunt-select job of 003: Home's hunt button leads to the hunting-ground selection, which lists the server's grounds, and
// a ground's normal course starts the hunt on the server.
using System;
using Player;
using Tests.TestSupport;
using UnityEngine;
using Xunit;

namespace Tests.Scenes
{
	[Collection(EngineCollection.Name)]
	public class HuntTests
	{
		private const string CENTRE = "UIRevolverHuntField(Clone)/Revolver/_Center";
		private const string NORMAL = "UICoursePopup(Clone)/Window/Button_Normal";

		[Fact]
		public void HuntSelectListsTheServersGroundsAndTheNormalCourseStartsTheHunt()
		{
			using var game = new GameSession();
			game.RegisterToHome("Hunter");
			PlayerHost.Execute("press UIFooter(Clone)/Anchor/Offset/Button_hunt");
			game.RunUntil(() => Application.loadedLevelName == "HuntSelectV2");
			// The greeting talks until touched; then the ground selector opens on the server's grounds.
			game.RunUntil(() =>
			{
				PlayerHost.Execute("click 10 10");
				return GameObject.Find(CENTRE) != null;
			});
			HuntStageInfo ground = Assert.Single(GameMng.Inst.HuntInfo.GetValidFieldInfo());
			Assert.Equal(1, ground.HuntID);

			PlayerHost.Execute("press " + CENTRE);
			game.RunUntil(() => GameObject.Find(NORMAL).GetComponent<UIButton>().isEnabled);
			PlayerHost.Execute("press " + NORMAL);
			game.RunUntil(() => Dialog_SystemYesNo.Exists);
			int before = game.Log.ToString().Length;
			PlayerHost.Execute("send Dialog_SystemYesNo(Clone) onYes");
			game.RunUntil(() => GameMng.Inst.HuntInfo.StartHuntTempleteID == 1);

			Assert.Contains("[API] hunt_start", game.Log.ToString().Substring(before));
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}
	}
}
