// Scene table of 003_ZALDENEX's coin shop: "Pay" (the coin shop that the header's pay button and ScenePay.GoToScenePay lead to),
// and the header's recovery window.
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The coin shop, holding only what its scripts look up: "Root2D" (UIRoot, its UI camera, and "Screen_Pay" with the coin
	/// count, the character's slide-in, the coin list grid, the balance panel it hides and the bonus event labels it shows
	/// or hides) and the ScenePay object. Placeholder prefabs: a row of the coin list, the age popup and the attention popup
	/// (the purchase confirmation of a player under twenty), and the header's recovery window (buy and use a medicine).
	/// </summary>
	internal static class Scenes003Shop
	{
		[ModuleInitializer]
		internal static void Register()
		{
			SceneTable.Register("Pay", BuildPay);
			Placeholders.Register("Pay/ListItem_Coin", root =>
			{
				Placeholders.Build(root, "Label_Name:UILabel", "Label_En:UILabel", "Label_CoinBonus:UILabel", "Label_OmakeSub:UILabel",
					"Button_Buy:UIButtonMessage,UIButton");
				ListItem_PayCoin item = root.AddComponent<ListItem_PayCoin>();
				Placeholders.Wire(item, "m_Label_Name", Placeholders.Find<UILabel>(root, "Label_Name"));
				Placeholders.Wire(item, "m_Label_En", Placeholders.Find<UILabel>(root, "Label_En"));
				Placeholders.Wire(item, "m_LabelCoinBonus", Placeholders.Find<UILabel>(root, "Label_CoinBonus"));
				Placeholders.Wire(item, "Label_OmakeSub", Placeholders.Find<UILabel>(root, "Label_OmakeSub"));
			});
			Placeholders.Register("Pay/UIPopUpAge", root =>
			{
				Placeholders.Child(root, "Root");
				Placeholders.Button(root, "Root/Button_16_19", root, "DidTap16_19");
				Placeholders.Button(root, "Root/Button_20More", root, "DidTap20More");
				root.AddComponent<UIPopUpAge>();
			});
			Placeholders.Register("Common/UI/UIRecover", root =>
			{
				Placeholders.Build(root, "UIRoot/scale/Button_Buy/Item_Dummy:UISprite", "UIRoot/scale/Button_Use/Item_Dummy:UISprite",
					"UIRoot/scale/Button_Use/Label:UILabel");
				Placeholders.Button(root, "UIRoot/scale/Button_Buy", root, "DidTapBuy");
				Placeholders.Button(root, "UIRoot/scale/Button_Use", root, "DidTapUse");
				Placeholders.Button(root, "UIRoot/scale/Button_close", root, "DidTapClose");
			});
			Placeholders.Register("Pay/UIPopUpAttention", root =>
			{
				Placeholders.Child(root, "Root");
				Placeholders.Button(root, "Root/Button_Yes", root, "DidTapYes");
				Placeholders.Button(root, "Root/Button_No", root, "DidTapNo");
				root.AddComponent<UIPopUpAttention>();
			});
		}

		/// <summary>"Pay": "Root2D" with its camera and "Screen_Pay" (Screen_Pay and its parts), and the ScenePay object.</summary>
		private static void BuildPay()
		{
			GameObject ui = SceneTable.Root("Root2D", typeof(UIRoot));
			Placeholders.Build(ui, "Camera:Camera,UICamera", "Screen_Pay/MoneyNum/Label_coin:UILabel", "Screen_Pay/MoneyBalance",
				"Screen_Pay/Chara_Anchor/chara01:TweenPosition", "Screen_Pay/CoinVendor/List_Coin/Grid:UIGrid",
				"Screen_Pay/CoinBonus/Label_CoinBonus:UILabel", "Screen_Pay/CoinBonus/Label_CoinBonusCount:UILabel",
				"Screen_Pay/CoinBonus/Label_CoinBonusLeftTime:UILabel", "Screen_Pay/CoinBonus/OtokuTextBG", "Screen_Pay/CoinEvent");
			GameObject screen = ui.transform.FindChild("Screen_Pay").gameObject;
			Screen_Pay view = screen.AddComponent<Screen_Pay>();
			Placeholders.Wire(view, "m_LabelCoinBonus", Placeholders.Find<UILabel>(screen, "CoinBonus/Label_CoinBonus"));
			Placeholders.Wire(view, "m_LabelCoinBonusCount", Placeholders.Find<UILabel>(screen, "CoinBonus/Label_CoinBonusCount"));
			Placeholders.Wire(view, "m_LabelCoinBonusLeftTime", Placeholders.Find<UILabel>(screen, "CoinBonus/Label_CoinBonusLeftTime"));
			Placeholders.Wire(view, "m_OtokuTextBG", screen.transform.FindChild("CoinBonus/OtokuTextBG").gameObject);
			Placeholders.Wire(view, "m_CoinEventObject", screen.transform.FindChild("CoinEvent").gameObject);
			Placeholders.Wire(view, "m_CharaAnchorObject", screen.transform.FindChild("Chara_Anchor").gameObject);

			GameObject scene = new GameObject("ScenePay");
			scene.SetActive(false);
			scene.AddComponent<ScenePay>().INFO_BAR = Placeholders.Load("Scene/InfoBar");
			scene.SetActive(true);
		}
	}
}
