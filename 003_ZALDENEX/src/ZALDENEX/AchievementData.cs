/*
 * Keeps the player's achievement counters, saves them through Pack and Unpack as a fixed-order
 * object array, and turns each value into progress rates for GameMng.Inst.AchievementMng. The
 * Update_ and UpdateFrom_ methods react to game events or server messages by raising one counter
 * through AddLimmit, which caps it and sets the m_isSave flag, and most then call the matching
 * Report_ method. Report sends one rate per threshold in an AchievementDefine data set and, when
 * the flag is set, writes the local achievement data once and clears the flag. Collection,
 * FameLevel, QuestClear and Colosseum_Win are not stored here but read from GameMng on every
 * access, so they are never packed. Unpack also sets the baseline that DP reporting measures from.
 */
namespace ZALDENEX
{
    public class AchievementData : IMsgPackSerializable
    {
        /// <summary>
        /// Equals 16777215; AddLimmit never lets a counter pass it, and 16777215 * 100 = 1677721500
        /// still fits an int, so the count*100 in Report stays within range.
        /// </summary>
        private const int NUM_LIMMIT = (1 << 24) - 1;        //  カウンタ上限値

        private int m_Login = 0; // ログイン回数

        private int m_DP = 0; // 獲得DP
        
        private int m_Invitation = 0; // 招待
        
        private int m_Colosseum_Battle = 0; // 闘技場
        
        private int m_Colosseum_RankS_Plus = 0; // 闘技場
        private int m_Colosseum_RankS = 0; // 闘技場
        private int m_Colosseum_RankA_Plus = 0; // 闘技場
        private int m_Colosseum_RankA = 0; // 闘技場
        private int m_Colosseum_RankB_Plus = 0; // 闘技場
        private int m_Colosseum_RankB = 0; // 闘技場
        private int m_Colosseum_RankC = 0; // 闘技場
        private int m_Colosseum_RankD = 0; // 闘技場

        private int m_Mission_Win = 0; // 防衛本能
        
        private int m_Mission_TrapFalse = 0; // 罠回避数

        private int m_Hunt = 0; // 出撃
        
        private int m_Capture = 0; // 捕縛
        
        private int m_Merge = 0; // 式札合成
        
        private int m_Cocktail = 0; // 八芒星合成
        
        /// <summary>
        /// Colosseum template id of the last rank result already counted, saved with the counters
        /// so that a repeated player status message for the same previous template is not counted
        /// twice.
        /// </summary>
        private int m_Colosseum_TemplateIdPrev = 0;
        
        /// <summary>
        /// DP total at the last DP report (or at Unpack); it is not packed, so after each load the
        /// 150-point step is measured from the loaded total.
        /// </summary>
        private int m_DPOld;
        
        /// <summary>
        /// Set by every AddLimmit call and cleared after Report writes the data, so several counter
        /// changes lead to one write on the next Report of any kind.
        /// </summary>
        private bool m_isSave = false;
        
        
        
        
        /// <summary>
        /// ログイン回数
        /// </summary>
        public int Login { get {return m_Login;} }

        /// <summary>
        /// 獲得DP
        /// </summary>
        public int DP { get {return m_DP;} }

        /// <summary>
        /// 招待
        /// </summary>
        public int Invitation { get {return m_Invitation;} }

        /// <summary>
        /// 式札収集
        /// </summary>
        public int Collection { get {return GameMng.Inst.PlayerInfo.Collection.CollectionNum;} }

        /// <summary>
        /// 闘技場最大勝利数
        /// </summary>
        public int Colosseum_Win
        {
            // Takes the player's stored total win count, and falls back to the colosseum manager's
            // count only while that stored total is 0.
            get
            {
                if (GameMng.Inst.PlayerInfo.ColTotalWin == 0)
                {
                    return GameMng.Inst.ColosseumMng.TotalWinCount;
                }
                return GameMng.Inst.PlayerInfo.ColTotalWin;
            }
        }
        /// <summary>
        /// 闘技場参戦回数
        /// </summary>
        public int Colosseum_Battle { get { return m_Colosseum_Battle; } }
        
