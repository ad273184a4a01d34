/*
 * One row of the rival list. It fills the rival icon, rank, attack, name, battle state and bonus
 * point display from a ColosseumRivalInfo and raises DidEnter when its battle button is pressed.
 * NPC rivals show the official name label and windows in place of the normal name. Battled rivals
 * get a gray button with its collider disabled and a WIN or LOSE result sprite. BtnBattle disables
 * the button while the owner handles entry and enables it again only if the callback reports
 * failure.
 */
using System;
using UnityEngine;
using System.Linq;


public class UIColRivalPnl : MCView , IDisposable
{
    public   GameObject ViewPsnPlayerInfoIcon;
    private  ColosseumRivalInfo m_Info = null;
    // ================================================================================
    // delegates
    // ================================================================================

    // リスト表示アニメーションの変数
    private static readonly float   BONUS_ALPHA_ANIM_DELAY    = 0F;
    private static readonly float   BONUS_ALPHA_ANIM_DURATION = 1F;

    // ボーナスポイント
    private static readonly int[]   BONUS_RANK = new int[] {100, 50, 20, 10, 5 };
    
    public event Action<ColosseumRivalInfo, Action<bool>> DidEnter;

    // ================================================================================
    // IDisposable members
    // ================================================================================
    public void Dispose()
    {
        DidEnter = null;

        GameObject.Destroy(this.gameObject);
    }
    
    // ================================================================================
    // public methods
    // ================================================================================
	public void Init(ColosseumRivalInfo rivalInfo)
    {
		m_Info = rivalInfo;

        InitInternalLabel(false);
        InitInternalButton(true);
        InitInternalSprite ();

		//何処から読まれてもラベルが更新されるようにして置く
		CharaIconLoadApply charaIcon = transform.FindChild("Player_Face").gameObject.AddComponent<CharaIconLoadApply>();
		charaIcon.MY_CHARA = false;
		charaIcon.CHARA_NO = m_Info.Icon;

		//サークルが必要な場合の処理を追加
		IconFrameApply iconApply = transform.FindChild("ArenaRanker_BG").gameObject.GetComponent<IconFrameApply>();
        // The rank frame follows IsDeathRank only after the tutorial; during it the frame is
        // always off.
        if (TutorialMng.Inst.IsEnd)
        {
		    iconApply.SwitchDisp(rivalInfo.IsDeathRank);
        }
        else
        {
		    iconApply.SwitchDisp(false);
        }

        Labels["Label_Attack"].text = m_Info.AverageStr;
		Labels["Label_Rank"].text = m_Info.RankStr;
		Labels["Label_Name"].text = m_Info.Name;
		Labels["Label_NameOfficial"].SetLavelWithScaling(m_Info.Name);
		
		bool	isNpc	= (m_Info.UserType == ColosseumDefine.EUserType.NPCUser);

		Labels["Label_Name"].gameObject.SetActive(!isNpc);
		Labels["Label_NameOfficial"].gameObject.SetActive(isNpc);
		transform.FindChild("Tex_Official").gameObject.SetActive(isNpc);				// 「公」説明文
		transform.FindChild("Window_Official").gameObject.SetActive(isNpc);
		
		transform.FindChild("Window_Official_bg").gameObject.SetActive(isNpc);


        // Any state other than eNoBattle counts as battled, and the code expects such states to be
        // eWin or a loss.
        bool isBattled = (m_Info.State != ColosseumDefine.ERivalState.eNoBattle);

        // 対戦済みか？
        UIButtonMessage button = Buttons["Button_Battle"];
        if (isBattled)
        {
            UISlicedSprite backGround   = button.GetComponentInChildren<UISlicedSprite>();
            UILocalize[]   localizeArray = button.GetComponentsInChildren<UILocalize>();
            foreach (var localize in localizeArray)
            {
                 // キーが 戦う の時だけ入れ替える
                if(localize.key.CompareTo("TEX_COLISEUM_SB_002") == 0)
                {
                    UISprite sprite = localize.GetComponent<UISprite>();
                    button.GetComponent<Collider>().enabled = false;
                    backGround.spriteName = "Button_Thick_Gray";
                    localize.key = "TEX_COLISEUM_SB_003";
                    sprite.spriteName = "Text_battle_No";
                    localize.Localize();
                    break;
                }
            }
        }

        // ボーナスポイント

        SetBonusPoint(rivalInfo.Point);

		UISprite result_sprite = transform.FindChild ("Tex_Result").GetComponent<UISprite> ();
		result_sprite.enabled = isBattled;
		if (isBattled) {
			bool win = (m_Info.State == ColosseumDefine.ERivalState.eWin);
			result_sprite.spriteName = win ? "text_WIN" : "text_LOSE";
		}
    }

    /// <summary>
    /// Disables the first UIButton in the children to block repeat presses. With no DidEnter
    /// subscriber it stays disabled, and after a successful entry it is left disabled.
    /// </summary>
    private void BtnBattle()
    {
        transform.GetComponentInChildren<UIButton>().isEnabled = false;
        if (DidEnter != null)
        {
            DidEnter(m_Info,  (bool success)=>
            {
                if (!success)
                {
                    transform.GetComponentInChildren<UIButton>().isEnabled = true;            
                }
            });
        }
    }

    /// <summary>
    /// Adds a ping-pong fade from 1 to 0 over 1 second with no delay, reset and played forward.
    /// </summary>
    private void SetBonusAlphaAnim(GameObject obj)
    {
         var alphaTween = obj.AddComponent<TweenAlpha>(); 
         alphaTween.from = 1.0f;
         alphaTween.to = 0.0f;
         alphaTween.style = UITweener.Style.PingPong;
         alphaTween.delay = BONUS_ALPHA_ANIM_DELAY;
         alphaTween.duration = BONUS_ALPHA_ANIM_DURATION;
         alphaTween.enabled = true;
         alphaTween.Reset();
         alphaTween.Play(true);
    }

    /// <summary>
    /// Chooses the first threshold the point reaches, and the last one when none is reached.
    /// Example: 60 gives index 1, so the icon uses key TEX_COLISEUM_016 and Label_Bonus_2 shows
    /// "+50". A point of 3 gives index 4 and "+5". The label shows the threshold, not the point
    /// itself.
    /// </summary>
    private void SetBonusPoint(int point)
    {
        int index = BONUS_RANK.Length-1;
        for (int i = 0; i < BONUS_RANK.Length; i++)
        {
            if (point >= BONUS_RANK[i])
            {
                index = i;
                break;
            }
        }

        // イメージ名はローカライズの通し番号から取得（TEX_COLISEUM_015からなので、+14の数値にした）
        Sprites["Icon_Bonus"].spriteName  = Localization.Localize("TEX_COLISEUM_" + (index + 14 + 1).ToString("000"));

        // ラベル名は定義された名前からそれぞれ取得
        for (int i=0;i<BONUS_RANK.Length;i++)
        {
            if (i != index)
            {
                // The other tiers' labels are disabled, not cleared.
                Labels["Label_Bonus_" + (i + 1).ToString()].enabled = false;
            }
            else
            {
                Labels["Label_Bonus_" + (i + 1).ToString()].text = "+" + BONUS_RANK[i];
            }
        }
    }
}
