using System;
using ZALDENEX.Net;

/// <summary>
/// 道具アイコンのアトラス: sets the icon of a present/reward (a card, a piece of equipment or an
/// item) on a pair of sprites. Items come from the item icon atlas that Init loads; equipment
/// icons are one atlas each (see GetEquipIconName); cards come from the card atlases.
/// </summary>
public class ItemIconAtlas : BaseAtlas
{
	/// <summary>
	/// 装備アイコンの種類.
	/// </summary>
	public enum EType
	{
		eDefault,	//!< 通常アイコン
	}

	// 道具アイコンのアトラス名
	private static readonly string ITEM_ICON_ATLAS_NAME = "At_ItemIcon";

	/// <summary>
	/// Called with the item icon atlas once Init has loaded it.
	/// </summary>
	public Action<UIAtlas> DidLoad { get; set; }

	/// <summary>
	/// Name of an equipment icon: both its atlas (in the item icon pack) and its sprite.
	/// </summary>
	public static string GetEquipIconName(int equipTemplateID)
	{
		return "0x" + equipTemplateID.ToString("x8");
	}

	/// <summary>
	/// Name of an item's sprite in the item icon atlas.
	/// </summary>
	public static string GetItemIconName(int templateID)
	{
		return "0x" + templateID.ToString("x8");
	}

	/// <summary>
	/// Loads the item icon atlas; didLoad is called once it is there.
	/// </summary>
	public void Init(Action didLoad = null)
	{
		Init(ITEM_ICON_ATLAS_NAME, ELoadType.eItemIcon, () =>
		{
			if (didLoad != null)
			{
				didLoad();
			}
			if (DidLoad != null)
			{
				DidLoad(m_Atlas);
			}
		});
	}

	/// <summary>
	/// Releases the atlas and the load callback.
	/// </summary>
	public void Dispose()
	{
		Final();
		DidLoad = null;
	}

	/// <summary>
	/// Sets a sprite of the item icon atlas by name.
	/// </summary>
	public void SetSprite(UISprite target, string spriteName)
	{
		if (target == null)
		{
			return;
		}
		SetSprite(target, m_Atlas, spriteName);
	}

	/// <summary>
	/// Shows the icon of a present: a card on cardSprite, anything else on itemSprite; the
	/// other sprite is hidden. Either sprite may be null.
	/// </summary>
	/// <param name="presentType">ServerDefine.PRESENT_TYPE_*</param>
	public void SetSprite(UISprite itemSprite, UISprite cardSprite, int presentType, int templateID, CardResourceDefine.ESpriteType cardSpriteType = CardResourceDefine.ESpriteType.eIcon)
	{
		if (presentType == (int)ServerDefine.PRESENT_TYPE_CARD)
		{
			SetEnable(itemSprite, false);
			if (cardSprite == null)
			{
				return;
			}
			SetEnable(cardSprite, true);
			ZALDENEXApp.SharedInstance.CardAssets.LoadCardAtlas(cardSpriteType, CardResources.MakeFileName(templateID), cardSprite);
			return;
		}

		SetEnable(cardSprite, false);
		if (itemSprite == null)
		{
			return;
		}
		SetEnable(itemSprite, true);
		if (presentType == (int)ServerDefine.PRESENT_TYPE_EQUIP)
		{
			SetEquipSprite(itemSprite, templateID);
			return;
		}
		SetSprite(itemSprite, m_Atlas, GetItemIconName(templateID));
	}

	/// <summary>
	/// Same as the card sprite type form, for presents shown with an equipment sprite type.
	/// </summary>
	public void SetSprite(UISprite itemSprite, UISprite cardSprite, int presentType, int templateID, EquipDefine.ESpriteType equipSpriteType)
	{
		SetSprite(itemSprite, cardSprite, presentType, templateID);
	}

	/// <summary>
	/// Shows an equipment icon on itemSprite.
	/// </summary>
	public void SetSprite(UISprite itemSprite, UISprite cardSprite, EType type, int equipTemplateID, EquipDefine.ESpriteType equipSpriteType)
	{
		SetSprite(itemSprite, cardSprite, (int)ServerDefine.PRESENT_TYPE_EQUIP, equipTemplateID);
	}

	/// <summary>
	/// Loads the equipment's own atlas and sets its sprite, unless the sprite was given another
	/// icon in the meantime.
	/// </summary>
	private void SetEquipSprite(UISprite target, int equipTemplateID)
	{
		string name = GetEquipIconName(equipTemplateID);
		target.spriteName = name;
		ZALDENEXApp.SharedInstance.ItemIconAssets.LoadAtlas(name, ELoadType.eEquipIcon, (UIAtlas atlas) =>
		{
			if (target != null && target.spriteName == name)
			{
				SetSprite(target, atlas, name);
			}
		});
	}
}