        /// <summary>
        /// ランクS+回数
        /// </summary>
        public int Colosseum_RankS_Plus { get {return m_Colosseum_RankS_Plus;} }
        
        /// <summary>
        /// ランクS回数
        /// </summary>
        public int Colosseum_RankS { get {return m_Colosseum_RankS;} }
        
        /// <summary>
        /// ランクA+回数
        /// </summary>
        public int Colosseum_RankA_Plus { get {return m_Colosseum_RankA_Plus;} }
        
        /// <summary>
        /// ランクA回数
        /// </summary>
        public int Colosseum_RankA { get {return m_Colosseum_RankA;} }
        
        /// <summary>
        /// ランクB+回数
        /// </summary>
        public int Colosseum_RankB_Plus { get {return m_Colosseum_RankB_Plus;} }
        
        /// <summary>
        /// ランクB回数
        /// </summary>
        public int Colosseum_RankB { get {return m_Colosseum_RankB;} }
        
        /// <summary>
        /// ランクC回数
        /// </summary>
        public int Colosseum_RankC { get {return m_Colosseum_RankC;} }
        
        /// <summary>
        /// ランクD回数
        /// </summary>
        public int Colosseum_RankD { get {return m_Colosseum_RankD;} }
        
        
        

        /// <summary>
        /// 着物レベル
        /// </summary>
        public int FameLevel { get {return GameMng.Inst.PlayerInfo.FameLevel.Level;} }
        
        /// <summary>
        /// クエストクリア数
        /// </summary>
        public int QuestClear { get {return GameMng.Inst.QuestMng.QuestInfoMng.QuestClearNum;} }
        
        /// <summary>
        ///  防衛本能 - 護衛クエスト成功数
        /// </summary>
        public int Mission_Win { get {return m_Mission_Win;} }
        
        /// <summary>
        ///  罠回避数
        /// </summary>
        public int Mission_TrapFalse { get {return m_Mission_TrapFalse;} }
        
        /// <summary>
        ///  出撃
        /// </summary>
        public int Hunt { get {return m_Hunt;} }
        
        /// <summary>
        ///  捕縛
        /// </summary>
        public int Capture { get {return m_Capture;} }
        
        /// <summary>
        ///  式札合成
        /// </summary>
        public int Merge { get {return m_Merge;} }
        
        /// <summary>
        ///  八芒星合成
        /// </summary>
        public int Cocktail { get {return m_Cocktail;} }
        
        
        
        
        public void Init()
        {
        }
        
        /// <summary>
        /// Writes every counter through Log, including the live values, so calling it reads
        /// PlayerInfo, the colosseum manager and the quest manager.
        /// </summary>
        public void Dump()
        {
            Log("Login\t\t\t\t\t: "+Login);
            Log("DP\t\t\t\t\t: "+DP);
            Log("Invitation\t\t\t: "+Invitation);
            Log("Collection\t\t\t: "+Collection);
            Log("Colosseum_Win\t\t\t: "+Colosseum_Win);
            Log("Colosseum_Battle\t\t: "+Colosseum_Battle);
            Log("Colosseum_RankS_Plus\t: "+Colosseum_RankS_Plus);
            Log("Colosseum_RankS\t\t: "+Colosseum_RankS);
            Log("Colosseum_RankA_Plus\t: "+Colosseum_RankA_Plus);
            Log("Colosseum_RankA\t\t: "+Colosseum_RankA);
            Log("Colosseum_RankB_Plus\t: "+Colosseum_RankB_Plus);
            Log("Colosseum_RankB\t\t: "+Colosseum_RankB);
            Log("Colosseum_RankC\t\t: "+Colosseum_RankC);
            Log("Colosseum_RankD\t\t: "+Colosseum_RankD);
            Log("FameLevel\t\t\t\t: "+FameLevel);
            Log("QuestClear\t\t\t: "+QuestClear);
            Log("Mission_Win\t\t\t: "+Mission_Win);
            Log("Mission_TrapFalse\t\t: "+Mission_TrapFalse);
            Log("Hunt\t\t\t\t\t: "+Hunt);
            Log("Capture\t\t\t\t: "+Capture);
            Log("Merge\t\t\t\t\t: "+Merge);
            Log("Cocktail\t\t\t\t: "+Cocktail);
        }

