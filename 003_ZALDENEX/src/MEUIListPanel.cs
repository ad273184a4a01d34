/*
 * Builds and runs one row of the medal exchange list. Init fills the labels, sold-out marker,
 * button state and icon from a MedalItemInfo, and then Update refreshes the remaining-time label
 * every frame until the item turns out to have no expiry. Pressing exchange runs the expiry check,
 * then the medal balance check, then the owned-icon check; a failing check opens an OK dialog and
 * stops. If all pass, a yes/no confirmation sends the consume request through the medal manager.
 * On success the row redraws its count, marker and button from the same info object and asks the
 * scene to refresh; an expire response makes the scene update for expiry.
 */
using System;
using UnityEngine;

public class MEUIListPanel : MCView
{
	/// <summary>
	/// Five minutes in seconds, compared with RestMin*60+RestSec to turn the time label red;
	/// REST_MIN is both seconds per minute and the one-minute threshold that starts the alpha
	/// tween.
	/// </summary>
	const int REST_FIVE_MIN = 60 * 5;
	const int REST_MIN = 60;

	enum EArgs
	{
		eMonth,
		eDay,
		eHour,
		eMin,

		eMax,
	}

	[SerializeField]
	private GameObject m_SoldOut;
	[SerializeField]
	private GameObject m_CardIcon;
	[SerializeField]
	private GameObject m_ItemIcon;
	[SerializeField]
	private UIButtonScale m_ItemIconScale;
	[SerializeField]
	private UIButton m_ExChangeButton;
	[SerializeField]
	private TweenAlpha m_Ta;

	/// <summary>
	/// Set at the end of Init. It makes repeat Init calls return at once and keeps Update idle
	/// until setup is done.
	/// </summary>
	private bool m_Init = false;

	/// <summary>
	/// Set by SetLimitTimeText when LimitDate is zero or less; from then on Update stops refreshing
	/// the label.
	/// </summary>
	private bool m_IsNotLimit = false;

	/// <summary>
	/// Updated from LimitDate on each label refresh; IsErrorExpire reads its isValid, so expiry is
	/// judged as of the last refresh.
	/// </summary>
	private TimeLimitCounter m_Limit = new TimeLimitCounter();

	private SceneMedalExchange m_Scene;

	private MedalItemInfo m_Info;
	
	private ItemIconAtlas m_Atlas;

	public void Init(MedalItemInfo info)
	{
		if (m_Init)
		{
			return;
		}

		m_Scene = GameMng.Inst.ThisScene<SceneMedalExchange>();
		m_Info = info;

		InitInternalLabel(false);
		InitInternalButton(false);
		InitInternalSprite();
		InitInternalPSP2Cursor();

		Labels["Label_item"].SetLavelWithScaling(info.NameWithGain);

        // The count suffix only appears for plain items, e.g. GainValue 3 shows "x3"; cards,
        // equipment and a gain of 1 show nothing.
        if (!info.IsCard && !info.IsEquip && info.GainValue > 1)
		{
			Labels["Label_ItemNum"].text = "x" + info.GainValue.ToString();
		}
        else
		{
			Labels["Label_ItemNum"].text = string.Empty;
		}

		Labels["Label_limit"].SetLavelWithScaling(SetLimitCount(info.LimitCount));
		Labels["Label_limittime"].SetLavelWithScaling(SetLimitTimeText());
		Labels["Label_medal"].text = info.Price.ToString();

		m_Ta.enabled = false;

		// 残り枚数が0なら表示
		m_SoldOut.SetActive(info.IsLimit && !(info.LimitCount > 0));

		// Both the button widget and the UIButton component are toggled, so unlimited items stay
		// usable and limited ones only while their count is above zero.
		m_ExChangeButton.SetEnable(IsButtonEnabled());
		Buttons["ButtonExChange"].enabled = IsButtonEnabled();

		if (m_Info.IsIcon)
		{
			SetAvatarIcon();
		}
		else
		{
			// The sprite can only be assigned once the atlas has loaded, so SetItemIcon runs from
			// the Init callback.
			m_Atlas = new ItemIconAtlas();
			m_Atlas.Init(() =>
			{
				SetItemIcon();
			});
		}

		// Only cards and equipment get a tap handler on their icon; other items get neither a
		// handler nor the scale effect.
		if (m_Info.IsCard)
		{
			m_CardIcon.SetActive(true);
			m_ItemIcon.SetActive(false);
			m_ItemIconScale.enabled = false;

			UtilBtn.AttachBtnMes(m_CardIcon, gameObject, "onCardDetailOpen");
		}
        else if (m_Info.IsEquip)
		{
			m_CardIcon.SetActive(false);
			m_ItemIcon.SetActive(true);
			m_ItemIconScale.enabled = true;

			UtilBtn.AttachBtnMes(m_ItemIcon, gameObject, "onEquipDetailOpen");
		}
		else
		{
			m_ItemIconScale.enabled = false;
		}

		m_Init = true;
	}

