/*
 * Holds one stage's enemy setup: an enemy count, an array of weighted enemy entries and a boss
 * position, all set once through the constructor because every setter is private. The array is
 * stored as passed in. Each HEnemyData pairs a silhouette with an appearance ratio handed to the
 * TotalRatio.RatioData base.
 */
using UnityEngine;

public class HStageData
{
	#region Inner types

	public class HEnemyData : TotalRatio.RatioData
	{
		public CardDefine.ESilhouette Silhouette{ get; private set; }

		public HEnemyData( CardDefine.ESilhouette silhouette, int appRatio ) : base( appRatio )
		{
			Silhouette = silhouette;
		}
	}

	#endregion Inner types


	#region Variable

	private int m_EnemyNum;
	private HEnemyData[] m_EnemyData;
	private Vector3 m_BossPos = new Vector3();

	#endregion Variable


	#region Properties

	public int EnemyNum
	{
		get { return m_EnemyNum; }
		private set { m_EnemyNum = value; }
	}

	public HEnemyData[] EnemyData
	{
		get { return m_EnemyData; }
		private set { m_EnemyData = value; }
	}

    public Vector3 BossPos
	{
		get { return m_BossPos; }
		private set { m_BossPos = value; }
    }

	#endregion Properties


	public HStageData( int enemyNum, HEnemyData[] enemyData, Vector3 bossPos )
	{
		this.EnemyNum	= enemyNum;
		this.EnemyData	= enemyData;
		this.BossPos	= bossPos;
	}
}