        /// <summary>
        /// The order of this array is the save format: Unpack reads the same 19 entries by
        /// position, so a new counter must be added at the same index in both methods, best at the
        /// end.
        /// </summary>
        public object[] Pack()
        {
            return new object[]
            {
                m_Login,                    //  ログイン回数
                m_DP,                       //  獲得DP
                m_Invitation,               //  招待
                m_Colosseum_Battle,         //  競った回数
                m_Colosseum_RankS_Plus,     //  ランクS+
                m_Colosseum_RankS,          //  ランクS
                m_Colosseum_RankA_Plus,     //  ランクA+
                m_Colosseum_RankA,          //  ランクA
                m_Colosseum_RankB_Plus,     //  ランクB+
                m_Colosseum_RankB,          //  ランクB
                m_Colosseum_RankC,          //  ランクC
                m_Colosseum_RankD,          //  ランクD
                m_Mission_Win,              //  護衛成功数
                m_Mission_TrapFalse,        //  罠回避数
                m_Hunt,                     //  出撃
                m_Capture,                  //  捕縛
                m_Merge,                    //  式札合成
                m_Cocktail,                 //  八芒星合成
                m_Colosseum_TemplateIdPrev, //  更新チェック
            };
        }
        
        /// <summary>
        /// Reads entries by position in the order Pack writes them; a list with fewer than 19
        /// entries throws an index exception partway through, leaving the earlier fields already
        /// overwritten.
        /// </summary>
        public void Unpack(object[] list)
        {
            int index = 0;
            m_Login = System.Convert.ToInt32(list[index++]);
            m_DP = System.Convert.ToInt32(list[index++]);
            m_Invitation = System.Convert.ToInt32(list[index++]);
            
            m_Colosseum_Battle = System.Convert.ToInt32(list[index++]);
            m_Colosseum_RankS_Plus = System.Convert.ToInt32(list[index++]);
            m_Colosseum_RankS = System.Convert.ToInt32(list[index++]);
            m_Colosseum_RankA_Plus = System.Convert.ToInt32(list[index++]);
            m_Colosseum_RankA = System.Convert.ToInt32(list[index++]);
            m_Colosseum_RankB_Plus = System.Convert.ToInt32(list[index++]);
            m_Colosseum_RankB = System.Convert.ToInt32(list[index++]);
            m_Colosseum_RankC = System.Convert.ToInt32(list[index++]);
            m_Colosseum_RankD = System.Convert.ToInt32(list[index++]);

            m_Mission_Win = System.Convert.ToInt32(list[index++]);
            m_Mission_TrapFalse = System.Convert.ToInt32(list[index++]);
            
            m_Hunt = System.Convert.ToInt32(list[index++]);
            m_Capture = System.Convert.ToInt32(list[index++]);
            m_Merge = System.Convert.ToInt32(list[index++]);
            m_Cocktail = System.Convert.ToInt32(list[index++]);
            
            m_Colosseum_TemplateIdPrev = System.Convert.ToInt32(list[index++]);

            // Sets the DP report baseline to the loaded total so that loading does not itself
            // count as a gain.
            m_DPOld = m_DP;
        }




        /// <summary>
        /// Counts one login, then reports the new total at once.
        /// </summary>
        public void Update_Login_()
        {
            Log("[AchievementData] Update_Login");
            AddLimmit(ref m_Login, 1);
            
            Report_Login_();
        }
        public void Report_Login_()
        {
            Log("[AchievementData] Report_Login");
            Report(AchievementDefine.Table(AchievementDefine.TableCode.eLogin), Login);
        }