	private void Update()
	{
		if (!m_Init || m_IsNotLimit)
		{
			return;
		}

		UpdateLimitTime();
	}

	private void UpdateLimitTime()
	{
		Labels["Label_limittime"].SetLavelWithScaling(SetLimitTimeText());
	}

	private string SetLimitTimeText()
	{
		// A LimitDate of zero or below means no expiry: the label stays empty and per-frame
		// refreshing stops.
		if (m_Info.LimitDate <= 0)
		{
			 m_IsNotLimit = true;
			return string.Empty;
		}

		m_Limit.Update20Decimal(m_Info.LimitDate);

		// Seconds left within the hour. For example, 1 min 0 s gives 60, which is 60 or less, so
		// with days and hours both zero the tween starts.
		int totalMin = m_Limit.RestMin * REST_MIN + m_Limit.RestSec;

		if (m_Limit.RestDay == 0 && m_Limit.RestHour == 0 && totalMin <= REST_MIN)
		{
			m_Ta.enabled = true;
		}

		// The localized format receives day, hour, minute and second, in that order.
		string labelText = Localization.Localize("QUEST_ORDER_TERM_00");
		labelText = string.Format(labelText,
				m_Limit.RestDay.ToString(),
				m_Limit.RestHour.ToString(),
				m_Limit.RestMin.ToString(),
				m_Limit.RestSec.ToString());

		// The same seconds value again. For example, 4 min 30 s gives 270, which is 300 or less,
		// so the label is colored red.
		int FiveTotalMin = m_Limit.RestMin * REST_MIN + m_Limit.RestSec;

		if (m_Limit.RestDay == 0 && m_Limit.RestHour == 0 && FiveTotalMin <= REST_FIVE_MIN)
		{
			labelText = ColorLabel.GetColorText(ColorLabel.EColor.eRed, labelText);
		}

		return labelText;
	}

	private string SetLimitCount(int limitCount)
	{
		// Unlimited items with no positive count use MEDAL_LIMIT_03, limited items at zero use
		// MEDAL_LIMIT_01, and any positive count uses MEDAL_LIMIT_02 whether or not the item is
		// limited.
		if (!m_Info.IsLimit && limitCount <= 0)
		{
			return Localization.Localize("MEDAL_LIMIT_03");
		}
		else if (limitCount <= 0)
		{
			return Localization.Localize("MEDAL_LIMIT_01", limitCount.ToString());
		}

		return Localization.Localize("MEDAL_LIMIT_02", limitCount.ToString());
	}

	private void SetAvatarIcon()
	{
		Sprites["CardIcon"].gameObject.SetActive(true);
		Sprites["ItemIcon"].gameObject.SetActive(false);

		AvatarInfo avatarInfo = AvatarInfo.GetInfoByID(m_Info.TempleteID);

		CharaIconLoadApply chara = Sprites["CardIcon"].gameObject.AddComponent<CharaIconLoadApply>();
		chara.MY_CHARA = false;
		chara.CHARA_NO = avatarInfo.No;
	}

	private void SetItemIcon()
    {
        if (m_Info.IsCard)
		{
			// Cards draw into the CardIcon sprite with type 1; other items draw into ItemIcon with
			// their own Type, and the card icon object is hidden.
			m_Atlas.SetSprite(null, Sprites["CardIcon"], 1, m_Info.TempleteID, CardResourceDefine.ESpriteType.eIcon);
		}
        else
		{
			m_CardIcon.SetActive(false);

			m_Atlas.SetSprite(Sprites["ItemIcon"], null, m_Info.Type, m_Info.TempleteID, CardResourceDefine.ESpriteType.eIcon);
		}
	}

	private bool IsButtonEnabled()
	{
		if (!m_Info.IsLimit)
		{
			return true;
		}

		return m_Info.LimitCount > 0;
	}

	private string GetPriceInLocalize()
	{
		string covertType = "MEDAL_COUNT_00";

		// A price of 1 (or less) uses MEDAL_COUNT_00; 2 or more uses the MEDAL_COUNT_01 wording.
		if (m_Info.Price > 1)
		{
			covertType = "MEDAL_COUNT_01";
		}

		return Localization.Localize(covertType, m_Info.Price);
	}

#region イベント処理

