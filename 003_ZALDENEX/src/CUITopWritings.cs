/*
 * Controls the action button and campaign banner on the campaign top screen. Init loads the banner
 * atlas from local data. Only if that load succeeds does it apply the sprite and wire the banner
 * to BtnCampaign; it then hides the object. Valid shows the object and picks the register button,
 * the join button or no button from the campaign state and the player state. Buttons call their
 * handlers by name through UIButtonMessage. BannerTapLockTimer counts down in Update so banner
 * taps within a second of an accepted one are ignored.
 */
using UnityEngine;
using ZALDENEX;

public class CUITopWritings : MonoBehaviour 
{
    [SerializeField]
    private UIButtonMessage Button;

    [SerializeField]
    private UIButtonMessage BannerButton = null;

    /// <summary>
    /// キャンペーン バナー バックグラウンド
    /// </summary>
    private UISprite BannerBG = null;

    /// <summary>
    /// キャンペーン バナーを押したときの、ロックタイマー
    /// </summary>
    private float BannerTapLockTimer = 0f;

    public void Init()
    {
        // Uses the first UISprite under the banner button.
        BannerBG = BannerButton.GetComponentInChildren<UISprite>();

        // 最初は押せないように。
        ZALDENEXApp.SharedInstance.BannerAsset.LoadFromLocal(BannerAssetManager.EBanner.eCampaign, (success, atlas) =>
        {
            if (success && atlas != null)
            {
                string sprite_name = BannerBG.spriteName;
                if (Localization.instance.StartingLanguage == NCLanguage.English)
                {
                    // English adds a suffix, so a sprite name X becomes X_Eng.
                    sprite_name += "_Eng";
                }

                // UIAtlas を参照した際、LocalScale が変更される。
                // UIAtlas を参照前の LocalScale を留める事で回避する。
                Vector3 restore_scale = BannerBG.transform.localScale;
                BannerBG.atlas = atlas;
                BannerBG.spriteName = sprite_name;
                BannerBG.transform.localScale = restore_scale;

                // Sizes the sprite to its atlas pixels after the saved scale is restored.
                BannerBG.MakePixelPerfect();
                BannerButton.target = gameObject;
                BannerButton.functionName = "BtnCampaign";
            }
        },
        null);

        // Runs as soon as the load is requested, whether or not the callback has run yet.
        Invalid();
    }

    #region 【ボタン】

    /// <summary>
    /// 申し込むボタンを押したとき
    /// </summary>
    private void BtnSignUp()
    {
        // Sign-up and join both end the join step on the campaign scene.
        GameMng.Inst.ThisScene<SceneCampaign>().EndJoin();
    }

    /// <summary>
    /// マッチング開始時 
    /// </summary>
    private void BtnJoin()
    {
        GameMng.Inst.ThisScene<SceneCampaign>().EndJoin();
    }
    #endregion

    /// <summary>
    /// ボタンに設定
    /// </summary>
    private void BtnCampaign()
    {
        // A tap is accepted only when the timer is 0 or below; e.g. a tap 0.5 s after an accepted
        // one is dropped.
        if (0 < BannerTapLockTimer)
        {
            return;
        }
        BannerTapLockTimer = 1f;

        GameMng.Inst.ThisScene<SceneCampaign>().SetCampaignInfo();
    }

    /// <summary>
    /// 表示する
    /// </summary>
    public void Valid()
    {
        gameObject.SetActive(true);

        // With no campaign, the button is hidden and banner taps are blocked by disabling its
        // collider.
        if (GameMng.Inst.PlayerInfo.Campaign.IsExist == false)
        {
            HideButton();
            BannerButton.GetComponent<Collider>().enabled = false;
            return;
        }

        // Refreshes the key-input cursor list.
        PSP2KeyInput.UpdateCursorList();

        switch (GameMng.Inst.PlayerInfo.Campaign.State)
        {
            // During registration, only players with no state get the register button.
            case CampaignDefine.EState.eRegister:
                switch (GameMng.Inst.PlayerInfo.Campaign.PlayerState)
                {
                    case CampaignDefine.EPlayerState.eNone:
                        SetRegisterButton();
                        break;

                    default:
                        HideButton();
                        break;
                }
                break;

            // While open: no state gets register, matching hides the button, started gets join;
            // any other player state leaves the button unchanged.
            case CampaignDefine.EState.eOpen:
                switch (GameMng.Inst.PlayerInfo.Campaign.PlayerState)
                {
                    case CampaignDefine.EPlayerState.eNone:
                        SetRegisterButton();
                        break;

                    case CampaignDefine.EPlayerState.eMatching:
                        HideButton();
                        break;

                    case CampaignDefine.EPlayerState.eStart:
                        SetJoinButton();
                        break;
                }
                break;

            // Collecting and closed both hide the button and block the banner.
            case CampaignDefine.EState.eCollect:
            case CampaignDefine.EState.eClose:
                HideButton();
                BannerButton.GetComponent<Collider>().enabled = false;
                break;
        }
    }

    /// <summary>
    /// 非表示にする
    /// </summary>
    public void Invalid()
    {
        gameObject.SetActive(false);
    }

    private void SetRegisterButton()
    {
        Button.target = gameObject;
        Button.functionName = "BtnSignUp";

        SetButton("Button_Yellow_L", "Text_SignUp", "TEX_CAMP_TOP_BN_000");
    }

    private void SetJoinButton()
    {
        Button.target = gameObject;
        Button.functionName = "BtnJoin";

        SetButton("Button_Yellow_L", "Text_Join", "TEX_CAMP_TOP_BN_001");
    }

    private void HideButton()
    {
        // The button stays hidden until SetButton shows it again.
        Button.gameObject.SetActive(false);
    }

    /// <summary>
    /// Expects the button to have children named Background and Text; Text needs both a UISprite
    /// and a UILocalize.
    /// </summary>
    private void SetButton(string bgSpriteName, string textSpriteName, string localizeKey)
    {
        UISprite buttonBG = Button.transform.FindChild("Background").GetComponent<UISprite>();
        UISprite buttonText = Button.transform.FindChild("Text").GetComponent<UISprite>();
        UILocalize localize = Button.transform.FindChild("Text").GetComponent<UILocalize>();

        buttonBG.spriteName = bgSpriteName;
        buttonText.spriteName = textSpriteName;
        localize.key = localizeKey;
        localize.Localize();
        Button.gameObject.SetActive(true);
    }

    private void OnDestroy()
    {
        // Drops the atlas reference when this object is destroyed.
        if (BannerBG != null)
        {
            BannerBG.atlas = null;
        }
    }

    private void Update()
    {
        // Counts the lock down by frame time until it reaches 0 or below.
        if (0 < BannerTapLockTimer)
        {
            BannerTapLockTimer -= Time.deltaTime;
        }
    }
}