        /// <summary>
        /// Adds only gains: a drop or no change (now &lt;= old) leaves the total alone and sets no
        /// save flag.
        /// </summary>
        public void Update_DP_(int now, int old)
        {
            Log("[AchievementData] UpDate_DP");
            int num = now-old;
            if (num > 0)//貯まるDPがプラスならば
            {
                AddLimmit( ref m_DP, num );
                // Reports only once the total has grown by more than 150 since the last report,
                // for example m_DPOld 100 and m_DP 200 plus a gain of 60 gives 260, 160 > 150, so
                // it reports and the baseline becomes 260; exactly 150 does not report.
                if (m_DP - m_DPOld > 150)//DP進化の定義値以上であるならば
                {
                    m_DPOld = m_DP;
                    Report_DP_();
                }
            }
        }

        
        public void Report_DP_()
        {
            Log("[AchievementData] Report_DP");
            Report(AchievementDefine.Table(AchievementDefine.TableCode.eDP), DP);
        }
        
        
        
        
        public void Update_Invite_()
        {
            Log("[AchievementData] Update_Invite");
            AddLimmit( ref m_Invitation, 1);
            
            Report_Invite_();
        }
        public void Report_Invite_()
        {
            Log("[AchievementData] Report_Invite");
            Report(AchievementDefine.Table(AchievementDefine.TableCode.eInvitation), Invitation);
        }
        
        
        
        
        /// <summary>
        /// Collection is not counted here; this only reports the live collection number, so it must
        /// be called after the collection changes.
        /// </summary>
        public void Report_Collection_()
        {
            Log("[AchievementData] Report_Collection");
            Report(AchievementDefine.Table(AchievementDefine.TableCode.eCollection), Collection); 
        }
        
        
        
        
        /// <summary>
        /// Passes the live value from Colosseum_Win, so the rate follows whichever of the two win
        /// counts that property selects.
        /// </summary>
        public void Report_Colosseum_Win()
        {
            Log("[AchievementData] Report_Colosseum_Win");
            Log("[AchievementData] Report_Colosseum_Win Colosseum_Win :" + Colosseum_Win);
            Report(AchievementDefine.Table(AchievementDefine.TableCode.eColosseum_Win), Colosseum_Win);
        }
        




        /// <summary>
        /// Every colosseum battle message counts one battle, whatever it holds, and the total is
        /// reported at once.
        /// </summary>
        public void UpdateFrom_(Net.RocColosseumBattle roc)
        {
            Log("[AchievementData] UpdateFrom RocColosseumBattle");
            AddLimmit(ref m_Colosseum_Battle, 1);

            Report_Colosseum_Battle_();
        }
        
        public void Report_Colosseum_Battle_()
        {
            Log("[AchievementData] Report_Colosseum_Battle");
            Report(AchievementDefine.Table(AchievementDefine.TableCode.eColosseum_Battle), Colosseum_Battle);
        }
        
        
        
        
        
        public void UpdateFrom_(Net.RocPlayerStatus roc)
        {
            Log("[AchievementData] UpdateFrom RocPlayerStatus");
            // A rank is counted only when the previous-template id differs from the one stored;
            // the stored id is updated before the switch, so a rank value matching no case still
            // marks this template as handled without adding to any counter.
            if (m_Colosseum_TemplateIdPrev != roc.ColosseumTemplateIdPrev)
            {
                m_Colosseum_TemplateIdPrev = roc.ColosseumTemplateIdPrev;
                switch(roc.ColosseumRankPrev)
                {
                    case  (int) ColosseumInfoMngBase.RankClass.RankSPlus:
                        AddLimmit(ref m_Colosseum_RankS_Plus, 1); 
                        break;
                    case  (int) ColosseumInfoMngBase.RankClass.RankS:
                        AddLimmit(ref m_Colosseum_RankS, 1); 
                        break;
                    case  (int) ColosseumInfoMngBase.RankClass.RankAPlus:
                        AddLimmit(ref m_Colosseum_RankA_Plus, 1); 
                        break;
                    case  (int) ColosseumInfoMngBase.RankClass.RankA:
                        AddLimmit(ref m_Colosseum_RankA, 1); 
                        break;
                    case  (int) ColosseumInfoMngBase.RankClass.RankBPlus:
                        AddLimmit(ref m_Colosseum_RankB_Plus, 1); 
                        break;
                    case  (int) ColosseumInfoMngBase.RankClass.RankB:
                        AddLimmit(ref m_Colosseum_RankB, 1); 
                        break;
                    case  (int) ColosseumInfoMngBase.RankClass.RankC:
                        AddLimmit(ref m_Colosseum_RankC, 1); 
                        break;
                    case  (int) ColosseumInfoMngBase.RankClass.RankD:
                        AddLimmit(ref m_Colosseum_RankD, 1); 
                        break;
                }
            }
            
            //闘技場進化報告
            Report_Colosseum_Rank_();

            //取得時に調整
            Report_Colosseum_Win();
        }
        
