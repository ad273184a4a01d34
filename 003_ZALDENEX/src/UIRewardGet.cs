/*
 * Plays the random-reward reveal. Play finds the winning lot from the bonus index, picks the
 * special prefab for a lucky package or the normal one otherwise, and hands the package to the
 * prefab's component. Awake hides the object until the icon atlas is built, and Start shows the
 * item root that matches the reward count and fills its sprites. Update starts the icon tweens
 * once the effect animation passes iconDispTime, then after 5.5 seconds opens an OK dialog whose
 * destruction destroys this object and sets IsEnd.
 */
using UnityEngine;
using ZALDENEX;
using ZALDENEX.Net;
using System;

public class UIRewardGet : MonoBehaviour {

    [Serializable]
    public class ItemRoot
    {
        public GameObject m_Root;
        public UISprite[] m_UISprite_Card;
        public UISprite[] m_UISprite_Item;
        public TweenScale m_Tween;
    }
    [SerializeField]
    Motion             m_Motion;
    [SerializeField]
    ItemRoot[] m_ItemRoot;
    [SerializeField]
    UnityEngine.Animator             m_effRootAnimator;

	// ステップ数
	int m_Step;

	// タイムカウンタ
	float m_Time;

	// ダイアログ
	Dialog_SystemOk m_Dialog;

    UIRewardInfo.RewardPackage m_RewardPackage;

    ItemIconAtlas m_Atlas;

    const float iconDispTime = 0.62f;
    bool iconDisped = false;

    // 終了しているか
    public bool IsEnd { get; private set; }

    public static UIRewardGet Play(QuestInfo _questInfo)
    {
        // 当選番号を取得
        int bonusIndex = QuestMng.Inst.GetRocQuestGainBonus().LotBonusIndex;
        // A negative index throws, so the reveal never starts without a valid lot.
        if(bonusIndex < 0)
        {
            throw new Exception("当選番号が不正。LotBonusIndex = " + bonusIndex);
        }

        // 当選したパケージを取得
        var lotList = _questInfo.GetRewardLotList();
        // Find returns null when no lot has this index.
        var rewardLot = lotList.Find((a) => { return a.reward_lot_index == bonusIndex; });

        var rewardPackage = new UIRewardInfo.RewardPackage(rewardLot);

        string resource_ = rewardPackage.IsLucky() ? "Quest/UIRewardGet_Special" : "Quest/UIRewardGet_Normal";
        // prefabをインスタンス化
        var instance_    = (GameObject)GameObject.Instantiate(MCSceneAssets.Load(resource_));

        // Onにしない！（アトラスが出来たタイミングで表示する。）

        var this_        = instance_.GetComponent<UIRewardGet>();

        // Assigned after Instantiate has already run Awake; Start reads it later, once the object
        // is active.
        this_.m_RewardPackage = rewardPackage;

        return this_;
    }

    /// <summary>
    /// Deactivating first keeps the animation from flashing before the atlas exists; the atlas
    /// callback activates the object again.
    /// </summary>
    void Awake()
    {
		// 先だしで非表示にしておく。（アニメーションが瞬間的に表示されてしまうのを回避する処理）
		gameObject.SetActive(false);

        // アトラス作成
        m_Atlas = new ItemIconAtlas();
        m_Atlas.Init(() =>
        {
            // アトラス作成完了後に表示
            gameObject.SetActive(true);
        });
    }

    /// <summary>
    /// Root j is the layout for j + 1 rewards: 2 rewards shows root 1 and fills sprites 0 and 1,
    /// while the other roots are hidden. More rewards than roots hides every root.
    /// </summary>
    void Start()
    {
		// 前景・数量・と表示スプライトを取得
		int startIndex_	= m_RewardPackage.m_RewardList.Count - 1;
		for(int j=0; j<m_ItemRoot.Length; j++)
		{
			if(startIndex_==j)
			{
                m_ItemRoot[j].m_Root.SetActive(true);

                for (int i=0; i <= j; i++)
                {
                    m_Atlas.SetSprite(
                        m_ItemRoot [j].m_UISprite_Item[i],
                        m_ItemRoot [j].m_UISprite_Card[i],  
                        m_RewardPackage.m_RewardList [i].m_Type,
                        m_RewardPackage.m_RewardList [i].m_ID,
                        CardResourceDefine.ESpriteType.eCard
                    );
                }
            }
            else
            {
                m_ItemRoot[j].m_Root.SetActive(false);
            }
        }
    }

    void OnDestroy()
    {
        IsEnd = true;
    }

    void Update()
    {
        if (!iconDisped)
        {
            // normalizedTime is the fraction of layer 0's current state played, so the tweens
            // start once it passes 0.62 and only once, guarded by iconDisped.
            if (m_effRootAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > iconDispTime)
            {
                for(int i=0; i<m_ItemRoot.Length; i++)
                {
                    m_ItemRoot[i].m_Tween.enabled = true;
                }
                iconDisped = true;
            }
        }

        switch (m_Step)
		{
			// リザルト画面を表示させるタイミング
			case 0:
				// Time is summed from deltaTime until 5.5 seconds have passed, then the dialog
				// opens.
				if(m_Time < 5.5f)
				{
					// タイムカウンタに時間を加える
					m_Time += Time.deltaTime;
				}
				else
				{
					if (m_RewardPackage.IsLucky() == true)
					{
						// Dialogを展開
                        m_Dialog = Dialog_SystemOk.Open(Localization.Localize("RANDOM_REWARD_GET_DIALOG_SPECIAL", m_RewardPackage.GetPackageName()), true, true, true);
					}
					else
					{
						// Dialogを展開
						m_Dialog = Dialog_SystemOk.Open(Localization.Localize("RANDOM_REWARD_GET_DIALOG_NORMAL", m_RewardPackage.GetPackageName()), true, true, true);
					}

					m_Dialog.DidOk += onDialogOK;
					m_Dialog.OnDestroyEvent += onDialogDestroy;
					
					m_Step++;
				}
				break;
			// Step 1 waits; the object is destroyed through the dialog's destroy event.
			case 1:
				break;
		}
	}

	private void onDialogOK()
	{
		// ダイアログ消す
		m_Dialog.Dispose();
	}

	/// <summary>
	/// Destroying the object runs OnDestroy, which sets IsEnd for anyone polling it.
	/// </summary>
	private void onDialogDestroy()
	{
		Destroy(gameObject);
	}
}
