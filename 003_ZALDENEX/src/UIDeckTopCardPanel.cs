/*
 * Drives the deck page's fixed row of card items, one item per slot. Init gives each slot its
 * card, or none for slots at or past the deck's card count, along with the page's callbacks and
 * this class's select and remove handlers. Later calls fan display, button and edit-mode changes
 * out to every slot. Selection takes two taps: the first marks a slot, a second tap on the same
 * slot clears the mark, and a tap on another slot reports a swap. Removal reports the slot, then
 * clears the colour of that slot and every later one for 0.2 seconds before restoring white.
 */
using UnityEngine;
using System;
using System.Collections;


/// <summary>
/// デッキに配置された4体のカード描画
/// </summary>
public class UIDeckTopCardPanel : MonoBehaviour
{

	///////////////////////////////////////////////////////////////////
	// public method
	///////////////////////////////////////////////////////////////////

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="deckInfo">デッキ情報</param>
	/// <param name="listBase">ドラッグ移動を受け持つオブジェクト</param>
	/// <param name="didPressCard">カードボタンが押された際のコールバック</param>
	/// <param name="didSwapCard">カードが入れ替えられた際のコールバック</param>
	/// <param name="didRemoveCard">カードが除外された際のコールバック</param>
	/// <param name="didButtonClick">ボタンクリックのコールバック</param>
	public void Init
	(
		DeckInfo deckInfo,
		UIDraggablePanel listBase,
		Action<int> didPressCard,
		Action<int, int> didSwapCard,
		Action<int> didRemoveCard,
		Action<int, UIDeckTop.EEditMode> didButtonClick
	)
	{
		m_DidSwapCard = didSwapCard;
		m_DidRemoveCard = didRemoveCard;

		for(int nI = 0; nI < _Items.Length; ++nI)
		{
			if( nI >= deckInfo.DeckNum )
			{
				// Slots past the deck's count get no card, but they still receive the count and
				// the include flag.
				_Items[nI].Init(nI, deckInfo.DeckNum, deckInfo.IsIncludeDeck, null, listBase, didButtonClick, didPressCard, OnSelectCard, OnRemoveCard);
			}
			else
			{
				_Items[nI].Init(nI, deckInfo.DeckNum, deckInfo.IsIncludeDeck, deckInfo.GetCardByIdx(nI), listBase, didButtonClick, didPressCard, OnSelectCard, OnRemoveCard);
			}
		}
	}

	/// <summary>
	/// デッキ情報の更新
	/// </summary>
	/// <param name="deckInfo">デッキ情報</param>
	/// <param name="icon">アイコン</param>
	public void UpdateDeckInfo(
		DeckInfo deckInfo,
		UIAtlas icon = null
		)
	{
		for(int nI = 0; nI < _Items.Length; ++nI)
		{
			// Unlike Init, this queries every slot index, including indices at or past DeckNum; a
			// null result leaves the slot empty.
			if( deckInfo.GetCardByIdx(nI) != null )
			{
				_Items[nI].UpdateCardInfo(deckInfo.GetCardByIdx(nI), deckInfo.DeckNum, deckInfo.IsIncludeDeck, icon);
			}
			else
			{
				//カードがなくてもデッキに所属するカードの数は渡す
				_Items[nI].UpdateCardInfo(null, deckInfo.DeckNum, deckInfo.IsIncludeDeck, icon);
			}
		}
	}

	/// <summary>
	/// カード表示切り替え
	/// </summary>
	/// <param name="bDisplay">表示するかどうか</param>
	public void DisplayCard(bool bDisplay)
	{
		for(int nI = 0; nI < _Items.Length; ++nI)
		{
			_Items[nI].DisplayCard(bDisplay);
		}
	}

	/// <summary>
	/// パラメータ表示切り替え
	/// </summary>
	/// <param name="bDisplay">表示するかどうか</param>
	public void DisplayCardParameter(bool bDisplay)
	{
		for(int nI = 0; nI < _Items.Length; ++nI)
		{
			_Items[nI].DisplayCardParameter(bDisplay);
		}
	}

	public void SetButtonEnabled( bool bEnabled )
	{
		for(int nI = 0; nI < _Items.Length; ++nI)
		{
			_Items[nI].SetButtonEnabled( bEnabled );
		}
	}

	/// <summary>
	/// 編集モード切替
	/// </summary>
	/// <param name="isAnim">編集モードにする際にアニメーションするかどうか</param>
	public void ChangeEditMode(bool isAnim)
	{
		for(int nI = 0; nI < _Items.Length; ++nI)
		{
			_Items[nI].ChangeEditMode( isAnim );
		}
	}

