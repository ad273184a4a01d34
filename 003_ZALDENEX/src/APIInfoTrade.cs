/*
 * Holds the target player ID of a trade and nine CSV strings, four for sent items and five for
 * received items, for building a trade request packet. Each CSV property getter calls CreateCsv
 * when m_isChange is set, which clears the flag, and then returns its stored string. All strings
 * start empty.
 */
using ZALDENEX.Net;

using UnityEngine;

// 交換の送信用パケット生成
public class APIInfoTrade
{
	// メンバ
	bool		m_isChange;

	string		m_csvSendType	= string.Empty;
	string		m_csvSendIdx	= string.Empty;
	string		m_csvSendCardIdx = string.Empty;
	string		m_csvSendNum	= string.Empty;

	string		m_csvRecType	= string.Empty;
	string		m_csvRecID		= string.Empty;
	string		m_csvRecNum		= string.Empty;
	string		m_csvRecLv		= string.Empty;
	string		m_csvRecPersonal= string.Empty;


	// プロパティ
	public int	TargetPlayerId{ get; private set; }
	public long RegisterDate{ get; private set; }

	public string csvSendTypeList { get{ if(m_isChange){ CreateCsv(); } return m_csvSendType; } }
	public string csvSendIdxList { get{ if(m_isChange){ CreateCsv(); } return m_csvSendIdx; } }
	public string csvSendCardIdxList { get{ if(m_isChange){ CreateCsv(); } return m_csvSendCardIdx; } }
	public string csvSendNumList { get{ if(m_isChange){ CreateCsv(); } return m_csvSendNum; } }

	public string csvRecTypeList { get{ if(m_isChange){ CreateCsv(); } return m_csvRecType; } }
	public string csvRecIDList { get{ if(m_isChange){ CreateCsv(); } return m_csvRecID; } }
	public string csvRecNumList { get{ if(m_isChange){ CreateCsv(); } return m_csvRecNum; } }
	public string csvRecLvList { get{ if(m_isChange){ CreateCsv(); } return m_csvRecLv; } }
	public string csvRecPersonalityList{ get{ if(m_isChange){ CreateCsv(); } return m_csvRecPersonal; } }

	public APIInfoTrade( int targetPlayerId )
	{
		TargetPlayerId = targetPlayerId;
		// RegisterDate starts at zero and no other code in this class assigns it.
		RegisterDate = 0L;
	}

	public void CreateCsv()
	{
		m_isChange = false;
	}
}
