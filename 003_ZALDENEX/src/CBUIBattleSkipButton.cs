/*
 * Decides once, in Init, whether the battle skip button is hidden, shown disabled with its closed
 * overlay, or shown enabled, and afterwards refreshes the remaining-time label every frame.
 * Replays always get an enabled button. Otherwise the player needs level 5, plus a finished
 * tutorial in the colosseum or a skippable enemy in missions. The colosseum also disables the
 * button while IsFirstArenaAfter15min holds.
 */
using UnityEngine;
using static BattleDefine;

public class CBUIBattleSkipButton : MCView
{
    /// <summary>
    /// スキップボタン.
    /// </summary>
    [SerializeField]
    UIButton	m_ButtonSkip	;

    [SerializeField]
    GameObject m_ButtonSkipClose;

    bool		m_Init		;

    SceneCardBattle m_Scene;
    /// <summary>
    /// 初期化.
    /// </summary>
    public void Init()
    {
        // Repeated calls do nothing once initialisation has completed.
        if (m_Init)
        {
            return;
        }
        m_Scene = GameMng.Inst.ThisScene<SceneCardBattle>();

        InitInternalLabel(false);
        InitInternalButton(false);
        InitInternalSprite();
        InitInternalPSP2Cursor();

        Labels["Label_Skip_Time"].SetLavelWithScaling(GetLimitTimeText());

        bool flag = true;
        bool close_flag = true;
        
        //リプレイ時は表示しない
        if ( !GameMng.Inst.isReplayBattle)
        {
            if (GameMng.Inst.isColosseumBattle)
            {
                //開始から１５分後はスキップ出来ない
                if (GameMng.Inst.ColosseumMng.IsFirstArenaAfter15min())
                    close_flag = false;

                //チュートがまだ終了してないくても出来なくする
                if (!GameMng.Inst.TutorialMng.IsEnd)
                    flag = false;
            }
            else
            {
                flag &= m_Scene.EnemyPlaeyrInfo.isSkip;
            }
            

            //プレイヤーLv
            MissionPlayerMng playr_mng = new MissionPlayerMng();
            // If a level-up is pending the level before it is checked, so rising from 4 to 5 in
            // this battle still hides the button.
            playr_mng.CheckLevel();

            if (playr_mng.isLvup)
            {
                //レベルアップしたら自分のレベルが直前のレベルから計算
                flag &= playr_mng.prevLv.Lv >= 5;
            }
            else
            {
                flag &= GameMng.Inst.PlayerInfo.Level >= 5;
            }
        }

        if ( ! flag)
        {
            m_ButtonSkip.gameObject.SetActive(false);
        }
        else
        {
            m_ButtonSkip.gameObject.SetActive(true);

            if (!close_flag )
            {
                
                m_ButtonSkip.SetEnable(false);
                m_ButtonSkipClose.gameObject.SetActive(true);
            }
            else
            {
                m_ButtonSkip.SetEnable(true);
                m_ButtonSkipClose.gameObject.SetActive(false);
            }
            
        }

        m_Init = true;
    }

	/// <summary>
	/// Update is called every frame, if the MonoBehaviour is enabled.
	/// </summary>
	void Update ()
    {
        // The label is refreshed only after Init has run.
        if (!m_Init) return;

        UpdateLimitTime();
	}

    //残り時間の表示更新
    void UpdateLimitTime()
    {
        Labels["Label_Skip_Time"].SetLavelWithScaling(GetLimitTimeText());
    }

    string GetLimitTimeText()
    {
        // One is added to the remaining minutes, so a RestMin of 0 is shown as 1.
        int rest_min = GameMng.Inst.ColosseumMng.FirstAfter15minEnd.RestMin + 1;
        string str = Localization.Localize("COLOSSEUM_BATTLE_SKIP_TIME");
        str = string.Format(str, rest_min.ToString());

        return str;
    }
}
