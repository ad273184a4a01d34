/*
 * Holds a result log that changed card stats and converts it into buff entries of text ID and
 * amount. The caller passes the ability log and a card to GetEnhancedText, which measures each
 * affected stat against the card's current values, stores the entries in m_BufList, then writes
 * the new stats into the card. isBuf and isReset classify the result by its event code, and
 * BufDetail and BufCount expose the stored entries.
 */
using UnityEngine;
using System.Collections.Generic;

// リザルト結果内にあるバフ情報
public class BattleLogResultInfoBuf : IBattleLogInfoItem {

	// ========== Private variables ==========
	const int					_EnhanceTypeMax = 4;		// 強化している項目数

	// アクセス
	IBattleLogData				m_Result;					// 元情報
	/// <summary>
	/// Entries are only ever appended, so each GetEnhancedText call adds to what earlier calls
	/// left, and the returned array grows with it.
	/// </summary>
	List<BattleDefine.BufDetail> m_BufList = new List<BattleDefine.BufDetail>();// バフテキストID変換待ち

	// ========== Public method ==========
	// -------- コンストラクタ --------
	public BattleLogResultInfoBuf(IBattleLogData result) : base( BattleDefine.EBattleLogInfoItemType.eResult_Buf, result != null ) {
		// A null result makes the item invalid, which TargetPlayerIdx checks before touching
		// m_Result.
		m_Result = result;
	}
	/// <summary>
	/// The parameterless form keeps its item type while invalid, for use as a probe in
	/// GetEventResultInfo.
	/// </summary>
	public BattleLogResultInfoBuf() : base( BattleDefine.EBattleLogInfoItemType.eResult_Buf, false, false )	{}

	// ターゲットのプレイヤーのインデックス
	public BattleDefine.EBattlePlayer		TargetPlayerIdx {
		get {
			return (BattleDefine.EBattlePlayer)( isValid ?m_Result.Player_Index: 0);
		}
	}
	public bool				isBuf {	// 強化
		get{
			return m_Result.IsEvent( ZALDENEX.Net.ServerDefine.ITEM_TYPE_ABILITY_RESET/*BATTLE_EVENT_RESULT_ABILITY_RESET*/ ) ||
					m_Result.IsEvent( ZALDENEX.Net.ServerDefine.ITEM_TYPE_AMMUNITION_PACK/*BATTLE_EVENT_RESULT_AMMUNITION_PACK*/)||
					m_Result.IsEvent( ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_RANDOM_BUF ); }
	}
	/// <summary>
	/// AMMUNITION_PACK is also tested by isBuf, so for that code both flags are true.
	/// </summary>
	public bool				isReset{		// リセット(10/18手直し 両方あり得る
		get{ return m_Result.IsEvent( ZALDENEX.Net.ServerDefine.ITEM_TYPE_AMMUNITION_PACK/*BATTLE_EVENT_RESULT_LEVEL(ここだけ書き忘れていた）*/ ) ||
					m_Result.IsEvent( ZALDENEX.Net.ServerDefine.PRESENT_TYPE_EQUIP/*BATTLE_EVENT_RESULT_EQUIP*/ );	}
	}

	// バフ詳細を取得する
	public BattleDefine.BufDetail[]	BufDetail{ get { return m_BufList.ToArray(); } }

	// バフ数を取得
	public int BufCount { get {return m_BufList.Count; }}

	// -------- テキスト変換系 --------
	// 強化タイプを取得する
	public BattleDefine.EBattleEnhanceTypeId  GetEnhancedType() {
		return isBuf ? BattleDefine.EBattleEnhanceTypeId.eEnhance : BattleDefine.EBattleEnhanceTypeId.eWeak;
	}

	// 反映したステータスを取得
	public BattleDefine.EBattleEnhanceTextId[] GetEnhancedText(BattleLogInfoAbility Ainfo,ref BattleCardInfo btlCard) {
		// Differences are taken while btlCard still holds the old stats; writing the new stats
		// first would make every difference zero.
		var btlAry = GetEnhancedText(Ainfo,btlCard.Atk,btlCard.Def,btlCard.Int,btlCard.Spd);
		btlCard.SetBuf(btlAry,isBuf);
		if (!m_Result.isStatusIndexed) {
			btlCard.Atk = m_Result.New_Atk;
			btlCard.Def = m_Result.New_Def;
			btlCard.Int = m_Result.New_Int;
			btlCard.Spd = m_Result.New_Spd;
		} else {
			// An indexed result changes one stat: 0 Atk, 1 Def, 2 Spd, 3 Int; any other index
			// leaves the card as it was.
			switch (m_Result.Status_Index) {
			case 0: btlCard.Atk = m_Result.New_Status;	break;
			case 1: btlCard.Def = m_Result.New_Status;	break;
			case 2: btlCard.Spd = m_Result.New_Status;	break;
			case 3: btlCard.Int = m_Result.New_Status;	break;
			}
		}
		// A four-entry array, as when all four stats are buffed in one call, collapses to a single
		// eALL followed by three eNone. This happens after SetBuf has received the array.
		if (btlAry.Length == _EnhanceTypeMax) {		// 全ステータスUP リセットだと４になる
			btlAry[0] = BattleDefine.EBattleEnhanceTextId.eALL;
			for( int idx = 1; idx < btlAry.Length; idx++ ) {
				btlAry[ idx ] = BattleDefine.EBattleEnhanceTextId.eNone;
			}
		}
		return btlAry;
	}

