using UnityEngine;
using System;

/// <summary>
/// デッキページのうち装備項目表示に関する処理
/// </summary>
public class UIDeckEquipView : MonoBehaviour
{


	///////////////////////////////////////////////////////////////////
	// public method
	///////////////////////////////////////////////////////////////////

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="didSelect">選択完了の際のコールバック</param>
	public void Init(Action didSelect)
	{
		// Panel for a card's equipment: owns the icon and the equipped text, and forwards the edit
		// button press.
		m_DidSelect = didSelect;
		_DeckEquipIcon.Init();
		SetIconActive(false);
		SetEquippedTextActive(false);
	}

	//破棄
	public void Dispose()
	{
		m_DidSelect = null;
		
		if( _DeckEquipIcon != null )
		{
			_DeckEquipIcon.Dispose();
		}
	}

	/// <summary>
	/// アイコンの表示切替
	/// </summary>
	/// <param name="isActive">表示するかどうか</param>
	public void SetIconActive(bool isActive)
	{
		// _DeckEquipIcon is used without a null check here, unlike in Dispose, so it must be
		// assigned in the inspector.
		_DeckEquipIcon.SetActive(isActive);
	}
	
	public void SetEquippedTextActive(bool isActive)
	{
		// The equipped text is optional; a screen without it just skips this.
		if( _PSP2EquippedText != null )
		{
			_PSP2EquippedText.SetActive(isActive);
		}
	}
	
	/// <summary>
	/// アイコン情報の更新
	/// </summary>
	/// <param name="cardInfo">カード情報</param>
	/// <param name="loadedAtlas">埋め込みAtlas</param>
	public void UpdateIconInfo(CardInfo cardInfo, UIAtlas loadedAtlas = null)
	{
		_DeckEquipIcon.UpdateIconInfo(cardInfo, loadedAtlas);
	}



	///////////////////////////////////////////////////////////////////
	// private method
	///////////////////////////////////////////////////////////////////

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// No caller appears in this class, so it must be reached by name, such as a button message;
	/// renaming it breaks that link.
	/// </summary>
	void onEditEquipButton()
	{
		if(m_DidSelect != null)
		{
			m_DidSelect();
		}
	}



	///////////////////////////////////////////////////////////////////
	// 変数
	///////////////////////////////////////////////////////////////////

	[SerializeField]
	private	UIDeckEquipIcon	_DeckEquipIcon;			//装備アイコン

	[SerializeField]
	private GameObject 		_PSP2EquippedText;  	//装備済みテキスト

	Action m_DidSelect = null;						//選択した際のコールバック

}
