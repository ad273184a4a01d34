/*
 * Builds the progress text shown in a quest's detail view. GetProgress chooses a builder by quest
 * type, and only mission and hunt quests produce text. Mission progress is either a kill or event
 * counter or a percentage of the way through the mission's floors. Hunt progress is one or more
 * "now/max" counters chosen by which clear-condition totals are set. Every counter goes through
 * GetRestCounter, which clamps the current value into the range 0 to max.
 */
using UnityEngine;
using static GameDefine;

public class QUIDetailProgressText
{
	/// <summary>
	/// 進行度の文字列取得
	/// </summary>
	public string GetProgress( QuestInfo info )
	{
		// 表示テキスト
		string str = string.Empty;

		// ＲＯＣクエスト:エグゼクティブチェック
		bool bProgress = info.isRoc ?
			GameMng.Inst.QuestMng.IsExec( info.ID )
			: false;

        // Quest types other than mission and hunt fall through and return an empty string.
        switch (info.Type)
        {
            case QuestDefine.EType.eMission:
                str = GetProgress_Mission( info, bProgress );
                break;

            case QuestDefine.EType.eHunt:
                str = GetProgress_Hunt( info, bProgress );
                break;
        }
        return str;
	}

	string GetProgress_Mission( QuestInfo info ,bool bProgress )
	{
		MissionFloorMng floorMngBase	= GameMng.Inst.MissionInfo.FloorMng;
        bool bQuestClear = (info.QuestState == QuestDefine.EState.eClear);

        // The floor argument is Mission_Floor minus one, so floors are looked up from zero.
        ZALDENEX.Net.Tm_mission_event_room_list[] missionRoomList = ZALDENEXApp.SharedInstance.ParamManager.GetTmMissionEventRoomListAry(info.SeanarioID, info.Mission_Floor - 1);
        if ((missionRoomList == null) || (missionRoomList.Length == 0))
        {
            return "000%";
        }

        //近くのレベルを探す
        ZALDENEX.Net.Tm_mission_event_room_list missionRoom = null;
        // Takes the first room whose position equals Mission_Step - 1; duplicates after it are
        // ignored.
        for (int i = 0; i < missionRoomList.Length; ++i)
        {
            if (missionRoomList[i].position == info.Mission_Step - 1)
            {
                missionRoom = missionRoomList[i];
                break;
            }
        }

        // もしなかったらしょうがないので戻る
        if (missionRoom == null)
        {
            return "000%";
        }

        //敵コンプリートの場合（敵も無く、敵を倒したして入って来ている場合）
        if ((missionRoom.event_id == 0) && (missionRoom.enemy_id == 0) || (missionRoom.event_id == info.Mission_FailedEventID))
        { 
            // 敵条件だったら
            if( info.IsClearConditoin_Enemy() )
            {
                // クリアしていたら
                if( bQuestClear )
                {
                    // Reached when the room has neither an event nor an enemy, or when its event
                    // equals Mission_FailedEventID. A cleared quest shows a full counter, a quest
                    // not in progress shows 0, and otherwise the live count from the floor manager
                    // is used.
                    return GetRestCounter( info.GetClearEnemySum(), info.GetClearEnemySum() );
                }
                else if( !bProgress )
                {
                    return GetRestCounter( 0, info.GetClearEnemySum() );
                }
                else
                {
                    return GetRestCounter( floorMngBase.RequestMissionKilledEnemyNum(), info.GetClearEnemySum() );
                }
            }
            // そうでなければイベント条件
            else if( info.IsClearCondition_Event() )
            {
                // クリアしていたら
                if( bQuestClear )
                {
                    return GetRestCounter( info.GetClearEventSum(), info.GetClearEventSum() );
                }
                else if( !bProgress )
                {
                    return GetRestCounter( 0, info.GetClearEventSum() );
                }
                else
                {
                    return GetRestCounter( floorMngBase.RequestMissionClearEventNum(), info.GetClearEventSum() );
                }
            }
        }
        // Clearing takes priority over the position formula, so a cleared quest always reads 100%.
        if (bQuestClear)
        {
            return "100%";
        }

        // 現在の位置、全体の割合を求める
        int nowVal = info.Mission_NowHexIndex + info.Mission_NowFloor * info.Mission_FloorStep;
        // 割合
        nowVal = (int)(((float)nowVal / (float)(info.Mission_FloorStep * info.Mission_LevelMax)) * 100f);
        // Example: NowHexIndex 3, NowFloor 1, FloorStep 10, LevelMax 4 gives 3 + 10 = 13 steps, 13
        // / 40 * 100 = 32.5, truncated by the int cast to "32%".
        return nowVal + "%";
	}