	/// <summary>
	/// Copies all four New_ stats regardless of isStatusIndexed, and adds no entries.
	/// </summary>
	public void ResetCardInfo(ref BattleCardInfo btlCard){
		btlCard.Atk = m_Result.New_Atk;
		btlCard.Def = m_Result.New_Def;
		btlCard.Int = m_Result.New_Int;
		btlCard.Spd = m_Result.New_Spd;
	}

	public BattleDefine.EBattleEnhanceTextId[] GetEnhancedText(BattleLogInfoAbility Ainfo,int baseATK, int baseDEF, int baseINT, int baseSPD) {
		AbilityInfo abiInfo = Ainfo.AbilityInfo;
		if(!m_Result.isStatusIndexed) {
			// A failed part-deform result records two empty entries and skips the stat comparison.
			if(Ainfo.AbilityType == ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COIN_BONUS_EVENT_ITEM/*BATTLE_EVENT_RESULT_PART_DEFORM*/ && m_Result.isSuccess == false) {
				m_BufList.Add(new BattleDefine.BufDetail(BattleDefine.EBattleEnhanceTextId.eNone, 0));
				m_BufList.Add(new BattleDefine.BufDetail(BattleDefine.EBattleEnhanceTextId.eNone, 0));
				return GetEnhancedTextId();
			}

			// Each stat the ability buffs adds one entry with the absolute change, in ATK, DEF,
			// SPD, INT order; for example, baseATK 120 and New_Atk 150 give eATK with 30.
			if(  abiInfo.GetBufStatus( AbilityDefine.EStatus.eAtk ) != 0 ){ m_BufList.Add(new BattleDefine.BufDetail(BattleDefine.EBattleEnhanceTextId.eATK, Mathf.Abs(baseATK - m_Result.New_Atk)));}
			if(  abiInfo.GetBufStatus( AbilityDefine.EStatus.eDef ) != 0 ){ m_BufList.Add(new BattleDefine.BufDetail(BattleDefine.EBattleEnhanceTextId.eDEF, Mathf.Abs(baseDEF - m_Result.New_Def)));}
			if(  abiInfo.GetBufStatus( AbilityDefine.EStatus.eSpd ) != 0 ){ m_BufList.Add(new BattleDefine.BufDetail(BattleDefine.EBattleEnhanceTextId.eSPD, Mathf.Abs(baseSPD - m_Result.New_Spd)));}
			if(  abiInfo.GetBufStatus( AbilityDefine.EStatus.eInt ) != 0 ){ m_BufList.Add(new BattleDefine.BufDetail(BattleDefine.EBattleEnhanceTextId.eINT, Mathf.Abs(baseINT - m_Result.New_Int)));}
		}
		else {
			switch(m_Result.Status_Index) {
			case 0: m_BufList.Add(new BattleDefine.BufDetail(BattleDefine.EBattleEnhanceTextId.eATK,Mathf.Abs(baseATK -m_Result.New_Status))); break;
			case 1:	m_BufList.Add(new BattleDefine.BufDetail(BattleDefine.EBattleEnhanceTextId.eDEF,Mathf.Abs(baseDEF -m_Result.New_Status))); break;
			case 2:	m_BufList.Add(new BattleDefine.BufDetail(BattleDefine.EBattleEnhanceTextId.eSPD,Mathf.Abs(baseSPD -m_Result.New_Status))); break;
			case 3: m_BufList.Add(new BattleDefine.BufDetail(BattleDefine.EBattleEnhanceTextId.eINT,Mathf.Abs(baseINT -m_Result.New_Status))); break;
			}
		}
		// 未設定品を詰める
		for( int idx = m_BufList.Count; idx < 2; idx++ ) {
			// Pads the list to at least two entries, so the text array has two slots even for a
			// single-stat result; lists already at two or more are left alone.
			m_BufList.Add( new BattleDefine.BufDetail( BattleDefine.EBattleEnhanceTextId.eNone, 0) );
		}
		return GetEnhancedTextId();
	}
    /// <summary>
    /// Copies the text ID of every stored entry in list order, dropping the amounts.
    /// </summary>
    private BattleDefine.EBattleEnhanceTextId[] GetEnhancedTextId() {
        BattleDefine.EBattleEnhanceTextId[] idArray = new BattleDefine.EBattleEnhanceTextId[BufCount];
        for(int i = 0; i < BufCount; ++i) {
            idArray[i] = m_BufList[i].TextId;
        }
        return idArray;
    }
}