	/// <summary>
	/// 期限が切れていたらエラー
	/// </summary>
	private bool IsErrorExpire()
	{
		// Pressing OK on the expiry dialog makes the scene rebuild for expired items.
		if (m_Info.IsLimitDate && !m_Limit.isValid)
		{
			Dialog_SystemOk expireDialog = Dialog_SystemOk.Open("SYSTEMPOP_MEDAL_EXCHANGE_04", true, true, true);
			expireDialog.DidOk += () =>
			{
				m_Scene.UpdateForExpire();

				expireDialog.Dispose();
			};

			return true;
		}

		return false;
	}

	/// <summary>
	/// メダルのもちが足りない場合はエラー
	/// </summary>
	private bool IsErrorInsufficientMedal()
	{
		if (GameMng.Inst.PlayerInfo.Value.Medal < m_Info.Price)
		{
			Dialog_SystemOk soldoutDialog = Dialog_SystemOk.Open("SYSTEMPOP_MEDAL_EXCHANGE_05", true, true, true);
			soldoutDialog.DidOk += () =>
			{
				soldoutDialog.Dispose();
			};

			return true;
		}

		return false;
	}

	/// <summary>
	/// アイコンを所持しているのなら警告を出す
	/// </summary>
	private bool IsWarningExchangeHaveIcon()
	{
		if (m_Info.IsIcon && GameMng.Inst.PlayerInfo.Icon.CheckUnLock(m_Info.TempleteID))
		{
			Dialog_SystemOk haveIconDialog = Dialog_SystemOk.Open("SYSTEMPOP_MEDAL_EXCHANGE_06", true, true, true);
			haveIconDialog.DidOk += () =>
			{
				haveIconDialog.Dispose();
			};

			return true;
		}

		return false;
	}

	/// <summary>
	/// 交換の確認処理
	/// </summary>
	private void ConfirmExchange()
	{
		string localize = string.Empty;

		// Cards and single gains use a message without a count; other items also pass GainValue.
		if (m_Info.IsCard || m_Info.GainValue <= 1)
		{
			localize = Localization.Localize("SYSTEMPOP_MEDAL_EXCHANGE_01", GetPriceInLocalize(), m_Info.Name);
		}
		else
		{
			localize = Localization.Localize("SYSTEMPOP_MEDAL_EXCHANGE_02", GetPriceInLocalize(), m_Info.Name, m_Info.GainValue);
		}

		Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open(localize, true, true, false);
		dialog.DidYes += () =>
		{
			// Expiry is checked again after Yes, since time passes while the confirmation dialog
			// is open.
			dialog.Dispose();

			if (IsErrorExpire()) { return; }

			// Result codes other than success and expire get no handling here.
			GameMng.Inst.MedalMng.ReqMedalConsume(m_Info.ItemID, (ZALDENEXNetAPIMedal.EResCode code) =>
			{		
				if (code == ZALDENEXNetAPIMedal.EResCode.eSucceeded)
				{
					// Redraws the count, sold-out marker and button from m_Info's current values,
					// using the same rules as Init.
					Labels["Label_limit"].SetLavelWithScaling(SetLimitCount(m_Info.LimitCount));
					m_Scene.UpdateExChange();

					// 残り枚数が0なら表示
					m_SoldOut.SetActive(m_Info.IsLimit && !(m_Info.LimitCount > 0));

					m_ExChangeButton.SetEnable(IsButtonEnabled());
					Buttons["ButtonExChange"].enabled = IsButtonEnabled();

					Dialog_SystemOk exchangeDialog = Dialog_SystemOk.Open("SYSTEMPOP_MEDAL_EXCHANGE_03", true, true, true);
					exchangeDialog.DidOk += () =>
					{
						exchangeDialog.Dispose();
					};
				}
				else if (code == ZALDENEXNetAPIMedal.EResCode.eExpire)
				{
					m_Scene.UpdateForExpire();
				}
			});
		};

		dialog.DidNo += () =>
		{
			dialog.Dispose();
		};
	}

	/// <summary>
	/// カード情報
	/// </summary>
	void onCardDetailOpen()
	{
		m_Scene.SetCardDetail(true, m_Info.TempleteID, m_Info.GainValue);
	}

	/// <summary>
	/// 装備情報
	/// </summary>
	void onEquipDetailOpen()
	{
		MEUIEquipDialog eqDlg = MEUIEquipDialog.Open(m_Info.TempleteID, m_Info.GainValue);
		eqDlg.DidClose = () =>
		{

		};
	}

	/// <summary>
	/// 交換ボタンをクリック
	/// </summary>
	void onExchangeButtonClick()
	{
		// Checks run in this order, and the first one that fails shows its dialog and ends the
		// click.
		if (IsErrorExpire()) { return; }

		if (IsErrorInsufficientMedal()) { return; }

		// An already-owned icon shows only the warning; the confirmation is not offered.
		if (!IsWarningExchangeHaveIcon())
		{
			ConfirmExchange();
		}
	}
#endregion
}
