/*
 * Drives one card slot's widgets: the card sprite, frame, attribute icon and dead marker. Init
 * finds the slot with a scene-wide GameObject.Find, caches the marker and the attribute sprite,
 * hides the marker and attaches EditCardTex. SetCardTexture later fetches that EditCardTex, so
 * Init must come first. The other public methods return early while m_Card is null.
 */
using UnityEngine;

/// <summary>
/// カードのUI情報
/// </summary>
public class CBUIDeckCard
{
	#region variables
	// カード情報
	private GameObject m_Card;
	// 死亡情報
	private GameObject m_Dead;
	// 属性
	private UISprite m_Attr;
	#endregion variables

	#region public method
	/// <summary>
	/// 初期化
	/// </summary>
	public void Init( string name )
	{
		// Find returns null for an unknown name, and the next line then throws.
		m_Card = GameObject.Find( name );
		m_Dead = m_Card.transform.FindChild( "CardDead" ).gameObject;
		m_Attr = m_Card.transform.FindChild( "Card_sE" ).gameObject.GetComponent<UISprite>();
		SetDead( false );
		AddComponent();
	}
	
	/// <summary>
	/// 無効化
	/// </summary>
	public void Invalid()
	{
		if( m_Card == null ){
			return;
		}
		// Hides the sprites and the marker but leaves the slot object itself active.
		m_Card.transform.FindChild( "Card_s" ).gameObject.GetComponent<UISprite>().enabled = false;
		m_Attr.enabled = false;
		m_Card.transform.FindChild( "Card_sFlame" ).gameObject.GetComponent<UISlicedSprite>().enabled = false;
		m_Dead.SetActive( false );
	}

	/// <summary>
	/// 死亡設定
	/// </summary>
	/// <param name="dead">死亡フラグ</param>
	public void SetDead( bool dead )
	{
		if( m_Card == null ){
			return;
		}
		
		m_Dead.SetActive( dead );
	}
	
	/// <summary>
	/// カードの画像情報を設定
	/// </summary>
	public void SetCardTexture( BattleCardInfo info )
	{
		if( m_Card == null ){
			return;
		}
		
		EditCardTex tex = m_Card.GetComponent<EditCardTex>();
		UISprite sprite = m_Card.transform.FindChild( "Card_s" ).gameObject.GetComponent<UISprite>();
		//カード画像はキャッシュでスプライトにロード済みだがロストリミテッドで消えている場合もあるので、ロードしていなかた場合の処理もつけた
		int baseCardId = info.BaseCardID;

		tex.LoadToSetAtlas(
			CardResourceDefine.ESpriteType.eBattle,
			CardResources.GetPrefabPath(baseCardId),
			ref sprite,
			( ) => 
			{
				// Runs once the atlas has loaded and points the sprite at the card's battle slice
				// name.
				tex.SetSpriteTarget(
					ref sprite,
					CardResources.GetResourceData(baseCardId).
						GetSlicedName(CardResourceDefine.ESpriteType.eBattle)
				);
			} );

		// The attribute is passed as its int value to pick the icon.
		ZALDENEXApp.SharedInstance.AttributeIconAsset.LoadAtlas( m_Attr, (int)info.Attr );
	}
	#endregion public method

	#region private method
	/// <summary>
	/// コンポーネントを追加
	/// </summary>
	private void AddComponent()
	{
		if( m_Card == null ){
			return;
		}
		
		m_Card.AddComponent<EditCardTex>();
	}
	#endregion private method
}
