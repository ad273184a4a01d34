// The placeholder prefabs of 003_ZALDENEX's stage gimmicks in a hunt (UIGimmickMng): the casino's slot and its bonus, the
// carrier's relief goods and their bonus, the ball park's pitcher, ball and hit, the prison's dog house and dog, and the map of the
// ball park, and the metro's screen with its grenade button.
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// What the stage gimmicks load, holding only what their scripts look up (blank art). Casino: "UI_Slot" (UIGimmickCasino
	/// with the left and right slots, each its coin label, three reels of two strips, three effects and the "congratulations"),
	/// the 10-second bonus text and its neon, and the medal and stun models. Carrier: "UI_Carrier", the relief goods model (its
	/// parachute, box, item with its effect and item kinds, the box's effect, and the collider the sight meets) and the
	/// 10-second bonus text. Ball park: "UI_EntryPitcher" (UIGimmickBallPark with its entry boards and extra-inning boards of
	/// both sides, the hit effect, the extra-inning texts, the pitching machine's sight, tanks and buttons, and the home run),
	/// the hit texts, the dust, the ball, the pitcher and ball icon models, and the map "Hunt004" with its inset camera. Prison:
	/// "UI_Prison" (UIGimmickPrison with the dog effect's count and dog button), the dog house model standing in the sight, and
	/// the dog. Metro: "UI_MetroEx" (UIGimmickMetroEx with its grenade button, off until a card is taken).
	/// </summary>
	internal static class Scenes003HuntGimmick
	{
		/// <summary>The ball park's extra time is shown for these seconds (Tm_hunt_extension_effect: 5 a hit, up to 6 hits).</summary>
		private static readonly int[] EXTRA_SECONDS = { 5, 10, 15, 20, 25, 30 };

		[ModuleInitializer]
		internal static void Register()
		{
			Placeholders.Register("Hunt/Gimmick/Casino/UI_Slot", BuildSlot);
			Placeholders.Register("Hunt/Gimmick/Casino/Text_10Secup", root => Placeholders.Clips(Placeholders.Child(root, "Text"), 1f, "Text_10Secup"));
			Placeholders.Register("Hunt/Gimmick/Casino/Neon_10Secup");
			Placeholders.Register("eCasinoCoin.prefab");
			Placeholders.Register("eCasinoStun.prefab");

			Placeholders.Register("Hunt/Gimmick/Carrier/UI_Carrier", ":UIGimmickCarrier");
			Placeholders.Register("eCarrierRelief.prefab", root =>
			{
				Placeholders.Build(root, "parachute:MeshRenderer", "supply00:Animator", "supply_Item:Animator", "supply_Item/Item_eff", "supply_Item/Item_bullet",
					"supply_Item/Item_time_10sec", "supply_Item/Item_time_20sec", "supply_eff");
				// The box under its parachute falls to its place on the ground; the sight meets them on their last metres.
				BoxCollider box = root.AddComponent<BoxCollider>();
				box.center = new Vector3(0f, 1.5f, 0f);
				box.size = new Vector3(2f, 6f, 2f);
			});
			Placeholders.Register("Hunt/Gimmick/Carrier/Text_10SecUp",
				root => Placeholders.Clips(Placeholders.Child(root, "Text_10SecUp"), 1f, "Text_10SecUp"));

			Placeholders.Register("Hunt/Gimmick/BallPark/UI_EntryPitcher", BuildBallPark);
			Placeholders.Register("Hunt/Gimmick/BallPark/TextBallPark", root =>
			{
				UIBallParkHitText text = root.AddComponent<UIBallParkHitText>();
				Placeholders.WireAll(text, root, "m_GetExtraInningsText_Jp:ExtraInnings_Jp", "m_GetExtraInningsText_En:ExtraInnings_En", "m_OutText:Out",
					"m_HitText_Jp:Hit_Jp", "m_HitText_En:Hit_En", "m_HitCenterText_Jp:HitCenter_Jp", "m_HitCenterText_En:HitCenter_En", "m_Homerun:HomeRun",
					"m_PitchingMachine:PitchingMachine");
			});
			Placeholders.Register("Hunt/Gimmick/BallPark/Dust_Effect");
			Placeholders.Register("Hunt/Gimmick/BallPark/BaseBall", ":BaseBallObj,Rigidbody,SphereCollider");
			// The pitcher holds the ball at the sight's height, in the right hand of its rig; its clips (walk in, throw).
			Placeholders.Register("eBallParkPitcher.prefab", root =>
			{
				Placeholders.Clips(root, 1f, "en17p_move07", "en17p_idle05", "en17p_attack03");
				GameObject hand = Placeholders.Child(root, "Root/tall/body/waist/chest/Rcolor/Rshoulder/Relbow/Rhand/Rweapon");
				hand.transform.localPosition = new Vector3(0f, Scenes003HuntPlay.EYE_HEIGHT, 0f);
			});
			Placeholders.Register("eBallParkBallIcon.prefab");
			Placeholders.Register("Hunt004.prefab", "Camera:Camera");

			Placeholders.Register("Hunt/Gimmick/Prison/UI_Prison", root =>
			{
				Placeholders.Build(root, "DogEffect:UIPrisonGetDogEffect", "DogEffect/Label_Count:UILabel");
				UIButtonMessage button = Placeholders.Button(root, "DogEffect/Button_Dog", root, "CreateDog").GetComponent<UIButtonMessage>();
				UIGimmickPrison prison = root.AddComponent<UIGimmickPrison>();
				Placeholders.WireAll(prison, root, "m_DogEffect:DogEffect");
				Placeholders.Wire(prison, "gimmickUseButtonL", button);
				Placeholders.Wire(prison, "gimmickUseButtonR", button);
			});
			// The dog house stands on the ground ahead of the hunter, in the sight.
			Placeholders.Register("ePrisonDogHouse.prefab", root =>
			{
				root.transform.position = new Vector3(0f, HuntDefine.ENEMY_EMMITER_POS_Y, 6f);
				BoxCollider box = root.AddComponent<BoxCollider>();
				box.center = new Vector3(0f, Scenes003HuntPlay.EYE_HEIGHT, 0f);
				box.size = new Vector3(2f, 2f, 2f);
			});
			Placeholders.Register("ePrisonDogNl.prefab");

			// The grenade button is off until a card taken turns it on (SceneHunt), and off again while a hit stuns the hunter.
			Placeholders.Register("Hunt/Gimmick/MetroEx/UI_MetroEx", root =>
			{
				root.AddComponent<UIGimmickMetroEx>();
				Placeholders.Child(root, "Button_Grenade").SetActive(false);
			});
		}

		/// <summary>
		/// The casino's slot: UIGimmickCasino with a slot on each side (one shown, by the config's position); a slot's coin
		/// label, its three reels (two strips each), their three effects and the "congratulations".
		/// </summary>
		private static void BuildSlot(GameObject root)
		{
			UIGimmickCasino casino = root.AddComponent<UIGimmickCasino>();
			foreach (string side in new[] { "Left", "Right" })
			{
				GameObject slotGo = Placeholders.Child(root, "Slot" + side);
				Placeholders.Build(slotGo, "Label_Coin:UILabel", "Cong");
				UICasinoSlot slot = slotGo.AddComponent<UICasinoSlot>();
				UICasinoSlotReel[] reels = new UICasinoSlotReel[3];
				GameObject[] effects = new GameObject[3];
				for (int i = 0; i < reels.Length; i++)
				{
					GameObject reel = Placeholders.Child(slotGo, "Reel" + i);
					reels[i] = reel.AddComponent<UICasinoSlotReel>();
					Placeholders.Wire(reels[i], "m_Reel", new[] { Placeholders.Child(reel, "Strip0"), Placeholders.Child(reel, "Strip1") });
					effects[i] = Placeholders.Child(slotGo, "Effect" + i);
				}
				Placeholders.Wire(slot, "m_Reel", reels);
				Placeholders.Wire(slot, "m_Effect", effects);
				Placeholders.WireAll(slot, slotGo, "m_Cong:Cong");
				Placeholders.Wire(casino, "m_" + side + "Slot", slot);
			}
		}

		/// <summary>
		/// The ball park's screen: the entry boards and extra-inning boards (with their seconds) of both sides, the hit effect,
		/// the extra innings (its texts and seconds), the pitching machine (sight, white flash, both sides' anchors, tanks and
		/// shoot buttons) and the home run.
		/// </summary>
		private static void BuildBallPark(GameObject root)
		{
			Placeholders.Build(root, "Direction:UIBallParkDirection", "HitEffect:UIBallParkHitEffect", "ExtraInning:UIBallParkExtraInning",
				"ExtraInning/Text_GetExtraInnings:UISprite", "ExtraInning/Text_Sec:UISprite", "Pitching:UIBallParkPitching", "Pitching/Scoop:UISprite",
				"Pitching/White:UISprite", "HomeRun:UIBallParkHomeRun");
			GameObject direction = Placeholders.Child(root, "Direction");
			GameObject pitching = Placeholders.Child(root, "Pitching");
			foreach (string side in new[] { "L", "R" })
			{
				Placeholders.Build(direction, "EntryPicher" + side, "Anchor" + side + ":UIAnchor", "ExtraInning" + side + ":UIBallParkDirExtraInning",
					"ExtraInning" + side + "/Text:UISprite");
				GameObject board = Placeholders.Child(direction, "ExtraInning" + side);
				Placeholders.WireAll(board.GetComponent<UIBallParkDirExtraInning>(), board, "m_TextExtraInning:Text");
				Placeholders.WireAll(direction.GetComponent<UIBallParkDirection>(), direction, "m_EntryPicher" + side + ":EntryPicher" + side,
					"m_Anchor" + side + ":Anchor" + side, "m_ExtraInning" + side + ":ExtraInning" + side);
				Placeholders.Build(pitching, "Anchor" + side + ":UIAnchor", "Tank" + side + ":UIBallParkTank",
					"Button" + side + ":UIBallParkButton,UIButtonMessage");
				Placeholders.WireAll(pitching.GetComponent<UIBallParkPitching>(), pitching, "m_Anchor" + side + ":Anchor" + side,
					"m_Tank" + side + ":Tank" + side, "m_Button" + side + ":Button" + side);
				foreach (int seconds in EXTRA_SECONDS)
				{
					Placeholders.Build(board, "Text_" + seconds + "sec:UISprite");
				}
			}
			foreach (int seconds in EXTRA_SECONDS)
			{
				Placeholders.Build(root, "ExtraInning/Text_" + seconds + ":UISprite");
			}
			Placeholders.WireAll(pitching.GetComponent<UIBallParkPitching>(), pitching, "m_PitingScoop:Scoop", "m_WhiteFlame:White");
			Placeholders.WireAll(root.AddComponent<UIGimmickBallPark>(), root, "m_Direction:Direction", "m_HitEffect:HitEffect", "m_ExtraInning:ExtraInning",
				"m_Pitching:Pitching", "m_HomeRun:HomeRun");
		}
	}
}
