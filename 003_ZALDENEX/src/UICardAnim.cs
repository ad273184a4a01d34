using UnityEngine;

/// <summary>
/// UICardAnim
/// </summary>
public class UICardAnim : MonoBehaviour
{
	/// <summary>
	/// アニメーションイベント発生時間
	/// </summary>
	private const float ANIM_EVENT_TIME = 0.8333333f;

	/// <summary>
	/// 白抜けアニメーション時間
	/// </summary>
	private const float ANIM_ALPHA_TIME = 0.8f;

	/// <summary>
	/// Pause between the card animation finishing and the bobbing starting, in seconds.
	/// </summary>
	private const float ANIM_WAIT_CARD_TIME = 0.1f;

	/// <summary>
	/// シェイク時間
	/// </summary>
	private const float TURM_TIME = 1.5f;

	/// <summary>
	/// シェイク高さ
	/// </summary>
	private const float SHAKE_HEIGHT = 1.5f;

	/// <summary>
	/// α半分
	/// </summary>
	private const float ALPHA_HALF = 0.5f;

	/// <summary>
	/// αMAX
	/// </summary>
	private const float ALPHA_MAX = 1.0f;

	/// <summary>
	/// アニメーション名
	/// </summary>
	private const string ANIM_NAME = "CardGet2";
	
	/**
	 * @brief 装備アニメーション（普通のガチャから見せかけるために別の名前）
	 */
	private const string ANIM_NAME_GEAR = "CardGet2_Gear";
	
	/// <summary>
	/// 各段階
	/// </summary>
	private enum EStep
	{
		/// <summary>
		/// 待機中
		/// </summary>
		eWait,

		/// <summary>
		/// アニメーション待機中
		/// </summary>
		eAnimWait,

		/// <summary>
		/// カード回転中
		/// </summary>
		eCardRotate,

		/// <summary>
		/// 表示中
		/// </summary>
		eAnimDisp,

		/// <summary>
		/// Short pause after the flip animation ends, before the bobbing starts; lasts
		/// ANIM_WAIT_CARD_TIME.
		/// </summary>
		eWaitCardShake,

		/// <summary>
		/// カードゆらぎ中
		/// </summary>
		eCardShake,
	}
	
	/// <summary>
	/// カード
	/// </summary>
	private GameObject m_Parent;

	/// <summary>
	/// モデル
	/// </summary>
	private MeshRenderer m_MeshCard;

	/// <summary>
	/// 白抜け用
	/// </summary>
	private MeshRenderer m_MeshWhite;

	/// <summary>
	/// NEWマーク
	/// </summary>
	private MeshRenderer m_MeshNew;

	/// <summary>
	/// Gear badge object; shown after the flip only when the card came from the equipment draw.
	/// </summary>
	private GameObject m_ObjEquip;

	/// <summary>
	/// アニメーション
	/// </summary>
	private NonTimeScaleAnim m_Animation;

	/// <summary>
	/// テクスチャ取得後に実行
	/// </summary>
	private System.Action m_DidLoad;

	/// <summary>
	/// 進行ステップ
	/// </summary>
	private EStep m_Step;

	/// <summary>
	/// カードID
	/// </summary>
	private int m_CardId;

	/// <summary>
	/// 新規カードか
	/// </summary>
	private bool m_IsNew;

	/// <summary>
	/// 経過時間
	/// </summary>
	private float m_Time;

	/// <summary>
	/// 初期化済みか
	/// </summary>
	private bool m_Init;
	
	/// <summary>
	/// カードの元の位置
	/// </summary>
	private Vector3 m_CardBasePos = Vector3.zero;

	/// <summary>
	/// カードの元の大きさ
	/// </summary>
	private Vector3 m_CardBaseScale = Vector3.zero;




	/**
	 * @brief 装備ガチャか
	 */
	private bool m_IsEquipped = false;

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		// Repeat calls are ignored, so the NonTimeScaleAnim is added to the parent only once.
		if (m_Init)
		{
			return;
		}
		// The child names "Card", "TexCard", "WhiteCard", "m_text_NEW" and "GearBase" must exist
		// in the prefab, or the following dereferences throw.
		Transform cardTrans = transform.FindChild("Card");

		// 親
		m_Parent = cardTrans.gameObject;
		// カード（プレーン）
		GameObject cardObj = cardTrans.FindChild("TexCard").gameObject;
		// 白抜け用（プレーン）
		GameObject whiteObj = cardTrans.FindChild("WhiteCard").gameObject;
		// NEW（プレーン）
		GameObject newObj = cardTrans.FindChild("m_text_NEW").gameObject;

