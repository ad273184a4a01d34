/*
 * Shows a hunt stage's rare cards as a horizontally scrolling row. Init loads the card prefab,
 * sets the caution label and hides the card group. SetCard then creates one sprite per rare card,
 * and SetScrollAnim starts a short load wait. Update runs LoadWait, which reveals the group,
 * applies each card's sprite again and starts the slide-in tween. After that the step stays
 * outside eWait and eLoadWait, so each frame Scroll shows or hides the arrows from the drag
 * panel's x position.
 */
using UnityEngine;

public class HSUIRareCard : MCView
{
	private enum EStep {
		eInit = 0,
		eWait,				// 常時
		eLoadWait,			// テクスチャロード待機
		eScrollAnim,		// スクロールバーアニメーション(イベント通知あり)
	};

	private const int DISP_CARD_MAX			= 3;		// 3枚分のカードを表示する
	private const float LOAD_WAIT_TIME		= 0.0f;		// 0或いは0.1推奨
	private const float SCROLL_ANIM_TIME	= 0.4f;		// 0.4 x target scroll value(two-card wide)

	[SerializeField]
	private GameObject m_Right_Anchor;		// カード置きonオフグループ
	[SerializeField]
	private UISprite m_UISprite_Scroll_L;
	[SerializeField]
	private UISprite m_UISprite_Scroll_R;
	[SerializeField]
	private UIDraggablePanel m_DragPanel;	// アニメーション用パネル
	[SerializeField]
	private UIPanel m_Panel;				// カード描画パネル(スクリプトは無し)

	private GameObject m_Prefabs;			// 生成カードプレハブ
	private GameObject[] m_UICardAry;		// 生成カードオブジェクトテーブル
	private EStep m_Step;					// ステップ
	private float m_Time;					// カード生成タイマ
	private int m_PosCount;					// 生成タイミング取得
	private float m_Card_SizeX;				// カードサイズ(x方向)
	private HuntStageInfo m_StageInfo;		// ステージ情報

	// Constructor
	public HSUIRareCard()
	{
	}

	// Init
	public void Init(HuntStageInfo info)
	{
		// ローカライズ初期化
		InitInternalLabel(false);

		// プレハブロード
		m_Prefabs = MCSceneAssets.Load("HuntSelect/Sprite_card") as GameObject;

		// ウエイト状態
		m_Step = EStep.eWait;

		// スクロール矢印オフ
		m_UISprite_Scroll_L.gameObject.SetActive(false);
		m_UISprite_Scroll_R.gameObject.SetActive(false);

		m_StageInfo = info;
		m_PosCount = 0;
		m_UICardAry = new GameObject[0];
		// Card width for the scroll limits comes from the prefab's local x scale, so the prefab
		// has to be loaded on the line above first.
		m_Card_SizeX = m_Prefabs.transform.localScale.x;

		// ラベルセット
		if (m_StageInfo.isLimited) {
			// Limited stages build the key from the hunt ID in unpadded lowercase hex, e.g. ID 26
			// gives HUNT_SELECT_RARE_1a.
			Labels["Label_caution"].text = Localization.Localize("HUNT_SELECT_RARE_" + info.HuntID.ToString("x"));
		} else {
			Labels["Label_caution"].text = Localization.Localize("HUNT_SELECT_RARE_01");
		}

		// 無効
		SetDisp(false);
	}
	
	public void SetDisp(bool disp)
	{
		m_Right_Anchor.SetActive(disp);
	}

	public bool IsShowRare()
	{
		// True only from SetScrollAnim until the first LoadWait pass that completes, while the
		// cards are still hidden.
		return m_Step == EStep.eLoadWait;
	}

	// カード設定
	public void SetCard()
	{
		// クリア
		ClearCard();

		// カード生成
		CreateCard(m_StageInfo);
	}

	// スクロールバーのアニメーションを設定する
	public void SetScrollAnim()
	{
		m_Time	= 0.0f;
		// Update picks up this step on the next frame and runs LoadWait, which indexes m_UICardAry
		// by the rare card list, so SetCard must have run before this.
		m_Step	= EStep.eLoadWait;
	}

	// クリア
	private void ClearCard()
	{
		// With no cards there is nothing to destroy, and m_PosCount keeps its value, which is 0
		// right after Init.
		if (m_UICardAry.Length == 0) { return ; }

		// カード削除
		for (int j=0; j<m_UICardAry.Length; ++j) {
			Object.Destroy(m_UICardAry[j]);
		}

		// カウンタクリア
		m_PosCount = 0;
	}