        /// <summary>
        /// Sends all eight rank counters on each call; only the first Report can write the data,
        /// because it clears m_isSave.
        /// </summary>
        public void Report_Colosseum_Rank_()
        {
            Log("[AchievementData] Report_Colosseum_Rank");
            Report(AchievementDefine.Table(AchievementDefine.TableCode.eColosseum_RankS_Plus), Colosseum_RankS_Plus);
            Report(AchievementDefine.Table(AchievementDefine.TableCode.eColosseum_RankS), Colosseum_RankS);
            Report(AchievementDefine.Table(AchievementDefine.TableCode.eColosseum_RankA_Plus), Colosseum_RankA_Plus);
            Report(AchievementDefine.Table(AchievementDefine.TableCode.eColosseum_RankA), Colosseum_RankA);
            Report(AchievementDefine.Table(AchievementDefine.TableCode.eColosseum_RankB_Plus), Colosseum_RankB_Plus);
            Report(AchievementDefine.Table(AchievementDefine.TableCode.eColosseum_RankB), Colosseum_RankB);
            Report(AchievementDefine.Table(AchievementDefine.TableCode.eColosseum_RankC), Colosseum_RankC);
            Report(AchievementDefine.Table(AchievementDefine.TableCode.eColosseum_RankD), Colosseum_RankD);
        }

        
        


        
        /// <summary>
        /// Reports the live fame level; nothing is stored or counted here.
        /// </summary>
        public void Report_FameLevel_()
        {
            Log("[AchievementData] Report_FameLevel");
            Report(AchievementDefine.Table(AchievementDefine.TableCode.eFameLevel), FameLevel);
        }

        
        
        
        
        /// <summary>
        /// Reports the live quest clear count from the quest manager; nothing is stored here.
        /// </summary>
        public void Report_QuestClear_()
        {
            Log("[AchievementData] Report_QuestClear");
            Report(AchievementDefine.Table(AchievementDefine.TableCode.eQuestClear), QuestClear);
        }
        
        
        
        
        /// <summary>
        /// A null message is ignored, and only a battle won by the player side adds one; the count
        /// is not reported here, and Report_Mission_Win_ sends it.
        /// </summary>
        public void UpdateFrom_(Net.RocBattle roc)
        {
            Log("[AchievementData] UpdateFrom RocBattle");
            if (roc == null)    return;
            if (roc.WinnerSide == (int) BattleMgr.SIDE.PLAYER)
            {
                AddLimmit( ref m_Mission_Win, 1); 
            }
        }
        
        public void Report_Mission_Win_()
        {
            Log("[AchievementData] Report_Mission_Win");
            Report(AchievementDefine.Table(AchievementDefine.TableCode.eMission_Win), Mission_Win);
        }
        
        
        
        
        /// <summary>
        /// Counts one trap passed without triggering, then reports the new total.
        /// </summary>
        public void Update_Mission_TrapFalse_()
        {
            Log("[AchievementData] Update_Mission_TrapFalse");
            AddLimmit(ref m_Mission_TrapFalse, 1);
        
            Report_Mission_TrapFalse_();
        }
        public void Report_Mission_TrapFalse_()
        {
            Log("[AchievementData] Report_Mission_TrapFalse");
            Report(AchievementDefine.Table(AchievementDefine.TableCode.eMission_TrapFalse), Mission_TrapFalse); 
        }
    
    
    
        
        /// <summary>
        /// Each hunt start message counts one sortie and reports the total at once.
        /// </summary>
        public void UpdateFrom_(Net.RocHuntStart roc)
        {
            Log("[AchievementData] UpdateFrom RocHuntStart");
            AddLimmit( ref m_Hunt, 1 );

            Report_Hunt_();
        }
        public void Report_Hunt_()
        {
            Log("[AchievementData] Report_Hunt");
            Report(AchievementDefine.Table(AchievementDefine.TableCode.eHunt), Hunt);
        }
        
        

        

