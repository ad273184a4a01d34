/*
 * Shows one multiplayer reward either as a card icon inside a rarity frame or as an item icon, and
 * forwards presses and releases to callbacks. Init chooses the branch from info.Type. For a card
 * it looks up the card template and turns on one of three frames. onPress passes on the stored
 * info, and OnDestroy drops the callbacks.
 */
using System;
using UnityEngine;
using ZALDENEX.Net;

//=========================
// 報酬ｱｲﾃﾑ
//=========================
public class MultiHuntRewardItem : MonoBehaviour
{
	[SerializeField]
	private GameObject m_CardRoot;

	[SerializeField]
	private GameObject m_ItemRoot;

	[SerializeField]
	private UISprite m_CardSprite;

	[SerializeField]
	private UISprite m_ItemSprite;

	[SerializeField]
	private GameObject m_CardFrame0;

	[SerializeField]
	private GameObject m_CardFrame1;

	[SerializeField]
	private GameObject m_CardFrame2;

	// 情報
	private MultiPlayResultReward m_info;

	// ｺｰﾙﾊﾞｯｸ
	private Action<MultiPlayResultReward> m_onPress = null;
	private Action m_onRelease = null;


	//=========================
	// 初期化
	//=========================
	public void Init(MultiPlayResultReward info, ItemIconAtlas m_Atlas, Action<MultiPlayResultReward> onPress, Action onRelease)
	{
		m_info = info;
		m_onPress = onPress;
		m_onRelease = onRelease;

		// ｶｰﾄﾞ
		if (m_info.Type == (int)ItemInfo.Type.CARD)
		{
			// All three frames are switched off first, so only one stays active once the switch
			// has run.
			m_CardFrame0.SetActive(false);
			m_CardFrame1.SetActive(false);
			m_CardFrame2.SetActive(false);

			// ﾚｱﾘﾃｨ
			ZALDENEX.Net.Tm_card_list card = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardList(m_info.TemplateId, true);
			switch (card.special)
			{
				case (int)eCardSpecial.Silver:
					m_CardFrame1.SetActive(true);
					break;
				case (int)eCardSpecial.Gold:
					m_CardFrame2.SetActive(true);
					break;
				// Any special value other than Silver or Gold falls back to the plain frame.
				default:
					m_CardFrame0.SetActive(true);
					break;
			}
			m_ItemRoot.SetActive(false);

			// ｵﾌﾞｼﾞｪｸﾄ
			m_Atlas.SetSprite(null, m_CardSprite, (int)ItemInfo.Type.CARD, m_info.TemplateId, CardResourceDefine.ESpriteType.eIcon);
		}
		// ｱｲﾃﾑ
		else
		{
			// The item branch hides only the card root, which also hides the card frames under it.
			m_CardRoot.SetActive(false);

			// ｵﾌﾞｼﾞｪｸﾄ
			m_Atlas.SetSprite(m_ItemSprite, null, m_info.Type, m_info.TemplateId, CardResourceDefine.ESpriteType.eIcon);
		}
	}


	//=========================
	// ﾎﾞﾀﾝ
	//=========================
	// 押したとき
	private void onPress()
	{
		// m_onPress is not null-checked, so Init must have set it before any press arrives.
		m_onPress(m_info);
	}

	// 離したとき
	private void onRelease()
	{
		m_onRelease();
	}

	//=========================
	// 削除
	//=========================
	private void OnDestroy()
	{
		m_onPress = null;
		m_onRelease = null;
	}
}
