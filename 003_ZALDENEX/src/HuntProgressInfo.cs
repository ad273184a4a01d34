using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// ハント進行情報 個人用
/// </summary>
public class HuntProgressInfo
{
	/// <summary>
	/// At most one of these is set, since each constructor sets only one. With the parameterless
	/// constructor, both stay null and every count is 0.
	/// </summary>
	private RocHuntQuest m_Hunt;
	private RocCampaignQuest m_CampHunt;
	
	public HuntProgressInfo() {
	}

    /// <summary>
    /// 通常ハンターランク情報を設定
    /// </summary>
    /// <param name="rocHunt"></param>
    public HuntProgressInfo( RocHuntQuest rocHunt ) {
		m_Hunt = rocHunt;
	}

    /// <summary>
    /// キャンペーンハンター進行情報を設定
    /// </summary>
    /// <param name="rocCampHunt"></param>
	public HuntProgressInfo( RocCampaignQuest rocCampHunt ) {
		m_CampHunt = rocCampHunt;
	}
	
	/// <summary>
	/// ゲージ進捗があるか
	/// </summary>
	public bool isProgress	{ get { return isNormal || isCampaign; } }
	/// <summary>
	/// 通常ハンターの進行情報があるか
	/// </summary>
	public bool isNormal	{ get { return m_Hunt != null; } }

	/// <summary>
	/// キャンペーンハンターの進行情報があるか
	/// </summary>
	public bool isCampaign	{ get { return m_CampHunt != null; } }

	// 進行状態から取得
	
	/// <summary>
	/// 倒したゾンビ数
	/// </summary>
	public int	KilledNum	{ get {
			// Campaign progress is checked before normal progress in every count. With neither
			// set, the count is 0 instead of throwing.
			if( isCampaign )	{	return m_CampHunt.HuntZombieCountTotal;	}
			if( isNormal )		{	return m_Hunt.CountZombie;	}
			return 0;
		} }

	/// <summary>
	/// ギミック数
	/// </summary>
	public int	GimickNum	{ get {
			if( isCampaign )	{	return m_CampHunt.HuntGimmickCountTotal;	}
			if( isNormal )		{	return m_Hunt.CountGimmick;	}
			return 0;
		} }

	/// <summary>
	/// カード数
	/// </summary>
	public int	CardNum		{ get {
			if( isCampaign )	{	return m_CampHunt.HuntCardCountTotal;	}
			if( isNormal )		{	return m_Hunt.CountCard;	}
			return 0;
		} }

	/// <summary>
	/// レアリティ数
	/// </summary>
	public int	RarityNum	{ get {
			if( isCampaign )	{	return m_CampHunt.HuntRarityCountTotal;	}
			if( isNormal )		{	return m_Hunt.CountRarity;	}
			return 0;
		} }

	/// <summary>
	/// 属性数
	/// </summary>
	public int	AttributeNum	{ get {
			if( isCampaign )	{	return m_CampHunt.HuntAttributeCountTotal;	}
			if( isNormal )		{	return m_Hunt.CountAttribute;	}
			return 0;
		} }

	/// <summary>
	/// シルエット0数
	/// </summary>
	public int	Silhouette0Num	{ get {
			if( isCampaign )	{	return m_CampHunt.HuntSilhouette0CountTotal;	}
			if( isNormal )		{	return m_Hunt.CountSilhouette0;	}
			return 0;
		} }

	/// <summary>
	/// シルエット1数
	/// </summary>
	public int	Silhouette1Num	{ get {
			if( isCampaign )	{	return m_CampHunt.HuntSilhouette1CountTotal;	}
			if( isNormal )		{	return m_Hunt.CountSilhouette1;	}
			return 0;
		} }

	/// <summary>
	/// シルエット2数
	/// </summary>
	public int	Silhouette2Num	{ get {
			if( isCampaign )	{	return m_CampHunt.HuntSilhouette2CountTotal;	}
			if( isNormal )		{	return m_Hunt.CountSilhouette2;	}
			return 0;
		} }
}
