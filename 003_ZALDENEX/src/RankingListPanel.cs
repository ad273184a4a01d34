/*
 * Fills one row of the colosseum ranking list. When Init gets a server ranking entry, it fills in
 * the decoded player name, the point label, the avatar icon, the legend frame and the own-row
 * frame. When it gets no entry, it shows a placeholder: dashes, zero points, hidden icons, and a
 * rank computed from the row's Index and page. SetRanking then picks the medal art for ranks 1 to
 * 3, or an ordinal text for other ranks. SetRankingSprite sets the league judgement icon only when
 * a template id was passed.
 */
using UnityEngine;
using System;

public class RankingListPanel : MCView
{
    [SerializeField]
    private GameObject TextPosition1st;
    [SerializeField]
    private GameObject TextPosition2nd;
    [SerializeField]
    private GameObject TextPosition3rd;
    [SerializeField]
    private GameObject MyFrame;
    [SerializeField]
    private UISprite spriteTextPosition;
    [SerializeField]
    private UISprite spriteBG;
    [SerializeField]
    private UISprite spritePlayerIcon;
    [SerializeField]
    private UISprite spriteRankingIcon;
    [SerializeField]
    private UILabel labelArenaPoint;
    [SerializeField]
    private UILabel labelPlayerName;
    [SerializeField]
    private UILabel labelRankingNum;
    [SerializeField]
    private IconFrameApply iconFrame;

    /// <summary>
    /// Zero-based position of the row within a page. RankingWnd sets it once, when it creates the
    /// row.
    /// </summary>
    public int Index { get; set; }
    private int ColosseumTemplateId { get; set; }
    private int LeagueIndex { get; set; }
    private int PageIndex { get; set; }

    private ZALDENEX.Net.RocColosseumRanking rocColosseumRanking;

    /// <summary>
    /// Only called when there is no entry. With the default pageIndex 0 the result is Index + 1.
    /// Otherwise pages count from 1 and each holds RANKING_ITEM_NUM rows; with, say, 50 rows per
    /// page, Index 4 on page 3 gives 5 + 2 * 50 = 105.
    /// </summary>
    private int GetDummyRank()
    {
        if (rocColosseumRanking == null && PageIndex == 0)
        {
            return Index + 1;
        }
        return Index + 1 + (PageIndex - 1) * ColosseumDefine.RANKING_ITEM_NUM;
    }

    public void Init(ZALDENEX.Net.RocColosseumRanking roc = null, int colosseumTemplateId = -1, int leagueIndex = -1, int pageIndex = 0)
    {
        rocColosseumRanking = roc;
        ColosseumTemplateId = colosseumTemplateId;
        LeagueIndex = leagueIndex;
        PageIndex = pageIndex;

        if (rocColosseumRanking != null)
        {
            iconFrame.SwitchDisp(roc.IsColosseumLegend == 1);
            spritePlayerIcon.gameObject.SetActive(true);

            labelPlayerName.text = ZALDENEXNetAPI.UTF8Base64ToString(roc.PlayerName);
            labelArenaPoint.text = LocalizeName.Quantity(roc.Point, "COLOSSEUM_RESULT_007", "COLOSSEUM_RESULT_007S", true);

            CharaIconLoadApply charaIconApply = spritePlayerIcon.gameObject.GetComponent<CharaIconLoadApply>();
            charaIconApply.MY_CHARA = false;
            charaIconApply.CHARA_NO = AvatarInfo.GetInfoByID(roc.Icon).No;
            charaIconApply.Reset();

            SetRanking(roc.Rank);
            SetRankingSprite(roc.Rank);

            // The own-row frame is switched both on and off here. Init is called again on the same
            // row for different entries, so a frame left on from an earlier entry must be cleared.
            if (GameMng.Inst.PlayerInfo.PlayerID == roc.PlayerId)
            {
                MyFrame.SetActive(true);
            }
            else
            {
                MyFrame.SetActive(false);
            }
        }
        else
        {
            // This is an empty slot beyond the returned entries. The legend frame, the avatar and
            // the own-row frame are hidden, and the rank is computed rather than read from the
            // server.
            iconFrame.SwitchDisp(false);
            labelPlayerName.text = "--------------";
            labelArenaPoint.text = LocalizeName.Quantity(0, "COLOSSEUM_RESULT_007", "COLOSSEUM_RESULT_007S", true);
            spritePlayerIcon.gameObject.SetActive(false);
            MyFrame.SetActive(false);

            SetRanking(GetDummyRank());
            SetRankingSprite(GetDummyRank());
        }
    }