        /// <summary>
        /// Adds the number of captured cards, for example a CardList of 3 raises Capture by 3; a
        /// null message, a null list or an empty list changes nothing and sends no report.
        /// </summary>
        public void UpdateFrom_(Net.RocHuntEnd roc)
        {
            Log("[AchievementData] UpdateFrom RocHuntEnd");
            if (roc == null)    return;
            if (roc.CardList != null && roc.CardList.Length > 0)
            {
                AddLimmit( ref m_Capture, roc.CardList.Length );
                
                Report_Capture_();
            }
        }
        public void Report_Capture_()
        {
            Log("[AchievementData] Report_Capture");
            Report(AchievementDefine.Table(AchievementDefine.TableCode.eCapture), Capture);
        }




        
        /// <summary>
        /// Each fusion message counts one merge and reports at once.
        /// </summary>
        public void UpdateFrom_(Net.RocCardFusion roc)
        {
            Log("[AchievementData] UpdateFrom RocCardFusion");
            AddLimmit( ref m_Merge, 1 );
        
            Report_Merge_();
        }
        public void Report_Merge_()
        {
            Log("[AchievementData] Report_Merge");
            Report(AchievementDefine.Table(AchievementDefine.TableCode.eMerge), Merge);
        }





        /// <summary>
        /// Counts one cocktail and reports the new total at once.
        /// </summary>
        public void Update_Cocktail_()
        {
            Log("[AchievementData] Update_Cocktail");
            AddLimmit( ref m_Cocktail, 1 );
            
            Report_Cocktail_();
        }
        
        public void Report_Cocktail_()
        {
            Log("[AchievementData] Report_Cocktail");
            Report(AchievementDefine.Table(AchievementDefine.TableCode.eCocktail), Cocktail);
        }
    





        /// <summary>
        /// Adds num but clamps at NUM_LIMMIT, for example src 16777210 plus 10 gives 16777220,
        /// which is not below the limit, so src becomes 16777215; it sets the save flag even when
        /// the value stays at the cap.
        /// </summary>
        private void AddLimmit( ref int src, int num ) {
            if (src + num < NUM_LIMMIT) {
                src += num;
            } else {
                src = NUM_LIMMIT;
            }
            
            m_isSave = true;
        }
        
        
        
        
        
        /// <summary>
        /// Turns one count into a rate for each threshold in the set and reports them in order,
        /// then writes the local data if any counter changed since the last write.
        /// </summary>
        private void Report(AchievementDefine.DataSet dataSet, int count)
        {
            for ( int i = 0 ; i < dataSet.List.Length ; ++i )
            {
                // Thresholds of int.MaxValue are skipped and send nothing, but they still use up
                // an index, so the following id numbers stay tied to their place in the list.
                if (dataSet.List[i] == int.MaxValue )    continue;
                // The index is padded to two digits, so entry 3 of the list gives an id ending in
                // _03.
                string id = dataSet.ID + "_" + i.ToString("00");
                // Rate is a percentage that is not clamped, for example count 7 against threshold
                // 10 gives 70.0 and count 15 gives 150.0; being double division, a threshold of 0
                // gives infinity or NaN instead of an exception.
                double rate = (double)(count*100) / (double)dataSet.List[i];
                id += "ww";
                GameMng.Inst.AchievementMng.ReportAchievement(id, rate, null);
            }

            // The write and the flag reset happen after all thresholds are sent, so a data set
            // with an empty list still saves pending changes.
            if (m_isSave) {
                ZALDENEXApp.SharedInstance.LocalData.WriteToAchievementData();
                m_isSave = false;
            }
        }
        
        private void Log(string str)
        {
        }
        
    }
}
