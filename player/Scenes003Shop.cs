// Scene table of 003_ZALDENEX's coin shop: "Pay" (the coin shop that the header's pay button and ScenePay.GoToScenePay lead to),
// and the header's recovery window.
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The coin shop, holding only what its scripts look up: "Root2D" (UIRoot, its UI camera, and "Screen_Pay" with the coin
	/// count, the character's slide-in, the coin list grid, the balance panel it hides and the bonus event labels and panel it
	/// shows or hides) and the ScenePay object. Placeholder prefabs: a row of the coin list, the age popup, the attention popup
	/// (the purchase confirmation of a player under twenty), the bonus item event's list and its rows, and the header's
	/// recovery window (buy and use a medicine).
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
				Placeholders.WireAll(root.AddComponent<ListItem_PayCoin>(), root, "m_Label_Name:Label_Name", "m_Label_En:Label_En",
					"m_LabelCoinBonus:Label_CoinBonus", "Label_OmakeSub:Label_OmakeSub");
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
			// The bonus item event's list (UIPayItemEventList: the opening window, the event's title, the present box note, the
			// rows' parent and the close button) and one bonus of it (UIPayItemEventListPanel: its number, name, count, icons and
			// issued mark).
			Placeholders.Register("Pay/UIPopUpCoinEventItem", root =>
			{
				const string WINDOW = "Root/PopUP_CoinItem/";
				Placeholders.Build(root, WINDOW + "Label_Title:UILabel", WINDOW + "Label_PresentBox:UILabel", WINDOW + "List");
				Placeholders.Buttons(root, root, WINDOW + "Button_Close:onClose");
				UIPayItemEventList list = root.AddComponent<UIPayItemEventList>();
				Placeholders.Wire(list, "m_dialogAction", root.AddComponent<Dialog_DispAction>());
				Placeholders.WireAll(list, root, "m_ListRootObject:" + WINDOW + "List", "m_LabelEventTitle:" + WINDOW + "Label_Title",
					"m_PresentBox:" + WINDOW + "Label_PresentBox");
			});
			Placeholders.Register("Pay/CoinItem_List", root =>
			{
				Placeholders.Build(root, "Issued", "Label_Number:UILabel", "Label_ItemNumber:UILabel", "Label_ItemName:UILabel",
					"Item_Dummy:UISprite", "Card_Dummy:UISprite");
				Placeholders.WireAll(root.AddComponent<UIPayItemEventListPanel>(), root, "m_issuedObject:Issued", "m_LabelNumber:Label_Number",
					"m_LabelItemNumber:Label_ItemNumber", "m_LabelItemName:Label_ItemName", "Item_Dummy:Item_Dummy", "Card_Dummy:Card_Dummy");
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
			// The bonus item event's panel: its next bonus (texts, name, count, icons), the issued mark, the time left and the
			// info button that lists the bonuses.
			GameObject coinEvent = Placeholders.Child(screen, "CoinEvent");
			Placeholders.Build(coinEvent, "Issued", "TextBG1", "TextBG2", "Label_NextText:UILabel", "Label_NextCoinNum:UILabel", "Label_LeftTime:UILabel",
				"Label_ItemName:UILabel", "Label_ItemNum:UILabel", "Item_Dummy:UISprite", "Card_Dummy:UISprite");
			Placeholders.Buttons(coinEvent, coinEvent, "Button_Info:OnTapInfoButton");
			Placeholders.WireAll(coinEvent.AddComponent<UIPayItemEvent>(), coinEvent, "m_IssuedItemObject:Issued", "m_textBG1:TextBG1",
				"m_textBG2:TextBG2", "m_LabelNextText:Label_NextText", "m_LabelNextCoinNum:Label_NextCoinNum", "m_LabelLeftTime:Label_LeftTime",
				"m_LabelItameName:Label_ItemName", "m_LabelItameNum:Label_ItemNum", "Item_Dummy:Item_Dummy", "Card_Dummy:Card_Dummy");
			Placeholders.WireAll(screen.AddComponent<Screen_Pay>(), screen, "m_LabelCoinBonus:CoinBonus/Label_CoinBonus",
				"m_LabelCoinBonusCount:CoinBonus/Label_CoinBonusCount", "m_LabelCoinBonusLeftTime:CoinBonus/Label_CoinBonusLeftTime",
				"m_OtokuTextBG:CoinBonus/OtokuTextBG", "m_CoinEventObject:CoinEvent", "m_CharaAnchorObject:Chara_Anchor", "m_UIPayItemEvent:CoinEvent");

			GameObject scene = new GameObject("ScenePay");
			scene.SetActive(false);
			scene.AddComponent<ScenePay>().INFO_BAR = Placeholders.Load("Scene/InfoBar");
			scene.SetActive(true);
		}
	}
}