	/// <summary>
	/// 選択を解除する
	/// </summary>
	public void ResetSelected()
	{
		// Does nothing when no slot is selected, so callers can use it unconditionally.
		if( m_SelectedCardNo == INVALID_INDEX ){ return; }

		_Items[m_SelectedCardNo].DisplayCardSelect( false );
		m_SelectedCardNo = INVALID_INDEX;
	}



	///////////////////////////////////////////////////////////////////
	// private method
	///////////////////////////////////////////////////////////////////

	/// <summary>
	/// カードを選択した際の処理
	/// </summary>
 	void OnSelectCard(int cardNo)
	{
		//選択中のカードがない場合はこのカードを選択
		if( m_SelectedCardNo < 0 )
		{
			m_SelectedCardNo = cardNo;
			_Items[cardNo].DisplayCardSelect( true );
		}
		//既選択カードのボタンが押された場合は選択を解除
		else if( m_SelectedCardNo == cardNo )
		{
			_Items[cardNo].DisplayCardSelect( false );
			m_SelectedCardNo = INVALID_INDEX;
		}
		//別のカードのボタンが押された場合は入れ替え
		else if( m_SelectedCardNo != cardNo )
		{
			//カードを移動させる
			if( m_DidSwapCard != null )
			{
				// For example, tapping slot 0 and then slot 2 reports (0, 2) to the page and
				// clears the highlight on slot 0. The items themselves are not reordered here.
				m_DidSwapCard( m_SelectedCardNo, cardNo );
			}

			ResetSelected();
		}
	}

	/// <summary>
	/// カードの削除
	/// </summary>
	/// <param name="cardNo">カードを通し番号</param>
	void OnRemoveCard(int cardNo)
	{
		// Started by method name, which passes the slot index as the coroutine's only argument.
		StartCoroutine("RemoveCardEffect", cardNo);
	}

	/// <summary>
	/// カードを削除させてフェードイン/フェードアウトさせる
	/// </summary>
	/// <param name="cardNo">カードを通し番号</param>
	IEnumerator RemoveCardEffect(int cardNo)
	{
		// The removed slot and every later slot are cleared before the removal callback runs.
		// After 0.2 seconds DragUpCardFadeEnd sets them back to white.
		DragUpCardFadeIn( cardNo );

		//デッキから除外を行う
		if (m_DidRemoveCard != null)
		{
			m_DidRemoveCard( cardNo );
		}

		yield return new WaitForSeconds(0.2f);

		DragUpCardFadeEnd( cardNo );

		//選択済みのカードを解除する
		ResetSelected();

		// This class only turns global input back on; nothing in it turns input off.
		InputMng.IsButtonEnable = true;
	}

	/// <summary>
	/// 上に詰められるカードを透明度"0"で配置するし、カードを詰める
	/// </summary>
	/// <param name="cardNo">カードを通し番号</param>
	void DragUpCardFadeIn( int cardNo )
	{
		// The loop runs to DeckInfo.Capacity rather than _Items.Length, so _Items needs at least
		// Capacity entries. Each slot gets two colour calls that differ only in the last flag:
		// clear for one and white for the other.
		for(int nCardCnt = cardNo; nCardCnt < DeckInfo.Capacity; ++nCardCnt )
		{
			_Items[nCardCnt].SetCardColor(Color.clear, false, true);
			_Items[nCardCnt].SetCardColor(Color.white, false, false);
		}
	}

	/// <summary>
	/// カードを透明に配置してフェードインする
	/// </summary>
	/// <param name="cardNo">カードを通し番号</param>
	void DragUpCardFadeEnd( int cardNo )
	{
		for(int nCardCnt = cardNo; nCardCnt < DeckInfo.Capacity; ++nCardCnt )
		{
			_Items[nCardCnt].SetCardColor(Color.white, false, true);
		}
	}

	/// <summary>
	/// Marks that no slot is selected; m_SelectedCardNo starts at this same value.
	/// </summary>
	private const int INVALID_INDEX = -1;

	/// <summary>
	/// 各カードの情報
	/// </summary>
	[SerializeField]
	UIDeckTopCardItem[]	_Items;

	/// <summary>
	/// カードスワップ時のコールバック
	/// </summary>
	Action<int, int> m_DidSwapCard = null;

	/// <summary>
	/// カード除外時のコールバック
	/// </summary>
	Action<int> m_DidRemoveCard = null;

	/// <summary>
	/// 選択済みカードの通し番号
	/// </summary>
	int m_SelectedCardNo = -1;
}
