/*
 * Loads the card detail prefab, binds a card to its view, and opens ability info windows one at a
 * time in response to the view's ability taps. Open instantiates the prefab and calls Init, which
 * hands DispAbility to the view as its tap callback. Dispose clears the view's callback and
 * destroys the object.
 */
using UnityEngine;

/// <summary>
/// カード詳細
/// </summary>
public class UIDeckCardDetail : MonoBehaviour
{
	/// <summary>
	/// ビュー
	/// </summary>
	[SerializeField]
	private UIDeckCardDetailView _View;

	/// <summary>
	/// 別のウィンドウを開いているか？
	/// </summary>
	bool m_isWindow;

	/// <summary>
	/// デッキカード詳細
	/// </summary>
	/// <returns></returns>
	public static UIDeckCardDetail Open(CardInfo cardInfo)
	{
        GameObject window = Object.Instantiate(MCSceneAssets.Load("DeckOrganize/UI_DeckCardDetail") as GameObject) as GameObject;
        UIDeckCardDetail detail = window.GetComponent<UIDeckCardDetail>();
        detail.Init(cardInfo);
        return detail;
	}

	/// <summary>
	/// カード情報
	/// </summary>
	CardInfo m_CardInfo;

	public void Init(CardInfo cardInfo)
	{
		m_CardInfo = cardInfo;

        // Passes null for the load callback, so nothing here is told when the card texture
        // finishes loading.
        _View.Init(cardInfo, DispAbility, null);
	}

	/// <summary>
	/// 表示切替
	/// </summary>
	/// <param name="bDisplay">表示するか</param>
	public void SetDisplay(bool bDisplay)
	{
		gameObject.SetActive(bDisplay);
	}

	public void Dispose()
	{
        _View.Dispose();
		m_CardInfo = null;
		Destroy( gameObject );
	}

	/// <summary>
	/// 特技情報表示
	/// </summary>
	public void DispAbility( int abilityIndex )
	{
		//別のウィンドウを開いていたらスルー
		if (m_isWindow == true)
		{
			return;
		}
		// Set before the window opens, so repeated taps are ignored until the window's DidClose
		// handler clears it again.
		m_isWindow = true;
		
		AbilityInfoWnd wnd = AbilityInfoWnd.Open(m_CardInfo.CardAbility.GetAbility(abilityIndex));
		wnd.DidClose += () => 
		{
			m_isWindow = false;
		};
	}
}
