// Placeholder prefabs of 003_ZALDENEX's multiplay hunt and result: the parts the MultiPlay scene instantiates once the hunt
// starts (the hunt scene, the player's guns and sight, the member, timer, wave and reward displays, the jingles, the enemies)
// and the result scene.
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The multiplay hunt's and result's placeholder prefabs, holding only what their scripts look up. "MultiHunt/Hunt/SceneMultiHunt":
	/// the SceneMultiHunt object with its view, stage and the lag simulation object it destroys.
	/// </summary>
	internal static class Scenes003MultiHunt
	{
		private const string MH = "MultiHunt/";
		private const string HUNT = "MultiHunt/Hunt/";
		private const string JINGLE = "MultiHunt/Hunt/Jingle/";
		private const string RESULT = "MultiHunt/Result/";

		[ModuleInitializer]
		internal static void Register()
		{
			Placeholders.Register(HUNT + "SceneMultiHunt", root =>
			{
				Placeholders.Build(root, "LagSimulation:PhotonLagSimulationGui");
				SceneMultiHuntView view = root.AddComponent<SceneMultiHuntView>();
				MHStageCtrl stage = root.AddComponent<MHStageCtrl>();
				SceneMultiHunt hunt = root.AddComponent<SceneMultiHunt>();
				Placeholders.Wire(hunt, "_View", view);
				Placeholders.Wire(hunt, "_StageCtrl", stage);
				Placeholders.Wire(hunt, "m_PhotonLagSimulation", Placeholders.Find<PhotonLagSimulationGui>(root, "LagSimulation"));
			});
			// The player: its 3D camera (the aim; the sight ray goes along its forward), a metre up and four back from the map's
			// centre, looking down the map, and its 2D (UI) camera.
			Placeholders.Register(MH + "Player", root =>
			{
				Placeholders.Build(root, "Camera3D:Camera", "Camera2D:Camera,UICamera");
				root.transform.FindChild("Camera3D").localPosition = new Vector3(0f, 1f, -4f);
				MHPlayerView view = root.AddComponent<MHPlayerView>();
				Placeholders.WireAll(view, root, "_3dCamera:Camera3D", "_2dCamera:Camera2D");
				Placeholders.Wire(root.AddComponent<MHPlayerCtrl>(), "m_View", view);
			});
			// The gun: a left- and a right-handed view, each with the shoot button (pressed: one shot a stroke, as its model
			// says: 10 rounds, one shot a stroke), the reload button and the ammunition labels.
			Placeholders.Register(MH + "UIMH_Shooter", root =>
			{
				Placeholders.Build(root, ":UIAnchor");
				UIMHShooterCtrl ctrl = root.AddComponent<UIMHShooterCtrl>();
				foreach (string side in new[] { "L", "R" })
				{
					Placeholders.Build(root, side + ":UIPanel", side + "/Ammo/Rest:UILabel", side + "/Ammo/Max:UILabel", side + "/Cover",
						side + "/Shooter", side + "/Reload", side + "/Reload/Progress:UISprite");
					GameObject go = root.transform.FindChild(side).gameObject;
					UIButton shoot = Placeholders.Button(go, "Button_Shoot", root, "OnPressShoot");
					shoot.GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnPress;
					shoot.gameObject.AddComponent<UISlicedSprite>();
					UIButton reload = Placeholders.Button(go, "Button_Reload", root, "OnReload");
					reload.gameObject.AddComponent<UISprite>();
					UIMHShooterView view = go.AddComponent<UIMHShooterView>();
					object ammo = Placeholders.New(view, "_Ammo");
					Placeholders.WireAll(ammo, go, "_restAMMO:Ammo/Rest", "_maxAMMO:Ammo/Max");
					Placeholders.Wire(view, "_Ammo", ammo);
					Placeholders.WireAll(view, go, "_btnMsgReload:Button_Reload", "_btnMsgShooterPress:Button_Shoot", "_ObjectBtnCover:Cover",
						"_spriteShooter:Button_Shoot", "_spriteReload:Button_Reload", "_ShooterObject:Shooter", "_ReloadObject:Reload",
						"_ProgressValue:Reload/Progress");
					Placeholders.Wire(ctrl, "_View" + side, view);
				}
				UIMHShooterModel model = new UIMHShooterModel();
				object ammoData = Placeholders.New(model, "_AmmoData");
				Placeholders.Wire(ammoData, "_MaxAmmo", 10);
				Placeholders.Wire(model, "_AmmoData", ammoData);
				object coolTime = Placeholders.New(model, "_CoolTime");
				Placeholders.Wire(coolTime, "_ShotPerStroke", 1);
				Placeholders.Wire(coolTime, "_Interval", 0.1f);
				Placeholders.Wire(coolTime, "_CoolTime", 0.2f);
				Placeholders.Wire(model, "_CoolTime", coolTime);
				Placeholders.Wire(ctrl, "_Model", model);
			});
			// The player's sight (its name label, the hit and head-shot marks).
			Placeholders.Register(MH + "UIMH_Sight", root =>
			{
				Placeholders.Build(root, ":UIAnchor", "Sight:UIMHPlayerSightView", "Sight/Label_Name:UILabel", "Hit", "HeadShot");
				Placeholders.Wire(Placeholders.Find<UIMHPlayerSightView>(root, "Sight"), "_LabelName", Placeholders.Find<UILabel>(root, "Sight/Label_Name"));
				UIMHPlayerSightCtrl ctrl = root.AddComponent<UIMHPlayerSightCtrl>();
				Placeholders.WireAll(ctrl, root, "_View:Sight", "_ObjectHit:Hit", "_ObjectHeadSht:HeadShot");
			});
			// The members' faces and names (left- and right-handed views of four slots each), the centre the members' sights
			// go under and the chat button.
			Placeholders.Register(MH + "UIMH_Member", root =>
			{
				Placeholders.Build(root, "Center");
				UIMHMemberCtrl ctrl = root.AddComponent<UIMHMemberCtrl>();
				foreach (string side in new[] { "L", "R" })
				{
					Placeholders.Build(root, side + ":UIAnchor");
					GameObject go = root.transform.FindChild(side).gameObject;
					UIMHMemberView view = go.AddComponent<UIMHMemberView>();
					UIMHMember[] members = new UIMHMember[4];
					for (int i = 0; i < members.Length; i++)
					{
						string slot = "Member" + i + "/";
						Placeholders.Build(go, slot + "Icon:UISprite,CharaIconLoadApply", slot + "DeathRankBG", slot + "NameParts:UISprite",
							slot + "Label_Name:UILabel", slot + "NotExist:UISprite", slot + "Disconnect:UISprite", slot + "Chat:TweenScale",
							slot + "Chat/Label:UILabel", slot + "Chat/Balloon", slot + "Chat/Warning", slot + "Flame0", slot + "Flame1",
							slot + "Flame2", slot + "Flame3");
						GameObject member = go.transform.FindChild("Member" + i).gameObject;
						TweenScale close = member.transform.FindChild("Chat").gameObject.AddComponent<TweenScale>();
						members[i] = new UIMHMember();
						Placeholders.WireAll(members[i], member, "_CharaIcon:Icon", "_DeathRankBG:DeathRankBG", "_NameParts:NameParts", "_LabelName:Label_Name",
							"_NotExistSprite:NotExist", "_DisconnectSprite:Disconnect", "_LabelChat:Chat/Label", "_ChatRoot:Chat", "_Tween:Chat",
							"_ChatBalloon:Chat/Balloon", "_WarningChatBalloon:Chat/Warning", "_Flame0:Flame0", "_Flame1:Flame1", "_Flame2:Flame2",
							"_Flame3:Flame3");
						Placeholders.Wire(members[i], "_TweenClose", close);
					}
					Placeholders.Wire(view, "_member", members);
					Placeholders.Wire(view, "_Anchor", go.GetComponent<UIAnchor>());
					Placeholders.Wire(ctrl, "_View" + side, view);
				}
				Placeholders.Wire(ctrl, "_CenterRoot", root.transform.FindChild("Center").gameObject);
				Placeholders.Button(root, "Button_Chat", root, "OnChatButton");
			});
			// A member's sight, made by each client in the room (PhotonNetwork.Instantiate): the sight, its colour and name, the
			// hit marks; its PhotonExtraView carries where the member aims.
			Placeholders.Register("MultiPlay/Target_Member", root =>
			{
				Placeholders.Build(root, ":PhotonView,PhotonExtraView", "Sight:TweenScale", "Sight/Target:UISprite", "Sight/Label_Name:UILabel", "Hit", "HeadShot");
				UIMHMemberSightView sight = root.AddComponent<UIMHMemberSightView>();
				Placeholders.WireAll(sight, root, "_ObjectSight:Sight", "_TweenSight:Sight", "_TargetSprite:Sight/Target", "_LabelName:Sight/Label_Name",
					"_ObjectHit:Hit", "_ObjectHeadSht:HeadShot");
			});
			// The wave number and the wave's progress (left- and right-handed views).
			Placeholders.Register(MH + "UIMH_Wave", root =>
			{
				UIMHWaveCtrl ctrl = root.AddComponent<UIMHWaveCtrl>();
				foreach (string side in new[] { "L", "R" })
				{
					Placeholders.Build(root, side + ":UIPanel,UIAnchor,TweenPosition", side + "/Label_Wave:UILabel", side + "/Label_MaxWave:UILabel",
						side + "/IconFlash", side + "/DispPosition", side + "/HidePosition", side + "/Progress:UISlider");
					GameObject go = root.transform.FindChild(side).gameObject;
					UIMHWaveView view = go.AddComponent<UIMHWaveView>();
					Placeholders.WireAll(view, go, "_Anchor:", "_WAVENum:Label_Wave", "_maxWAVE:Label_MaxWave", "_ObjIconFlash:IconFlash",
						"m_DispPosition:DispPosition", "m_HidePosition:HidePosition", "_HideTween:", "m_SliderProgress:Progress");
					Placeholders.Wire(ctrl, "_View" + side, view);
				}
			});
			// The treasure boxes got, by grade (left- and right-handed views).
			Placeholders.Register(MH + "UIMH_Reward", root =>
			{
				UIMHRewardCtrl ctrl = root.AddComponent<UIMHRewardCtrl>();
				foreach (string side in new[] { "L", "R" })
				{
					Placeholders.Build(root, side + ":UIPanel,UIAnchor", side + "/Label_High:UILabel", side + "/Label_Middle:UILabel", side + "/Label_Low:UILabel",
						side + "/BoxHigh", side + "/BoxMiddle", side + "/BoxLow");
					GameObject go = root.transform.FindChild(side).gameObject;
					UIMHRewardView view = go.AddComponent<UIMHRewardView>();
					Placeholders.WireAll(view, go, "_Anchor:", "_LabelBoxNumHigh:Label_High", "_LabelBoxNumMiddle:Label_Middle", "_LabelBoxNumLow:Label_Low",
						"_ObjectBoxHighPosition:BoxHigh", "_ObjectBoxMiddlePosition:BoxMiddle", "_ObjectBoxLowPosition:BoxLow");
					Placeholders.Wire(ctrl, "_View" + side, view);
				}
			});
			// The screen effects: the red damage overlay (the jingles come on their own).
			Placeholders.Register(MH + "UIMH_ViewEffect", root =>
			{
				Placeholders.Build(root, "View:UIMHViewEffectView", "View/Damage:UIRed");
				UIMHViewEffectView view = Placeholders.Find<UIMHViewEffectView>(root, "View");
				Placeholders.Wire(view, "_DamageEffect", Placeholders.Find<UIRed>(root, "View/Damage"));
				Placeholders.Wire(root.AddComponent<UIMHViewEffectCtrl>(), "_View", view);
			});
			// The jingles: an animator whose states (a second each) the scripts step through, the loading markers, and the
			// wave jingle's digits (waves 2 to 9).
			Placeholders.Register(JINGLE + "MultiHunt_Start", root => Jingle<MHJingleStart>(root, "m_ObjectLoadingMarker", "m_ObjectLoadingMarkerEng"));
			Placeholders.Register(JINGLE + "MultiHunt_Complate", root => Jingle<MHJingleComplate>(root, "m_ObjectLoadingMarker", "m_ObjectLoadingMarkerEng"));
			Placeholders.Register(JINGLE + "MultiHunt_Failed", root => Jingle<MHJingleFailed>(root, "m_ObjectLoadMrk", "m_ObjectLoadMrkEng"));
			Placeholders.Register(JINGLE + "MultiHunt_WAVE", root =>
			{
				MHJingleWave wave = Jingle<MHJingleWave>(root, "m_ObjectLoadingMarker", "m_ObjectLoadingMarkerEng");
				GameObject[] high = new GameObject[8];
				GameObject[] low = new GameObject[8];
				for (int i = 0; i < high.Length; i++)
				{
					high[i] = Placeholders.Child(root, "High/" + (i + 2));
					low[i] = Placeholders.Child(root, "Low/" + (i + 2));
				}
				Placeholders.Wire(wave, "m_NumbersHigh", high);
				Placeholders.Wire(wave, "m_NumbersLow", low);
			});
			// The enemies' HP gauges: their root and one gauge (a slider) each enemy.
			Placeholders.Register(MH + "UIMH_Gauge", ":UIMHGaugeCtrl");
			Placeholders.Register(MH + "UIMH_EnemyGauge", ":UISlider");
			// What the stage and the shots put in the world: the hit marks, the enemy's shadow, a missed shot's line, the head-shot
			// mark.
			Placeholders.Register(MH + "Hit");
			Placeholders.Register(MH + "Hit_Effect");
			Placeholders.Register(MH + "EnemyShadow");
			Placeholders.Register(MH + "ShootLine");
			Placeholders.Register(MH + "HeadShot");
			Placeholders.Register(RESULT + "UI_MultiHuntResult", BuildResult);
			// One reward of the result: its back and front (opened), the rarity frames (None, Low, Middle, High, Item), the line
			// frames, its name and quantity.
			Placeholders.Register(RESULT + "UIMHR_RewardItem", root =>
			{
				Placeholders.Build(root, "Back", "Front", "Front/Label_Name:UILabel", "Front/Label_Quantity:UILabel", "Front:TweenScale");
				UIMHRRewardItemParts item = root.AddComponent<UIMHRRewardItemParts>();
				Placeholders.WireAll(item, root, "m_Back:Back", "m_Front:Front", "m_LabelName:Front/Label_Name", "m_LabelQuantity:Front/Label_Quantity", "m_TweenOpen:Front");
				string[] frames = { "None", "Low", "Middle", "High", "Item" };
				Placeholders.Wire(item, "m_BackFrame", System.Array.ConvertAll(frames, name => Placeholders.Child(root, "Back/Frame_" + name)));
				Placeholders.Wire(item, "m_LineFrame", new[] { Placeholders.Child(root, "Line0"), Placeholders.Child(root, "Line1") });
			});
			// The enemy (silhouette 1) of the server's model pack: its animation, the effect point, the shadow's anchor, and its
			// body and head, each a collider (regions 1 and 2) a metre apart.
			Placeholders.Register("men01.prefab", root =>
			{
				Placeholders.Build(root, ":Animation", "effect_point", "kage", "body1:BoxCollider", "head2:BoxCollider");
				root.transform.FindChild("body1").localPosition = new Vector3(0f, 1f, 0f);
				root.transform.FindChild("head2").localPosition = new Vector3(0f, 2f, 0f);
			});
			// A treasure box dropped by an enemy, flying to the reward display (a tween of a second that ends it), one for each
			// grade, and the box arriving there.
			foreach (string grade in new[] { "Gold", "Silver", "Bronze" })
			{
				Placeholders.Register(HUNT + "Tresure/Direction_Treasure_" + grade, root => Tweened<UIMHTresure>(root));
			}
			Placeholders.Register(HUNT + "Tresure/Icon_Box_Direction", root => Tweened<UIMHGetTresureInReward>(root));
			// The hunt's time (its slider, the labels MCView finds by name, the damage bar and digits, the hide positions).
			Placeholders.Register(MH + "UIMH_Timer", root =>
			{
				Placeholders.Build(root, ":UIAnchor", "View:TweenPosition", "View/Slider:UISlider", "View/Text_Time:UILabel", "View/Text_Time_s:UILabel",
					"View/DamageBar:UIFilledSprite", "View/DamageDigit:TweenPosition,TweenAlpha", "View/DamageDigit/Text_DamageTime:UILabel",
					"View/DispPosition", "View/HidePosition");
				GameObject view = root.transform.FindChild("View").gameObject;
				UIMHTimerView timer = view.AddComponent<UIMHTimerView>();
				Placeholders.WireAll(timer, view, "_TimeProgSlider:Slider", "_damageBarObj:DamageBar", "_damageDigitObj:DamageDigit", "m_DispPosition:DispPosition",
					"m_HidePosition:HidePosition", "_HideTween:");
				UIMHTimerCtrl ctrl = root.AddComponent<UIMHTimerCtrl>();
				Placeholders.WireAll(ctrl, root, "_Anchor:", "_View:View");
			});
		}

		/// <summary>
		/// The result: "Common" (the next and skip buttons, the result animations), "ButtleResult" (the operation's name, the clear
		/// time, shots, hit rate and head shots sliding in, the last telling the result onTweenEnd; new record and failed marks)
		/// and "RewardResult" (the reward grids of the leader, the leader's clear, everyone's clear and the drops; the leader's and
		/// members' captions; the drop scroll bar; the view sliding in).
		/// </summary>
		private static void BuildResult(GameObject root)
		{
			Placeholders.Build(root, "Common:UIAnchor", "Common/AnimResultLine:Animation", "Common/AnimLabelResult:Animation");
			GameObject commonGo = root.transform.FindChild("Common").gameObject;
			UIMHRCommon common = commonGo.AddComponent<UIMHRCommon>();
			Placeholders.WireAll(common, commonGo, "m_Anchor:", "m_AnimResultLine:AnimResultLine", "m_AnimLabelResult:AnimLabelResult");
			Placeholders.Wire(common, "m_ButtonNext", Placeholders.Button(commonGo, "Button_Next", commonGo, "onButtonNext").gameObject);
			Placeholders.Wire(common, "m_ButtonMsgAllView", Placeholders.Button(commonGo, "Button_Skip", commonGo, "onSkipDirection").gameObject);

			string[] labels = { "MissionName", "ClearTime", "ShootCount", "HitRate", "HeadShot", "HeadShotHit", "HeadShotHits" };
			Placeholders.Build(root, "ButtleResult:UIAnchor", "ButtleResult/Result", "ButtleResult/Result/NewRecord:UISprite,TweenAlpha,TweenScale",
				"ButtleResult/Result/Failed:UISprite,TweenAlpha");
			GameObject battleGo = root.transform.FindChild("ButtleResult").gameObject;
			foreach (string label in labels)
			{
				Placeholders.Build(battleGo, "Result/Label_" + label + ":UILabel" + (label.StartsWith("HeadShotHit") ? "" : label == "MissionName" ? ",TweenAlpha" : ",TweenPosition"));
			}
			UIMHRButtleResult battle = battleGo.AddComponent<UIMHRButtleResult>();
			Placeholders.WireAll(battle, battleGo, "m_Anchor:", "m_LableMissionName:Result/Label_MissionName", "m_ObjButtleResult:Result",
				"m_LabelClearTime:Result/Label_ClearTime", "m_LabelShootCount:Result/Label_ShootCount", "m_LabelHitRate:Result/Label_HitRate",
				"m_LabelHeadShot:Result/Label_HeadShot", "m_LabelHeadShotHit:Result/Label_HeadShotHit", "m_LabelHeadShotHits:Result/Label_HeadShotHits",
				"m_TwnAlphaMissionName:Result/Label_MissionName", "m_TwnPosClearTime:Result/Label_ClearTime", "m_TwnPosShootCount:Result/Label_ShootCount",
				"m_TwnPosHitRate:Result/Label_HitRate", "m_TwnPosHeadShot:Result/Label_HeadShot", "m_TwnAlphaNewRecord:Result/NewRecord",
				"m_TwnScaleNewRecord:Result/NewRecord", "m_TwnAlphaFailed:Result/Failed", "m_SpriteNewRecord:Result/NewRecord", "m_SpriteFailed:Result/Failed");
			TweenPosition last = Placeholders.Find<TweenPosition>(battleGo, "Result/Label_HeadShot");
			last.eventReceiver = battleGo;
			last.callWhenFinished = "onTweenEnd";

			Placeholders.Build(root, "RewardResult:UIAnchor,TweenPosition", "RewardResult/HostBasic:UIGrid", "RewardResult/HostSuccess:UIGrid",
				"RewardResult/AllSuccess:UIGrid", "RewardResult/DropList:UIPanel,UIDraggablePanel", "RewardResult/DropList/Drop:UIGrid",
				"RewardResult/ScrollDrop:UIScrollBar", "RewardResult/BaseRewardLeader", "RewardResult/BaseClearRewardLeader",
				"RewardResult/BaseRewardMember", "RewardResult/BaseClearRewardMember", "RewardResult/LeaderOnly", "RewardResult/Tint:UISprite");
			GameObject rewardGo = root.transform.FindChild("RewardResult").gameObject;
			UIMHRRewardResult reward = rewardGo.AddComponent<UIMHRRewardResult>();
			Placeholders.WireAll(reward, rewardGo, "m_Anchor:", "m_GridHostBasic:HostBasic", "m_GridHostSuccess:HostSuccess", "m_GridAllSuccess:AllSuccess",
				"m_GridDrop:DropList/Drop", "m_SpriteBaseRewardLeader:BaseRewardLeader", "m_SpriteBaseClearRewardLeader:BaseClearRewardLeader",
				"m_SpriteBaseRewardMember:BaseRewardMember", "m_SpriteBaseClearRewardMember:BaseClearRewardMember", "m_SpriteLeaderOnly:LeaderOnly",
				"m_ScrollDrop:ScrollDrop", "m_TwnRewardView:");
			Placeholders.Wire(reward, "m_ArrSpriteBaseRewardTint", new[] { Placeholders.Find<UISprite>(rewardGo, "Tint") });

			SceneMultiHuntResult result = root.AddComponent<SceneMultiHuntResult>();
			Placeholders.Wire(result, "m_UIMHRCommon", common);
			Placeholders.Wire(result, "m_UIMHRButtleResult", battle);
			Placeholders.Wire(result, "m_UIMHRRewardResult", reward);
		}

		/// <summary>A script T on the root with a one-second scale tween that tells it OnTweenEnd.</summary>
		private static void Tweened<T>(GameObject root) where T : MonoBehaviour
		{
			root.AddComponent<T>();
			TweenScale tween = root.AddComponent<TweenScale>();
			tween.eventReceiver = root;
			tween.callWhenFinished = "OnTweenEnd";
		}

		/// <summary>A jingle: its script T with the root's animator and the two loading markers.</summary>
		private static T Jingle<T>(GameObject root, string markerField, string englishMarkerField) where T : MonoBehaviour
		{
			Placeholders.Build(root, ":Animator", "LoadingMarker", "LoadingMarkerEng");
			T jingle = root.AddComponent<T>();
			Placeholders.WireAll(jingle, root, "m_Animator:", markerField + ":LoadingMarker", englishMarkerField + ":LoadingMarkerEng");
			return jingle;
		}
	}
}
