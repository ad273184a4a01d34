using UnityEngine;

/// <summary>
/// イベント発火のお知らせ.
/// </summary>
public class EventNoticer : MonoBehaviour
{
    #region Member
	// 遷移モードリスト.
    public enum ESwitch
    {
        eEmpty,              // 他ボタンイベント発火時に処理は行わないから注意

        eTopDetail,			// 詳細ビュー.
        eTopChange,			// 変更ビュー.

        eTopRemove,			// デッキからカード削除するよ
		
        // 画面上段のボタンすべて
        eTopField,
        eTopColosseum,
        eTopStatus,
        eCardChange,		// EditExecTop.cs内で操作用ボタンに切り換え
        eEquipChange,		// EditExecTop.cs内で操作用ボタンに切り換え
        eTopAutoEdit,

        eTopPopupEnter,		// ポップアップOKボタン.
        eTopPopupCancel,	// ポップアップキャンセルボタン.

        // カードを選択した値を記憶
        eEditCardSelect,

        // カード並び替え用
        eTopSetActive,

        eNum,
    };

    #endregion
    #region Method

	private ESwitch m_tapMode;
	private uint m_iDeckIdx;
	private int m_CardNo;


	public ESwitch TapBtn
	{
		get{ return m_tapMode; }
	}
		
	public uint DeckIdx
	{
		get{ return m_iDeckIdx; }
	}

	public int CardNo
	{
		get { return m_CardNo; }
	}
	
    /// <summary>
    /// 詳細をひらく.
    /// </summary>
    public void TapDetail()
    {
		m_tapMode = ESwitch.eTopDetail;
	    return;
    }

	/// <summary>
	/// デッキ編集押下.
	/// </summary>
	public void TapChange()
	{
		m_tapMode = ESwitch.eTopChange;
		return;
	}

	/// <summary>
	/// 防衛デッキ押下.
	/// </summary>
	public void TapField()
	{
		m_tapMode = ESwitch.eTopField;
		return;
	}

	/// <summary>
	/// 闘技場デッキ押下.
	/// </summary>
	public void TapColosseum()
	{
		m_tapMode = ESwitch.eTopColosseum;
		return;
	}
	
	/// <summary>
	/// ステータスを開く.
	/// </summary>
	public void TapStatus()
	{
		m_tapMode = ESwitch.eTopStatus;
		return;
	}
	
	/// <summary>
	///   カード変更に切り替え.
	/// </summary>
	public void TapCardChange()
	{
		m_tapMode = ESwitch.eCardChange;
		return;
	}

	/// <summary>
	/// 装備・解説変更に切り替え.
	/// </summary>
	public void TapEquipChange()
	{
		m_tapMode = ESwitch.eEquipChange;
		return;
	}
	
	/// <summary>
    /// 自動編成が確定したとき.
    /// </summary>
    public void TapAutoEdit()
    {
        m_tapMode = ESwitch.eTopAutoEdit;
        return;
    }

    /// <summary>
    /// デッキを変更してね.
    /// </summary>
    /// 
    /// <param name="deckIdx">Deck index.</param>
    public void SetChangeDeckIndex( uint deckIdx )
    {
		// Indices above 10 are only logged, and the previous event and index are kept. This bound
		// does not come from DeckInfo.Capacity.
		if( deckIdx > 10 )
		{
			Debug.Log( "EventNoticer::SetChangeDeckIndex\n Error!!" );
			return;
		}
		// 詳細開いてから
		// カード変更に行ってから
		// 装備に切り換わったのにカード変更押すとブレーキ
        m_iDeckIdx = deckIdx;
        m_tapMode = ESwitch.eTopChange;
        return;
    }

    /// <summary>
    /// デッキからカード削除.
    /// </summary>
    /// 
    /// <param name="deckIdx">Deck index.</param>
    public void SetRemoveDeckIndex( uint deckIdx )
    {
		if( deckIdx > 10 )
		{
			Debug.Log( "EventNoticer::SetRemoveDeckIndex\n Error!!" );
			return;
		}

        m_iDeckIdx = deckIdx;
        m_tapMode = ESwitch.eTopRemove;
		return;
    }

    /// <summary>
    /// 詳細カード.
    /// </summary>
    public void SetDetailCard( uint deckIdx )
    {
		if( deckIdx > 10 )
		{
			Debug.Log( "EventNoticer::SetDetailCard\n Error!!" );
			return;
		}

        m_iDeckIdx = deckIdx;
        m_tapMode = ESwitch.eTopDetail;
    }
    
    /// <summary>
    /// アクティブカード選択
    /// </summary>
    public void SetActiveCard( uint deckIdx )
    {
		if( deckIdx > 10 )
		{
			// The message names SetDetailCard, although this method is SetActiveCard.
			Debug.Log( "EventNoticer::SetDetailCard\n Error!!" );
			return;
		}

        m_iDeckIdx = deckIdx;
        m_tapMode = ESwitch.eTopSetActive;
    }

    /// <summary>
    /// 自動編成を了承した.
    /// </summary>
    public void EnterAutoEdit()
    {
		m_tapMode = ESwitch.eTopPopupEnter;
    }

    /// <summary>
    /// 自動編成を否決した.
    /// </summary>
    public void CancelAutoEdit()
    {
		m_tapMode = ESwitch.eTopPopupCancel;
    }

	/// <summary>
	/// カードの選択をした
	/// </summary>
    /// <param name="cardNo">Card no.</param>
	public void EditCardSelect( int cardNo )
	{
		m_CardNo = cardNo;
		m_tapMode = ESwitch.eEditCardSelect;
	}

	/// <summary>
	/// イベントをクリアし、Update中にシーン切り替えを行わないようにする
	/// </summary>
	public void SceneUpdate(){
		// Clearing the event to eEmpty stops the same tap from being handled again on a later
		// Update.
		m_tapMode = ESwitch.eEmpty;
	}

    #endregion
}
