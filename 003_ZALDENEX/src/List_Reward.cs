/*
 * Builds one row of a quest reward list. Create instantiates the row prefab, names it after the
 * lot index, and stores the reward package and icon atlas. Unity later calls Start, which fills
 * the widgets from that stored state. The row has three item slots: slots backed by a reward are
 * drawn through the atlas, and unused slots are deactivated. Create must set the package and atlas
 * before Start runs, because Start reads both without checks.
 */
using System;
using UnityEngine;

public class List_Reward : MonoBehaviour {
    [SerializeField]
    private UILabel m_UILabel_PkgName;

    [SerializeField]
    private UILabel[] m_UILabel_ItemName;

    [SerializeField]
    private UISprite[] m_UISprite_Item;

    [SerializeField]
    private UISprite[] m_UISprite_Card;

    [SerializeField]
    private UISprite m_UISprite_Tag;

    /// <summary>
    /// Set only by Create. Start dereferences it, so a row instantiated any other way has no
    /// package.
    /// </summary>
    private UIRewardInfo.RewardPackage m_RewardPackage;

    private ItemIconAtlas m_Atlas;

    [SerializeField]
    private float m_PaddingLeft = 16f;

    public List_Reward() {
    }

    public static List_Reward Create(ZALDENEX.Net.Tm_quest_reward_lot_list _dat, ItemIconAtlas _atlas) {
        GameObject rewardObject = (GameObject) UnityEngine.Object.Instantiate(MCSceneAssets.Load("Quest/List_Reward"));
        // Appends the lot index padded to three digits, so index 7 adds "007" and rows can be told
        // apart by name.
        rewardObject.name += _dat.reward_lot_index.ToString("000");
        List_Reward listReward = rewardObject.GetComponent<List_Reward>();
        listReward.m_RewardPackage = new UIRewardInfo.RewardPackage(_dat);
        listReward.m_Atlas = _atlas;
        return listReward;
    }

    private void Start() {
        // Keeps x and y but forces z to 0 and the scale to one.
        base.transform.localPosition = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y, 0f);
        base.transform.localScale = Vector3.one;
        this.m_UILabel_PkgName.text = this.m_RewardPackage.GetPackageName();
        this.m_UISprite_Tag.enabled = this.m_RewardPackage.IsLucky();
        Vector3 tagPosition = this.m_UISprite_Tag.transform.localPosition;
        // Places the tag just right of the package name. Its x is the label's x, plus the rendered
        // text width, plus half the tag's own width. For example, a label at 10 with text 100 wide
        // and a tag 30 wide puts the tag centre at 125.
        tagPosition.x = this.m_UILabel_PkgName.transform.localPosition.x + this.m_UILabel_PkgName.GetTextWidth(true, UIFont.SymbolStyle.None) + this.m_UISprite_Tag.transform.localScale.x * 0.5f;
        this.m_UISprite_Tag.transform.localPosition = tagPosition;
        // Exactly three slots are walked, so each serialized array needs at least three entries.
        // Rewards past the third are not shown.
        for(int i = 0; i < 3; i++) {
            if(i < this.m_RewardPackage.m_RewardList.Count) {
                // Both sprites start disabled and are then handed to SetSprite with the reward's
                // type and ID.
                this.m_UISprite_Item[i].enabled = false;
                this.m_UISprite_Card[i].enabled = false;
                this.m_Atlas.SetSprite(this.m_UISprite_Item[i], this.m_UISprite_Card[i], this.m_RewardPackage.m_RewardList[i].m_Type, this.m_RewardPackage.m_RewardList[i].m_ID, CardResourceDefine.ESpriteType.eCard);
                this.m_UILabel_ItemName[i].SetLavelWithScaling(this.m_RewardPackage.m_RewardList[i].m_Name);
            }
            else {
                this.m_UISprite_Item[i].gameObject.SetActive(false);
                this.m_UISprite_Card[i].gameObject.SetActive(false);
                this.m_UILabel_ItemName[i].gameObject.SetActive(false);
            }
        }
    }
}
