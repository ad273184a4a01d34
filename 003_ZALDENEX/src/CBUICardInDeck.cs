/*
 * Shows one card in a battle deck list: its art, its attribute icon, an optional ace marker and a
 * "dead" mark. Init must run before Unity calls Start, because Start builds the visuals from the
 * stored card and side once. Dead only raises a flag. SetDead, polled by Update, then shows the
 * mark, dims the ace marker and disables the component.
 */
using UnityEngine;

public class CBUICardInDeck : MonoBehaviour {
	//=================================================================================
	//フィールド
	//=================================================================================
	[SerializeField]
	private UISprite	_Card;
	[SerializeField]
	private UISprite	_Attribute;
	[SerializeField]
	private UISprite	_SpriteAce;
	
	[SerializeField]
	private GameObject _markDead;
	
	
	private bool		m_isLeft;
	private CardInfo	m_Card;
	
	//既に倒れている
	private bool		m_isDead	= false;
	
	//=================================================================================
	//メソッド
	//=================================================================================
	public void Init( CardInfo card, bool isLeft )
	{
		m_Card		= card;
		m_isLeft	= isLeft;
		_markDead.SetActive(false);
	}
	/// <summary>
	/// The template IDs are compared first, so a card from another template is rejected without
	/// looking at the unique ID. A match needs both IDs to be equal.
	/// </summary>
	public bool IsMatch(CardInfo other)
	{
		if( m_Card.BaseCard.TemplateID != other.BaseCard.TemplateID )
		{
			return false;
		}
		return (m_Card.UniqueCardID == other.UniqueCardID);
	}
	/// <summary>
	/// Only sets the flag. The mark appears on the next Start or Update, so this may be called
	/// before the card has been built.
	/// </summary>
	public void Dead()
	{
		m_isDead = true;
	}
	/// <summary>
	/// Runs once the flag is set and the mark is not yet active. Turning the component off stops
	/// further Update polling.
	/// </summary>
	private void SetDead()
	{
		if( m_isDead == false )
		{
			return;
		}
		if( _markDead.activeSelf )
		{
			return;
		}
		_markDead.SetActive(true);
        //Activeが外れた時の処理が走らなくなったので、lateUpdateのために処理 15.05.15
		enabled = false;
		if( _SpriteAce.gameObject.activeSelf )
		{
			TweenAlpha alp = _SpriteAce.GetComponent<TweenAlpha>();
			alp.enabled = false;
			// Stops the ace marker's fade and freezes it at half the tween's end value. For
			// example, a tween whose `to` is 1 leaves the marker at alpha 0.5.
			_SpriteAce.alpha = alp.to * 0.5f;

		}
	}
	/// <summary>
	/// With no card stored nothing is built. The mark is hidden here, and the SetDead call that
	/// follows in Start shows it again for cards that are already dead.
	/// </summary>
	private void SetCard()
	{
		if( m_Card == null )
		{
			return;
		}
		_markDead.SetActive(false);
		
		// The right-side copy is mirrored: it turns by 180 degrees about z and its x is negated.
		// SetCard runs only from Start, so this happens once.
		if( m_isLeft == false )
		{
			_SpriteAce.transform.localRotation
				= Quaternion.AngleAxis( _SpriteAce.transform.localRotation.eulerAngles.z - 180f, Vector3.back );
			_SpriteAce.transform.localPosition = new Vector3(-_SpriteAce.transform.localPosition.x, _SpriteAce.transform.localPosition.y, _SpriteAce.transform.localPosition.z);
		}
		// The suffix 0 is used for the left side and 1 for the right side.
		_SpriteAce.spriteName	= _SpriteAce.name + "_" + ((m_isLeft)?0:1);
		_SpriteAce.gameObject.SetActive( m_Card.isAce );

		EditCardTex edit = _Card.GetComponent<EditCardTex>();
		// The art loads asynchronously. The battle sprite name is applied only in the callback,
		// once the atlas is ready.
		edit.LoadToSetAtlas( CardResourceDefine.ESpriteType.eBattle, CardResources.GetPrefabPath(m_Card.BaseCardID), ref _Card, () =>
		{
			edit.SetSpriteTarget( ref _Card, CardResources.GetResourceData(m_Card.BaseCardID).GetSlicedName(CardResourceDefine.ESpriteType.eBattle) );
		} );
		ZALDENEXApp.SharedInstance.AttributeIconAsset.LoadAtlas( _Attribute, (int)m_Card.BaseCard.Attr );
		if( m_isLeft == false )
		{
			_Attribute.transform.localPosition = new Vector3(-_Attribute.transform.localPosition.x, _Attribute.transform.localPosition.y, _Attribute.transform.localPosition.z);
		}
	}
	/// <summary>
	/// SetCard must come first because it hides the dead mark. SetDead can then show it for cards
	/// that started dead.
	/// </summary>
	private void Start () {
		SetCard();
		SetDead();
	}
	/// <summary>
	/// Polls each frame until SetDead disables the component.
	/// </summary>
	private void Update () {
		SetDead();
	}
}