	// 生成
	// カードの最大数を位置調整用生成枚数としてカードのサイズを算出し、
	// カードの主テクスチャのみのリソースデータをもとに描画する
	private void CreateCard(HuntStageInfo info)
	{
		if (info == null) { return ; }

		int[] rareCard = info.GetRareCardList();
		if (rareCard == null) { return ; }

		UIGrid parent = base.transform.GetComponentInChildren<UIGrid>();

		// カード分繰り返し
		int count = 0;
		m_UICardAry = new GameObject[rareCard.Length];
		// m_PosCount is both the array index and the name suffix, so it must be 0 on entry; e.g.
		// three cards become Card00, Card01 and Card02.
		do {
			GameObject obj = Object.Instantiate(m_Prefabs) as GameObject;
			obj.gameObject.name = "Card" + m_PosCount.ToString("00");
			ParentChild.MakeParentChild(parent.gameObject, obj);

			m_UICardAry[m_PosCount] = obj;

			obj.AddComponent<EditCardTex>();
			EditCardTex edit = obj.GetComponent<EditCardTex>();
			UISprite target = obj.GetComponent<UISprite>();
			// Starts loading the card's main texture into its UISprite from the card's prefab path
			// and sliced sprite name; LoadWait sets the sprite name again later.
			edit.LoadToSetAtlas_Direct(CardResourceDefine.ESpriteType.eCard, CardResources.GetPrefabPath(rareCard[m_PosCount]), ref target, CardResources.GetResourceData(rareCard[m_PosCount]).GetSlicedName(CardResourceDefine.ESpriteType.eCard));

			++m_PosCount;
		} while (++count < rareCard.Length);

		// カード再配置
		parent.Reposition();
	}

	// フレーム処理
	public void Update()
	{
		// Any step other than eWait and eLoadWait, eInit included, falls through to Scroll.
		switch (m_Step) {
		case EStep.eWait:
			break;
		case EStep.eLoadWait:
			LoadWait();
			break;
		case EStep.eScrollAnim:
		default:
			Scroll();
			break;
		}
	}

	// スクロール
	private void SetScroll(bool left, bool right)
	{
		m_UISprite_Scroll_L.enabled = left;
		m_UISprite_Scroll_R.enabled = right;
	}

	private void Scroll()
	{
		// Fewer than three cards hides both arrows. Otherwise, with card width 100 and 5 cards,
		// size is 106 and maxPos is -(106 × 1.7) = -180.2. An x at or above 0 shows only the right
		// arrow, an x below -180.2 only the left, and anything between shows both.
		if (m_PosCount < DISP_CARD_MAX) {
			// 矢印スプライト無効
			SetScroll(false, false);
		} else {
			// カード総数が表示できる枚数よりも多い時のみ
			Vector3 pos = m_DragPanel.transform.localPosition;

			// カードサイズ
			float size = m_Card_SizeX + 6.0f;

			// パネル最大値
			float maxPos = -(size * (m_PosCount - 3.3f));

			// スクロールによる矢印有効無効
			if (pos.x >= 0) {
				// 右矢印移動出来る状態(無効)
				SetScroll(false, true);
			} else if (pos.x < maxPos) {
				// 左矢印移動可能(無効)
				SetScroll(true, false);
			} else {
				// 双方向移動可能
				SetScroll(true, true);
			}
		}
	}

	// テクスチャロード待機処理
	private void LoadWait()
	{
		// 時間更新
		m_Time += Time.deltaTime;

		// テクスチャロードが終了するまで待機
		if (m_Time > LOAD_WAIT_TIME) {
			// LOAD_WAIT_TIME is 0, so this branch runs on the first frame with a positive
			// deltaTime.
			m_Time = 0.0f;

			// カード有効
			SetDisp(true);

			// 主テクスチャの再取得
			int[] rareCard = m_StageInfo.GetRareCardList();

			// カードが設定されていない時終了
			if (rareCard == null) { onLoadEnd(); return ; }

			// The list is fetched again and walked by index, so it must be as long as when SetCard
			// built m_UICardAry.
			for (int i=0; i<rareCard.Length; ++i) {
				EditCardTex edit = m_UICardAry[i].GetComponent<EditCardTex>();
				UISprite target = m_UICardAry[i].GetComponent<UISprite>();
				edit.SetSpriteTarget(ref target, CardResources.GetResourceData(rareCard[i]).GetSlicedName(CardResourceDefine.ESpriteType.eCard));
			}

			// スクロール
			onLoadEnd();
		}
	}

	// カード配置
	private void SetCardPos(GameObject cardObj, int cardNum)
	{
		// Places a card at card width times its index, e.g. width 100 and index 2 give x 200; y
		// and z are kept.
		float x = m_Card_SizeX;
		Vector3 pos = cardObj.transform.localPosition;
		pos.x = x * cardNum;
		cardObj.transform.localPosition = pos;
	}

	// テクスチャロード完了コールバック
	private void onLoadEnd()
	{
		// ステップ更新
		m_Step = EStep.eScrollAnim;

		// アニメ設定
		TweenPosition tween = base.transform.GetComponentInChildren<TweenPosition>();
		// The clip range x and z and the tween's end x are multiplied by the aspect scale on every
		// call, so a second call would scale them again.
		Vector4 range = m_Panel.clipRange;
		range.x = range.x * NGUIUtilAspectCheck.GetScale();
		range.z = range.z * NGUIUtilAspectCheck.GetScale();
		m_Panel.clipRange = range;
		Vector3 to = tween.to;
		to.x = to.x * NGUIUtilAspectCheck.GetScale();
		tween.to = to;
		tween.enabled = true;
		// Reset rewinds the tween before it plays forward, so the slide starts from its beginning
		// even if it has run before.
		tween.Reset();		// 一旦リセット
		tween.Play(true);	// 即時再生
	}

	// アニメ完了コールバック
	private void onFinishAnim()
	{
		// ウエイト状態
		m_Step = EStep.eWait;
	}
}
