/*
 * Pages a list of replayable quests for a list binder, 25 per page, after the constructor sorts
 * them by ascending Number. ToArray returns the slice for one page, and Dump builds a text listing
 * with a header for each page.
 */
using UnityEngine;
using ZALDENEX.Net;


public class QuestReplayList : IListBinder<QuestInfo> {
	//==========================
	// 定数、列挙、構造体
	//==========================
	public const int LIST_PAR_INDEX = 25; 

	public QuestReplayList( QuestInfo[] list ){
		m_List.Clear();
		foreach( QuestInfo info in list ){
			m_List.Add(info);
		}
		m_List.Sort( ( x, y ) => {
				if( x.ID == y.ID ) {
					return 0;
				}
				return x.Number < y.Number ? -1 : 1 ;
		}
		);
	}
	//==========================
	// コールバック
	//==========================
	// インデックスに対する各組み立てパラメータの数
	protected override int GetListParIndex()
	{
		return LIST_PAR_INDEX;
	}

	// インデックスの不足を補うのに
	protected override int GetTotalCount()
	{
		return m_List.Count;
	}
	//==========================
	// パブリック関数
	//==========================
	// デバッグ用
	/// <summary>The quests of page index (LIST_PAR_INDEX a page).</summary>
	public QuestInfo[] ToArray( int index ){
		int begin = index * LIST_PAR_INDEX;
		if( begin < 0 || begin >= m_List.Count ){
			return new QuestInfo[0];
		}
		// Example: with 60 quests, index 2 gives begin 50 and min(25, 10) = 10 quests; index 3
		// gives begin 75, so the result is an empty array.
		return m_List.GetRange( begin, System.Math.Min( LIST_PAR_INDEX, m_List.Count - begin ) ).ToArray();
	}

	public void Dump()
	{
		string outStr = string.Empty;
		int cnt = 0;
		foreach( QuestInfo quest in m_List ){
			// A header starts every 25th entry, and the page equal to Index gets the marked
			// header.
			if(cnt % LIST_PAR_INDEX == 0 ){
				if(cnt / LIST_PAR_INDEX == Index ){
					outStr += "===============index : "+Index+"========\n";
				}else{
					outStr += "---------------------------------\n";
				}
			}
			cnt++;
			outStr += quest.ID.ToString("x8")+", "+quest.CompleteDate+"\n";
		}
	}
}