	/// <summary>
	/// 進行度の文字列取得：ハントクエスト
	/// </summary>
	string GetProgress_Hunt( QuestInfo info ,bool bProgress )
	{
		// 表示文字列
		int count	= -1;
		// Both values stay at -1 when no hunt condition matched. GetProgress_Hunt takes that as
		// the sign to fall back to a cleared or uncleared label.
		int norm	= -1;
		string ret	= string.Empty;

        // 中の数をみるのめんどくさいので、２値にしておく
        ret = SetHuntProgressNum( ref count, ref norm, info );
        
        // This also covers the early empty return from SetHuntProgressNum, which leaves both
        // values at -1.
        if( count == -1 && norm == -1 )
        {
            if (info.QuestState == QuestDefine.EState.eClear)
            {
                return "達成";
            }
            else
            {
                return "未達成";
            }
        }
		return ret;
	}

	/// <summary>
	/// 進行度の文字列取得：カードクエスト
	/// </summary>
	string GetProgress_Card( QuestInfo info )
	{
		return string.Empty;
	}

    /// <summary>
    /// 進行度の文字列取得：コロシアムクエスト
    /// </summary>
    string GetProgress_Colosseum( QuestInfo info )
    {
        return string.Empty;
    }

	/// <summary>
	/// 累加残り数数を取得
	/// </summary>
	string GetRestCounter( int nowVal, int maxVal )
	{
        // Example: nowVal 7, maxVal 5 gives "5/5", and nowVal -2 gives "0/5".
        return string.Empty + GetCountText(nowVal, maxVal);
    }

    //文字列にして返す
    string GetCountText(int nowVal, int maxVal)
    {
        //保険
        nowVal = UnityEngine.Mathf.Clamp(nowVal, 0, maxVal);

        //文字列にして返す
        return nowVal.ToString("") + "/" + maxVal.ToString("");

    }

	/// <summary>
	/// 届けるハント条件文字列
	/// </summary>
	string SetHuntProgressNum( ref int count, ref int norm ,QuestInfo info )
	{
		// Only the first positive condition among kill, bomb, card, rarity, attribute and
		// silhouette 01 sets the base text. Silhouette 02 and 03 are separate checks whose
		// counters are appended after a space, so a quest can show up to three counters.
		string str = string.Empty;

        bool bQCL = (info.QuestState == QuestDefine.EState.eClear);

		// 現在条件の遂行度を検索
		HuntProgressInfo hunt_info = info.GetHuntProgressInfo();

        // 条件から外れている場合はからで帰る
        if (hunt_info == null && !bQCL)
        {
            // When the quest is cleared, hunt_info is never read, because each branch uses norm as
            // the count.
            return string.Empty;
        }

		//各条件を検索していく
		//条件数は同数のはずなのでどれにもなかったら倒した敵が入っていない
		if( info.ClrCond_HuntKillTotal > 0 )
		{
			norm	= info.ClrCond_HuntKillTotal;
			// A cleared quest reports count equal to norm, so its counter is always full.
			count	= bQCL
                        ? norm
                        : hunt_info.KilledNum;
			str		= GetRestCounter( count, norm );
		}
		// 内部的にgimic(設置物）bombとしているため書き方変える
		else if( info.ClrCond_HuntBombTotal > 0 )
		{
			norm	= info.ClrCond_HuntBombTotal;
			count	= bQCL
                        ? norm
                        : hunt_info.GimickNum;
			str		= GetRestCounter( count, norm );
		}
		else if( info.ClrCond_HuntCardNum > 0)
		{
			norm	= info.ClrCond_HuntCardNum;
			count	= bQCL
                        ? norm
                        : hunt_info.CardNum;
			str		= GetRestCounter( count, norm );
		}
		else if( info.ClrCond_HuntCountRarity > 0)
		{
			norm	= info.ClrCond_HuntCountRarity;
			count	= bQCL
                        ? norm
                        : hunt_info.RarityNum;
			str		= GetRestCounter( count, norm );
		}
		else if( info.ClrCond_HuntCountAttribute > 0)
		{
			norm	= info.ClrCond_HuntCountAttribute;
			count	= bQCL
                        ? norm
                        : hunt_info.AttributeNum;
			str		= GetRestCounter( count, norm );
		}
		else if( info.ClrCond_HuntSilhouette01Num > 0)
		{
			norm	= info.ClrCond_HuntSilhouette01Num;
			count	= bQCL
                        ? norm
                        : hunt_info.Silhouette0Num;
			str		= GetRestCounter( count, norm );
		}
        if (info.ClrCond_HuntSilhouette02Num > 0)
		{
			norm	= info.ClrCond_HuntSilhouette02Num;
			count	= bQCL
                        ? norm
                        : hunt_info.Silhouette1Num;
            // norm and count are overwritten here, so the caller's values reflect the last
            // condition processed.
            str += " " + GetRestCounter(count, norm);
		}
        if (info.ClrCond_HuntSilhouette03Num > 0)
        {
            norm = info.ClrCond_HuntSilhouette03Num;
            count = bQCL
                        ? norm
                        : hunt_info.Silhouette2Num;
            str += " " + GetRestCounter(count, norm);
        }


		return str;
	}
}