    /// <summary>
    /// Ranks 1 to 3 show their own position text object and background, and the number label is
    /// cleared. Every other rank hides those objects and writes the number, then RANKING_SUFFIX,
    /// then an ordinal suffix.
    /// </summary>
    private void SetRanking(int rank)
    {
        switch (rank)
        {
            case 1:
                spriteTextPosition.gameObject.SetActive(true);
                TextPosition1st.SetActive(true);
                TextPosition2nd.SetActive(false);
                TextPosition3rd.SetActive(false);
                spriteBG.spriteName = "RankList_BG_1st";
                labelRankingNum.text = string.Empty;
                break;

            case 2:
                spriteTextPosition.gameObject.SetActive(true);
                TextPosition1st.SetActive(false);
                TextPosition2nd.SetActive(true);
                TextPosition3rd.SetActive(false);
                spriteBG.spriteName = "RankList_BG_2nd";
                labelRankingNum.text = string.Empty;
                break;

            case 3:
                spriteTextPosition.gameObject.SetActive(true);
                TextPosition1st.SetActive(false);
                TextPosition2nd.SetActive(false);
                TextPosition3rd.SetActive(true);
                spriteBG.spriteName = "RankList_BG_3rd";
                labelRankingNum.text = string.Empty;
                break;

            default:
                spriteTextPosition.gameObject.SetActive(false);
                TextPosition1st.SetActive(false);
                TextPosition2nd.SetActive(false);
                TextPosition3rd.SetActive(false);
                spriteBG.spriteName = "RankList_BG";

                string str = string.Empty;
                // The last two digits are checked first, so ranks ending in 11, 12 or 13 get
                // ORDINAL_NUMBER_04 instead of the ones-digit suffix. Example: 112 leaves 12, so
                // the key is ORDINAL_NUMBER_04; 122 leaves 22, then 122 % 10 = 2, so the key is
                // ORDINAL_NUMBER_02; 104 ends in 4, so the key is ORDINAL_NUMBER_04.
                int _tens_place = rank % 100;
                switch (_tens_place)
                {
                    case 11:
                    case 12:
                    case 13:
                        str = Localization.Localize("ORDINAL_NUMBER_04");
                        break;

                    default:
                        _tens_place = rank % 10;
                        switch (_tens_place)
                        {
                            case 1:
                            case 2:
                            case 3:
                                str = Localization.Localize("ORDINAL_NUMBER_0" + _tens_place);
                                break;

                            default:
                                str = Localization.Localize("ORDINAL_NUMBER_04");
                                break;
                        }
                        break;
                }

                labelRankingNum.SetLavelWithScaling(rank.ToString() + Localization.Localize("RANKING_SUFFIX") + str);
                break;
        }
    }

    private void SetRankingSprite(int rank)
    {
        // Skipped when Init got the default template id -1, so the icon keeps whatever an earlier
        // Init set. The judged rank becomes part of the sprite name Icon_Rank_..., and
        // MakePixelPerfect resizes the sprite to its native size.
        if (ColosseumTemplateId > -1)
        {
            spriteRankingIcon.spriteName = "Icon_Rank_" + ColosseumDataMng.GetJudgeRank(ColosseumTemplateId, LeagueIndex, rank, false);
            spriteRankingIcon.MakePixelPerfect();
        }
    }
}