		GameObject objEquip = cardTrans.FindChild("GearBase").gameObject;
		
		// モデル
		m_MeshCard = cardObj.GetComponent<MeshRenderer>();
		m_MeshWhite = whiteObj.GetComponent<MeshRenderer>();
		m_MeshNew = newObj.GetComponent<MeshRenderer>();
		
		m_ObjEquip = objEquip;
		
		// 元の位置
		m_CardBasePos = transform.localPosition;
		// Position is captured on this object but scale on the "Card" child; Invalid restores each
		// on the same object it came from.
		m_CardBaseScale = m_Parent.transform.localScale;

		Animation animation = m_Parent.GetComponent<Animation>();
		m_Animation = m_Parent.AddComponent<NonTimeScaleAnim>();
		m_Animation.Init(animation);
		
		// Invalid deactivates the object, so the card stays hidden until Play reactivates it.
		Invalid();
		m_Animation.Stop(ANIM_NAME);
		
		m_Init = true;
	}

	/// <summary>
	/// 開始
	/// </summary>
	/// <param name="baseCardID"></param>
	/// <param name="isNew"></param>
	/// <summary>Same, for a card shown without its gear mark.</summary>
	public void Play(int baseCardID, bool isNew, System.Action didLoad)
	{
		Play(baseCardID, isNew, false, didLoad);
	}

	public void Play(int baseCardID, bool isNew, bool isEquipped, System.Action didLoad)
	{
		m_CardId = baseCardID;
		m_IsNew = isNew;
		m_DidLoad = didLoad;
		
		m_IsEquipped = isEquipped;
		
		// Must come before SetTexture so that Update runs once the step advances.
		gameObject.SetActive(true);
		
		SetTexture((UIAtlas atlas)=> {
			// With no atlas the flip still runs, but on whatever texture the card mesh already
			// had.
			if (atlas == null) {
				
				m_Time = 0.0f;
				m_Step = EStep.eAnimWait;
				
				m_MeshNew.enabled = false;	
				
				return;
			};
			
			string topName = CardResources.GetResourceData (m_CardId).GetSlicedName (CardResourceDefine.ESpriteType.eCard);
			UIAtlas.Sprite destSprite = atlas.GetSprite (topName);
			
			// The scale is the sprite's share of the atlas, e.g. a 256-wide sprite in a 1024-wide
			// atlas gives 0.25; no offset is set, so the sprite is expected to sit at the atlas
			// origin.
			float width  = destSprite.outer.width / atlas.spriteMaterial.mainTexture.width;
			float height = destSprite.outer.height / atlas.spriteMaterial.mainTexture.height;
			m_MeshCard.material.mainTexture = atlas.texture;
			m_MeshCard.material.mainTextureScale = new Vector2(width, height);
			// Half-intensity RGB with full alpha; the material tint multiplies the texture colour.
			m_MeshCard.material.color = new Color(ALPHA_HALF , ALPHA_HALF, ALPHA_HALF, ALPHA_MAX);
		
			m_MeshNew.enabled = false;
			
			m_ObjEquip.SetActive( false );
			
			m_Time = 0.0f;
			// Update picks this step up on the next frame and fires m_DidLoad from there, not from
			// inside the load callback.
			m_Step = EStep.eAnimWait;	
		});
	}

	/// <summary>
	/// 停止
	/// </summary>
	public void Stop()
	{
		Invalid();
		m_Animation.Stop(ANIM_NAME);
		m_Time = 0.0f;
		m_Step = EStep.eWait;
	}
	
	/// <summary>
	/// 終了判定
	/// </summary>
	/// <returns>The end.</returns>
	public bool IsEnd()
	{
		// Reports true only during eAnimDisp, so a poller that checks only after eWaitCardShake
		// never sees the end.
		if( m_Step == EStep.eAnimDisp )
			return true;
		return false;
	}
	
	/// <summary>
	/// タッチ判定
	/// </summary>
	/// <returns>The touch up.</returns>
	public bool IsTouchUp()
	{
		// A Yes/No dialog on screen blocks the tap, so dismissing it doesn't also dismiss the
		// card.
		if( FindObjectOfType( typeof( Dialog_SystemYesNo ) ) != null )
			return false;
		
		bool ret = ( InputMng.Inst.IsUp() &&
			           ( m_Step == EStep.eCardShake ) );
		return ret;
	}
	
	void Start()
	{
		Init();
	}
	
	/// <summary>
	/// Tick
	/// </summary>
	void Update()
	{
		switch( m_Step ) {
			case EStep.eWait:			// 待機中
				break;
			case EStep.eAnimWait:		// アニメーション待機中
				// m_DidLoad is called unchecked; Play must always pass a non-null callback.
				m_DidLoad();
				m_MeshWhite.enabled = true;
				
				if( m_IsEquipped ) {
					m_Animation.Play(ANIM_NAME_GEAR);
				}
				else {
					m_Animation.Play(ANIM_NAME);
				}
				m_Step = EStep.eCardRotate;
				break;
			case EStep.eCardRotate:		// カード回転中
				m_Time += AppMng.DeltaTime;
				
				// The NEW mark and gear badge appear once this time has passed, timed to the
				// moment the card face shows during the flip.
				if( m_Time >= ANIM_EVENT_TIME ) {
					m_MeshNew.enabled = m_IsNew;
					m_ObjEquip.SetActive( m_IsEquipped );
					m_Time = 0.0f;
					m_Step = EStep.eAnimDisp;
				}
				break;
			case EStep.eAnimDisp:		// 表示中
				if( m_Animation.IsPlaying() == false ) {
					m_Time = 0.0f;
					m_Step = EStep.eWaitCardShake;
				}
				break;
			case EStep.eWaitCardShake:
				m_Time += AppMng.DeltaTime;
				if( m_Time >= ANIM_WAIT_CARD_TIME ) {
					m_Time = 0.0f;
					m_Step = EStep.eCardShake;
				}
				break;
			case EStep.eCardShake:		// カードゆらぎ中
				CardShake();
				break;
		}
	}

	/// <summary>
	/// テクスチャ設定
	/// </summary>
	private void SetTexture(System.Action<UIAtlas> didLoad)
	{
		CardResourceDefine.ESpriteType type = CardResourceDefine.ESpriteType.eCard;
		string[] strFolder = CardResources.GetPrefabPath(m_CardId).Split('/');
		string str = strFolder[strFolder.Length - 1];
		
		ZALDENEXApp.SharedInstance.CardAssets.LoadCardAtlas (type, str, (UIAtlas atlas) => {
			
				didLoad (atlas);
			}
		);
		
	}
	
	/// <summary>
	/// 無効化
	/// </summary>
	private void Invalid()
	{
		transform.localPosition = m_CardBasePos;
		m_Parent.transform.localScale = m_CardBaseScale;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// カード表示設定
	/// </summary>
	/// <param name="disp"></param>
	private void DisplayCard(bool disp)
	{
		m_MeshNew.enabled = disp ? m_IsNew : false;
		m_ObjEquip.SetActive( disp ? m_IsEquipped : false );
	}

	/// <summary>
	/// 白抜け
	/// </summary>
	private void WhiteOut()
	{
		// Does nothing before eAnimDisp; the caller steps m_Time in place of the step timer.
		if( m_Step < EStep.eAnimDisp ) {
			return;
		}
		
		m_Time += AppMng.DeltaTime;
		
		// ホワイトアウト(重なっている表カードが表示されないように)
		if( m_Time >= ANIM_ALPHA_TIME ) {
			m_Time = 0.0f;
			m_MeshWhite.enabled = false;
		}
		else {
			Color setcolor = m_MeshWhite.material.color;
			// Alpha runs from 0.5 at 0 s down to 0 at 0.4 s and below zero up to 0.8 s, when the
			// mesh is hidden.
			setcolor.a = ALPHA_HALF - m_Time / ANIM_ALPHA_TIME;
			m_MeshWhite.material.color = setcolor;
		}
	}

	/// <summary>
	/// カードを震わせる
	/// </summary>
	private void CardShake()
	{
		m_Time += AppMng.DeltaTime;

		// Only Y is overwritten and x and z are kept; e.g. at m_Time 1 s, y = sin(1.5)*1.5 ≈ 1.50.
		// Period ≈ 4.19 s.
		transform.localPosition =
			new Vector3( transform.localPosition.x,
						 Mathf.Sin(m_Time * TURM_TIME) * SHAKE_HEIGHT,
						 transform.localPosition.z);
	}

	/// <summary>
	/// 倍精度と単精度の演算の綾を0.5にあわせる
	/// </summary>
	private float ToHalfAdjust(float dValue, int iDigits)
	{
		float dCoef = Mathf.Pow( 10.0f, iDigits );
		// Rounds half away from zero at iDigits decimals, e.g. (1.25, 1) gives 1.3 and (-1.25, 1)
		// gives -1.3.
		return dValue > 0.0f ? Mathf.Floor( dValue * dCoef + 0.5f ) / dCoef :
			Mathf.Ceil( dValue * dCoef - 0.5f ) / dCoef;
	}
}
