/*
 * Shared base for the merge screen card views. Init loads the card's atlas asynchronously and
 * places the card sprite on a mesh. It then takes over the TweenScale and TweenPosition on a given
 * object, whose finish callbacks set the m_bScaled and m_bPosition flags that subclasses poll.
 * SetTween chooses the move to the front or back, StartAnim_Card makes the front card float up and
 * down, and the skip callbacks run the stored m_DidEnd action.
 */
using UnityEngine;

public abstract class ZMRUICardBase : MonoBehaviour {

	// 共通基底
	protected enum ETween { eFront=0, eBack=1 }

	// プロパティ(Inspectorから見えなくするには[HIDEINSPECTOR]つける）

	protected Vector3 m_BasePos = new Vector3();
	/// <summary>
	/// Front pose: a little larger than the scale of 4 used at the base position, and placed at
	/// this local position.
	/// </summary>
	protected Vector3 CARD_FROMT_SCL = new Vector3(4.04f, 4.04f, 4.04f);
	protected Vector3 CARD_FROT_POS  = new Vector3(0f, 40f, -1636f);

	[SerializeField] protected Animation m_SacrificeCardAnim;

	protected System.Action m_DidEnd;
	protected TweenPosition m_Tp;
	protected TweenScale m_Ts;

	/// <summary>
	/// Also read by SetAnim_CardIn to speed up the insert animation for larger totals.
	/// </summary>
	protected int m_CardTotal = 0;		// 合計生け贄カード枚数(増減速度のため）

	protected bool m_bScaled = false;	//移動終了
	protected bool m_bPosition = false;
	protected bool m_bEnd = false;

	//継承先要求項目
	public abstract void Stop();

	// 共通メソッド

	public void Init(int baseCardID, GameObject tweenObj, MeshRenderer meshCard) {

		Load(CardResourceDefine.ESpriteType.eCard
		   , CardResources.GetPrefabPath(baseCardID), (atlas) => {
				UIAtlas.Sprite card = atlas.GetSprite(
						CardResources.GetResourceData(baseCardID)
						.GetSlicedName(CardResourceDefine.ESpriteType.eCard)
				 );
			
				meshCard.material.mainTexture = atlas.texture;
				// Scales the texture so one sprite fills the mesh, e.g. a 256 wide sprite on a
				// 1024 wide texture gives an x scale of 0.25.
				meshCard.material.mainTextureScale = new Vector2(card.outer.width/atlas.spriteMaterial.mainTexture.width
																,card.outer.height/atlas.spriteMaterial.mainTexture.height);
		});

		// アニメ設定
		m_Ts = tweenObj.GetComponent<TweenScale>();	// 引き継ぐため、変化させない
		m_Ts.eventReceiver = this.gameObject;
		// NGUI calls the method named here on eventReceiver when the tween ends, so the string
		// must match that method name.
		m_Ts.callWhenFinished = "onFinishedScaling";
		m_Ts.enabled = false;

		m_Tp = tweenObj.GetComponent<TweenPosition>();	// 引き継ぐため、変化させない
		m_Tp.eventReceiver = this.gameObject;
		m_Tp.callWhenFinished = "onFinishedPositioning";
		m_Tp.enabled = false;
		// Stored before SetTween, which uses it as the start of the move to the front.
		m_BasePos = m_Tp.gameObject.transform.localPosition;

		SetTween(ETween.eFront);

	}//************************************

	private void Load(CardResourceDefine.ESpriteType type, string path, System.Action<UIAtlas> didLoad) {
		string[] split = path.Split('/');
        // Only the last path segment names the atlas, e.g. "a/b/c" loads "c".
        string atlasname = split[split.Length - 1];

		ZALDENEXApp.SharedInstance.CardAssets.LoadCardAtlas(type, atlasname, atlas => {
			didLoad(atlas);
		});
    }

	// DATAアニメ用

	// data set

	protected void SetTween(ETween tween) {
		switch(tween)
		{
			case ETween.eFront:
				m_Ts.from = new Vector3(4f, 4f, 4f);
				m_Ts.to = CARD_FROMT_SCL;

				m_Tp.from = m_BasePos;
				m_Tp.to = CARD_FROT_POS;
				break;

			case ETween.eBack:
				m_Ts.from = CARD_FROMT_SCL;
				m_Ts.to = new Vector3(4f, 4f, 4f);

				m_Tp.from = CARD_FROT_POS;
				m_Tp.to = m_BasePos;
				
				break;
		}
		m_Tp.duration = 1.0f;				//ポジション変更
		m_Tp.method = UITweener.Method.Linear;
		m_Tp.style = UITweener.Style.Once;

		m_Ts.duration = 1.0f;				//スケール 変更
		m_Ts.method = UITweener.Method.Linear;
		m_Ts.style = UITweener.Style.Once;

		// Cleared so callers wait for the newly set tweens, not for flags left over from an
		// earlier run.
		m_bScaled = false;
		m_bPosition = false;
	}//************************************

	// player anim
	protected void SetAnim_CardIn() {
		m_SacrificeCardAnim.gameObject.SetActive(true);
		AnimationState ai = m_SacrificeCardAnim["Take 001"];
		ai.speed = 1.0f;

		// Insert speed by total: under 17 cards plays at 1x, 17 to 30 at 1.5x, and 31 or more at
		// 2x.
		if (m_CardTotal >= 17) {
			ai.speed = 1.5f;
			if (m_CardTotal >= 31) {
				ai.speed = 2f;
			}
		}
		m_SacrificeCardAnim.Play();
		SoundMng.Inst.SE.Play(SoundDefine.SE.SND3001);
	}

	protected void Inactive_CardIn() {
		m_SacrificeCardAnim.gameObject.SetActive(false);
	}

	protected void StartAnim_Card() {

		Vector3 destPos_First = CARD_FROT_POS;		// ポジション原点
		Vector3 destPos_Last  = CARD_FROT_POS;		// ポジション原点
		// The float range is multiplied by the factor from NGUIUtilAspectCheck, e.g. a factor of 1
		// moves the card between y 120 and y 40.
		destPos_First.y = (120.0f * NGUIUtilAspectCheck.GetScale() );
		destPos_Last.y  = (40.0f * NGUIUtilAspectCheck.GetScale() );

		m_Tp.from = destPos_First;
		m_Tp.to = destPos_Last;

		m_Tp.method = UITweener.Method.EaseInOut;
		m_Tp.style = UITweener.Style.PingPong;
		m_Tp.duration = 1.4f;
		m_Tp.eventReceiver = this.gameObject;
		// No finish callback, since a PingPong tween keeps running, so this float never sets
		// m_bPosition.
		m_Tp.callWhenFinished = string.Empty;
		m_Tp.enabled = true;
		m_Tp.Play(true);
	}//************************************

	// Methods

	protected void onFinishedScaling() {
		m_bScaled = true;
		m_Ts.enabled = false;
	}//************************************

	protected void onFinishedPositioning() {
		m_bPosition = true;
		m_Tp.enabled = false;
	}//************************************

	protected void onSkipFinishedPositioning() {
		if (m_DidEnd != null) {
			m_DidEnd();
		}

		// A floating PingPong tween keeps running; any other position tween is switched off once
		// the end action has run.
		if (m_Tp.style != UITweener.Style.PingPong) {
			m_Tp.enabled = false;
		}
	}//************************************

	protected void onSkipRedeathPositioning() {
		if (m_DidEnd != null) {
			m_DidEnd();
		}

		if (m_Tp.style != UITweener.Style.PingPong) {
			// Restarts the float only if the card was not already floating.
			StartAnim_Card();
		}
	}//************************************
}
