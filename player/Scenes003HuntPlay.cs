// Scene table of 003_ZALDENEX's hunt itself: "Hunt" (SceneHunt, its emitters and the UIMng screen), the stage gimmicks'
// additive scenes, and the placeholder prefabs the hunt loads (the walk spawn point, the shot, the hit spark, the enemy model
// "en00", the graveyard gimmick's flame thrower and screen, the fever's start effect; the other gimmicks' in Scenes003HuntGimmick).
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// "Hunt": the "Hunt" object (SceneHunt with its cameras, emitters and gimmick UI wired; the enemy emitter holds the HP
	/// gauge and hit effect prefabs and the gauges' parent; the gimmick emitter's one place "Pos" lies ahead on the ground)
	/// holding the "First Person Controller" whose "Main Camera"
	/// (tagged MainCamera, "BulletShotPos" and "FlameShotPos" ahead of it) stands 1.5 above the ground of the hunt, which
	/// lies at HuntDefine.ENEMY_EMMITER_POS_Y where the emitter sets its walkers; "MAP_BASE" at that ground, which the map
	/// goes under; "UIHunt" (UIMng, its UI camera and panel with the parts UIMng.Init finds: bullets and the two shoot
	/// buttons, timer, count, sight, marks, black and red panels, touch panel, tutorial, directions, card get) and
	/// "UIEffect" (the card-get effects UICardGet finds). "Hunt_AssetGrave" ... "Hunt_AssetMetroEx": the stage gimmicks' scenes,
	/// with no object the code finds. Placeholder prefabs: the walk spawn point (tagged for the emitter), the shot, the hit spark,
	/// the model "en00.prefab" of the model pack (its animation clips, the gauge and shadow points, its body mesh, and the body
	/// collider tagged EnemyColi that the sight's ray meets), the flame thrower "eJungleFlame.prefab", the graveyard's screen and
	/// the fever's start effect "GetRare5" / "GetRare5_Eng".
	/// </summary>
	internal static class Scenes003HuntPlay
	{
		/// <summary>Height of the camera (and the sight) above the hunt's ground.</summary>
		internal const float EYE_HEIGHT = 1.5f;

		private const string PANEL = "UICamera/Anchor/Panel/";

		[ModuleInitializer]
		internal static void Register()
		{
			SceneTable.Register("Hunt", BuildHunt);
			// The stage gimmicks' scenes (graveyard, casino, carrier, ball park, prison, metro), loaded into the hunt
			// (UIGimmickMng): their parts come from Resources, so they bring no object the code looks up.
			foreach (string gimmick in new[] { "Grave", "Casino", "Carrier", "BallPark", "Prison", "MetroEx" })
			{
				SceneTable.Register("Hunt_Asset" + gimmick, () => { });
			}

			Placeholders.Register("Hunt/Enemy/EnemyEmitWalkPos", root => root.tag = "EnemyEmitWalkPos");
			Placeholders.Register("Hunt/Effect/ShotBullet", ":Rigidbody,CapsuleCollider,Bullet");
			Placeholders.Register("Hunt/Effect/Hit_Effect");
			Placeholders.Register("en00.prefab", BuildModel);
			// The graveyard gimmick's flame thrower of the model pack (its particle system) and its screen.
			Placeholders.Register("eJungleFlame.prefab", ":ParticleSystem");
			Placeholders.Register("Hunt/Gimmick/Grave/UI_Graveyard", BuildGraveyard);
			// The effect of a fever hunt's start (Japanese and English), which loops until its skip button is pressed.
			Placeholders.Register("Hunt/Effect/GetRare5", BuildFeverEffect);
			Placeholders.Register("Hunt/Effect/GetRare5_Eng", BuildFeverEffect);
		}

		/// <summary>
		/// An enemy model: the clips HEnemyAnim plays (found by name part), "HP_Gauge" and "kage" (the gauge and shadow
		/// points HEnemyBase finds) and "Coli_Body", a two-high box tagged EnemyColi; the root is tagged Enemy.
		/// </summary>
		private static void BuildModel(GameObject root)
		{
			root.tag = "Enemy";
			Placeholders.Clips(root, 1f, "idle01", "move01", "move02", "move05", "attack01", "attack02", "Damage01", "dead01", "dead02");
			Placeholders.Child(root, "HP_Gauge").transform.localPosition = new Vector3(0f, 2.2f, 0f);
			Placeholders.Child(root, "kage");
			// The body mesh: HEnemyModelConfig hides it when the enemy dies, and the enemy leaves the emitter then.
			Placeholders.Build(root, "Body:SkinnedMeshRenderer");
			GameObject body = Placeholders.Child(root, "Coli_Body");
			body.tag = "EnemyColi";
			BoxCollider box = body.AddComponent<BoxCollider>();
			box.center = new Vector3(0f, 1f, 0f);
			box.size = new Vector3(1f, 2f, 1f);
		}

		/// <summary>
		/// The graveyard gimmick's screen (UIGimmickGraveyard): the flame text, the sparks of both hands, the effect and
		/// the black frame, the white flash (its clip played on real time), both hands' anchors and flame meters (the
		/// flame button, tank and gauge), and the white and flame-scope sprites.
		/// </summary>
		private static void BuildGraveyard(GameObject root)
		{
			Placeholders.Build(root, "FlameText", "SparkL", "SparkR", "Effect", "BlackFlame", "WhiteEffect:NonTimeScaleAnim", "White:UISprite",
				"Scoop_main_Flame:UISprite");
			Placeholders.Clips(Placeholders.Child(root, "WhiteEffect"), 1f, "WhiteEffect");
			UIGimmickGraveyard graveyard = root.AddComponent<UIGimmickGraveyard>();
			Placeholders.WireAll(graveyard, root, "m_FlameTextObj:FlameText", "m_SparkObjL:SparkL", "m_SparkObjR:SparkR", "m_EffectObj:Effect",
				"m_BlackFlame:BlackFlame", "m_WhiteEffect:WhiteEffect", "m_UISpriteWhite:White", "m_UISpriteScoopF:Scoop_main_Flame");
			foreach (string side in new[] { "L", "R" })
			{
				Placeholders.Build(root, "Anchor" + side + ":UIAnchor", "Anchor" + side + "/FlameMeter:UIFlameMeter", "Anchor" + side + "/FlameMeter/Button_Shoot_Flame",
					"Anchor" + side + "/FlameMeter/Tank:UISprite", "Anchor" + side + "/FlameMeter/Gauge:UISlicedSprite");
				GameObject meter = root.transform.FindChild("Anchor" + side + "/FlameMeter").gameObject;
				Placeholders.WireAll(meter.GetComponent<UIFlameMeter>(), meter, "m_Button_Flame:Button_Shoot_Flame", "m_UISprite_Tank:Tank",
					"m_UISlicedSprite_Gauge:Gauge");
				Placeholders.WireAll(graveyard, root, "m_Anchor" + side + ":Anchor" + side, "m_UIFlameMeter" + side + ":Anchor" + side + "/FlameMeter");
			}
		}

		/// <summary>
		/// The fever effect: "Effect" (HuntFeverEffect, the object it ends) with its animator and anchor, its loop (from 0.5 to 0.9
		/// of its state) and the skip button "Effect/Button_Skip".
		/// </summary>
		private static void BuildFeverEffect(GameObject root)
		{
			Placeholders.Build(root, "Effect:Animator,UIAnchor");
			GameObject effectGo = Placeholders.Child(root, "Effect");
			HuntFeverEffect effect = effectGo.AddComponent<HuntFeverEffect>();
			Placeholders.Wire(effect, "m_AllAnimator", new[] { effectGo.GetComponent<Animator>() });
			Placeholders.Wire(effect, "m_Anchor", new[] { effectGo.GetComponent<UIAnchor>() });
			Placeholders.Wire(effect, "m_LoopStart", 0.5f);
			Placeholders.Wire(effect, "m_LoopEnd", 0.9f);
			Placeholders.Wire(effect, "m_SoundTime", 0.3f);
			Placeholders.Button(effectGo, "Button_Skip", effectGo, "SkipDirection");
		}

		private static void BuildHunt()
		{
			GameObject ground = SceneTable.Root("MAP_BASE");
			ground.transform.position = new Vector3(0f, HuntDefine.ENEMY_EMMITER_POS_Y, 0f);

			GameObject ui = BuildScreen();
			BuildEffects();

			GameObject hunt = new GameObject("Hunt");
			hunt.SetActive(false);
			GameObject camera = Placeholders.Child(hunt, "First Person Controller/Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			Placeholders.Child(camera, "BulletShotPos").transform.localPosition = new Vector3(0f, -0.2f, 1f);
			Placeholders.Child(camera, "FlameShotPos").transform.localPosition = new Vector3(0f, -0.2f, 1f);
			camera.transform.parent.position = new Vector3(0f, HuntDefine.ENEMY_EMMITER_POS_Y + EYE_HEIGHT, 0f);

			UIMng uiMng = ui.GetComponent<UIMng>();
			GimmickEmitter gimmickEmitter = Placeholders.Child(hunt, "GimmickEmitter").AddComponent<GimmickEmitter>();
			// The place where a stage gimmick comes (relief goods land, the pitcher stands): on the ground ahead, in the sight.
			Placeholders.Child(hunt, "GimmickEmitter/Pos").transform.position = new Vector3(0f, HuntDefine.ENEMY_EMMITER_POS_Y, 16f);
			HEnemyEmitter enemyEmitter = Placeholders.Child(hunt, "EnemyEmitter").AddComponent<HEnemyEmitter>();
			UIGimmickMng uiGimmickMng = Placeholders.Child(hunt, "UIGimmickMng").AddComponent<UIGimmickMng>();
			Placeholders.Wire(enemyEmitter, "m_UIMng", uiMng);
			Placeholders.Wire(enemyEmitter, "m_UIGimmickMng", uiGimmickMng);
			Placeholders.Wire(enemyEmitter, "m_GimmickEmitter", gimmickEmitter);
			enemyEmitter.HP_GAUGE = Placeholders.Asset("HPGauge", ":UIHPGauge", "Bar:UISprite", "Bonus");
			enemyEmitter.HP_GAUGE_PARENT = ui.transform.FindChild(PANEL + "HPGauge").gameObject;
			enemyEmitter.HIT_EFFECT_NORMAL = Placeholders.Asset("Hit_Normal");
			enemyEmitter.HIT_EFFECT_CRITICAL = Placeholders.Asset("Hit_Critical");
			enemyEmitter.SMOKE_EFFECT = Placeholders.Asset("Smoke");
			Placeholders.Wire(uiGimmickMng, "m_EnemyEmitter", enemyEmitter);
			Placeholders.Wire(uiGimmickMng, "m_GimmickEmmiter", gimmickEmitter);

			SceneHunt scene = hunt.AddComponent<SceneHunt>();
			Placeholders.Wire(scene, "m_UIMng", uiMng);
			Placeholders.Wire(scene, "m_MainCamera", camera.GetComponent<Camera>());
			Placeholders.Wire(scene, "m_UiCamera", ui.transform.FindChild("UICamera").GetComponent<Camera>());
			Placeholders.Wire(scene, "m_EnemyEmitter", enemyEmitter);
			Placeholders.Wire(scene, "m_GimmickEmitter", gimmickEmitter);
			Placeholders.Wire(scene, "m_UIGimmickMng", uiGimmickMng);
			hunt.SetActive(true);
		}

		/// <summary>
		/// "UIHunt": UIMng and its parts under "UICamera/Anchor/Panel". "UI_Main" holds what is shown while the hunt is
		/// played (bullets, the shoot buttons, timer, count); the directions and the time-up mark start hidden.
		/// </summary>
		private static GameObject BuildScreen()
		{
			GameObject ui = SceneTable.Root("UIHunt", typeof(UIRoot));
			ui.SetActive(false);
			Placeholders.Build(ui, "UICamera:Camera,UICamera", "UICamera/Anchor:UIAnchor", "UICamera/Anchor/Panel:UIPanel");
			ui.transform.FindChild("UICamera").GetComponent<Camera>().orthographic = true;
			Placeholders.Build(ui, PANEL + "UI_Main:UIBulletMng", PANEL + "UI_Main/Scoop_main:UISprite", PANEL + "UI_Main/Reloading:UISlicedSprite",
				PANEL + "UI_Main/Rifle:UIRifle", PANEL + "UI_Main/ShotEffect:TweenScale",
				PANEL + "UI_Main/Timer:UIHuntTimer", PANEL + "UI_Main/Timer/Sec:UILabel", PANEL + "UI_Main/Timer/MSec:UILabel",
				PANEL + "UI_Main/EnemyCount:UIEnemyCount", PANEL + "UI_Main/EnemyCount/Label:UILabel",
				PANEL + "Sight:UITarget", PANEL + "Hit:UIHit", PANEL + "Flush:UIFlush", PANEL + "Flush/Sprite:UISprite",
				PANEL + "Black:UIBlack", PANEL + "Black/Sprite:UISprite", PANEL + "Red:UIRed", PANEL + "PanelTouch:UIPanelTouch,BoxCollider",
				PANEL + "Tutorial:UIHuntTutorial", PANEL + "CardGet:UICardGet", PANEL + "HPGauge");
			GameObject main = ui.transform.FindChild(PANEL + "UI_Main").gameObject;
			UIBulletMng bullets = main.GetComponent<UIBulletMng>();
			Placeholders.WireAll(bullets, main, "m_UISprite_Scoop_main:Scoop_main", "m_UISlicedSprite_Reloading:Reloading", "m_Rifle:Rifle",
				"m_ShotEffectObj:ShotEffect");
			foreach (string side in new[] { "L", "R" })
			{
				GameObject row = Placeholders.Child(main, "Bullet" + side);
				UISprite[] sprites = new UISprite[5];
				for (int i = 0; i < sprites.Length; i++)
				{
					sprites[i] = Placeholders.Child(row, "Bullet" + (i + 1)).AddComponent<UISprite>();
				}
				UIBullet bullet = row.AddComponent<UIBullet>();
				Placeholders.Wire(bullet, "m_UISprite_Bullet", sprites);
				Placeholders.Wire(bullet, "m_DebugBulletCollider", Placeholders.Child(row, "Debug").AddComponent<BoxCollider>());
				Placeholders.Wire(bullets, "m_UIBullet" + side, bullet);
				GameObject button = Placeholders.Child(main, "Anchor" + side + "/Button_Shoot");
				button.AddComponent<UIImageButton>();
				UIHuntButton shoot = button.AddComponent<UIHuntButton>();
				Placeholders.Wire(shoot, "m_UISlicedSprite_Btn", Placeholders.Child(button, "Background").AddComponent<UISlicedSprite>());
				Placeholders.Wire(bullets, "m_Button" + side, shoot);
			}
			GameObject panel = ui.transform.FindChild(PANEL.TrimEnd('/')).gameObject;
			GameObject[] marks = new GameObject[3];
			string[] markNames = { "Hit", "Miss", "10SecUp" };
			for (int i = 0; i < marks.Length; i++)
			{
				marks[i] = Placeholders.Child(panel, "Hit/" + markNames[i]);
				marks[i].SetActive(false);
			}
			Placeholders.Wire(panel.transform.FindChild("Hit").GetComponent<UIHit>(), "_Disp", marks);
			Placeholders.WireAll(main.transform.FindChild("Timer").GetComponent<UIHuntTimer>(), main, "_LabelSec:Timer/Sec", "_LabelMSec:Timer/MSec");
			Placeholders.WireAll(main.transform.FindChild("EnemyCount").GetComponent<UIEnemyCount>(), main, "_Label:EnemyCount/Label");
			foreach (string direction in new[] { "GameStart", "HuntResult", "BossAppTxt" })
			{
				Placeholders.Child(panel, direction).AddComponent<UIHuntDirection>();
				panel.transform.FindChild(direction).gameObject.SetActive(false);
			}
			// The touch panel takes touches only while the code makes it valid (the hunt's "touch to start").
			panel.transform.FindChild("PanelTouch").GetComponent<Collider>().enabled = false;
			GameObject timeUp = Placeholders.Child(panel, "TimeUp");
			UIMng uiMng = ui.AddComponent<UIMng>();
			Placeholders.Wire(uiMng, "m_GameDisp", main);
			Placeholders.Wire(uiMng, "m_TimeUp", timeUp);
			ui.SetActive(true);
			return ui;
		}

		/// <summary>
		/// "UIEffect": its 2D camera (the card-get texts of each rank with their two "Take 001n" clips, and the particle)
		/// and its 3D camera (the turning card, "CardParent/Card" with its clips and meshes, and the glow of each rank).
		/// </summary>
		private static void BuildEffects()
		{
			GameObject effect = SceneTable.Root("UIEffect");
			Placeholders.Build(effect, "2DCamera:Camera", "3DCamera:Camera", "2DCamera/CardGet/Particle/N_cardget_loop",
				"3DCamera/CardGet/CardParent/Card/TexCard:MeshRenderer", "3DCamera/CardGet/CardParent/Card/WhiteCard:MeshRenderer",
				"3DCamera/CardGet/CardParent/Card/m_text_NEW:MeshRenderer", "3DCamera/CardGet/CardParent/Card/GearBase");
			Placeholders.Clips(Placeholders.Child(effect, "3DCamera/CardGet/CardParent/Card"), 1f, "CardGet2", "CardGet2_Gear");
			foreach (string rank in new[] { "N", "R", "S", "U" })
			{
				Placeholders.Clips(Placeholders.Child(effect, "2DCamera/CardGet/Text_" + rank + "/" + rank + "_CardGet"), 1f, "Take 0010", "Take 0011");
				Placeholders.Child(effect, "3DCamera/CardGet/Glow_" + rank + "/" + rank + "_CardGet_Glow");
			}
		}
	}
}
