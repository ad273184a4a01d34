/*
 * Wraps a deadline counter for one quest in the order list and writes the remaining time into UI
 * labels. The constructor keeps data only for non-campaign quests of category eLimited or higher.
 * For any other quest the template ID stays 0 and isValid is false. Both text setters use the
 * label's current text as the format string.
 */
using UnityEngine;
using System.Collections;

using ZALDENEX.Net;

// 依頼リストの期限カウンタを管理するクラス
public class QuestOrderTermInfo {

	// 引数・Replace指定可能
	private enum EArgs {
		eMonth,
		eDay,
		eHour,
		eMin,
		eNum,
	}

	// メンバ
	private int m_TemplateId;
	private TimeLimitCounter m_Limit = new TimeLimitCounter();

	// 情報登録
	public QuestOrderTermInfo( QuestInfo info )
	{
		// 表示非表示を切り替える時の情報は作成しない
		if( info == null || info.IsCampaign ){
			return;
		}

		// 特殊敵情報も作成しない
		if( info.Category < QuestDefine.EQuestCategory.eLimited ){
			// eNormal and eSub fall below eLimited and are skipped.
			return;
		}

		m_TemplateId = info.ID;

		// Any exception while setting the deadline is swallowed, which leaves the counter as
		// constructed even though isValid is already true.
		try {
			SetDate( info );
		}
		catch {
		}
	}

	// 有効
	public bool isValid {
		get {
			return ( m_TemplateId != 0 );
		}
	}

	// クエスト終了
	public bool isEnd {
		get {
			return ( m_Limit.isValid == false );
		}
	}

	// 残り日数
	public int Day {
		get {
			return m_Limit.RestDay;
		}
	}

	// 残り時間
	public int Hour {
		get {
			return m_Limit.RestHour;
		}
	}

	// 残り分
	public int Min {
		get {
			return m_Limit.RestMin;
		}
	}

	// 残り秒
	public int Sec {
		get {
			return m_Limit.RestSec;
		}
	}

	// ラベル指定
	public void SetText( UILabel label )
	{
		label.enabled = isValid;
		if( isValid == false ){
			return;
		}

		var list = new ArrayList();
		list.Add( Day );
		list.Add( Hour );
		list.Add( Min );
		list.Add( Sec );
		for( int i = list.Count; i < 4; i ++ ){
			list.Add( "--" );
		}
		label.text = string.Format( label.text, list.ToArray() );
		list.Clear();
	}


	// ラベル指定
	public void SetTextWithoutDay( UILabel label )
	{
		label.enabled = isValid;
		if( isValid == false ){
			return;
		}

		var list = new ArrayList();
		list.Add( Hour );
		list.Add( Min );
		list.Add( Sec );
		// Three values are present, so one "--" fills placeholder {3}; hours map to {0}, minutes
		// to {1} and seconds to {2}.
		for( int i = list.Count; i < 4; i ++ ){
			list.Add( "--" );
		}
		label.text = string.Format( label.text, list.ToArray() );
		list.Clear();
	}


	// 今日から数えて、何日後、何時間後に期限が切れるのかを計算する
	private void SetDate( QuestInfo info )
	{
		m_Limit.UpdateJST( info.QuestCloseTime );
	}
}
