using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The enemies of the current multi hunt wave: which are on the map and at which pop square, how
/// many are knocked down, and (master client) which to pop next. As many enemies are out at once
/// as the wave pattern's coincident count, which steps up after its conversion counts of knock-downs.
/// A wave's enemies are numbered from 0 to its enemy count - 1, in the order they pop.
/// </summary>
public class MHEnemyModel
{
	/// <summary>
	/// A shot's hit on an enemy: the enemy, the region hit and whether it was the head.
	/// CONFIG.ERR_INT_255 in both indexes means no enemy was hit.
	/// </summary>
	public struct HitInfo
	{
		public byte EnemyIndex;
		public byte RegionIndex;
		public bool IsHead;

		public HitInfo(byte enemyIndex, byte regionIndex, bool isHead)
		{
			EnemyIndex = enemyIndex;
			RegionIndex = regionIndex;
			IsHead = isHead;
		}

		/// <summary>No hit.</summary>
		public static HitInfo None
		{
			get { return new HitInfo(CONFIG.ERR_INT_255, CONFIG.ERR_INT_255, false); }
		}
	}

	private bool m_IsMasterClient;
	private MHMapInfo m_MapInfo;
	private MultiPlayWaveInfo m_Wave;
	private List<byte> m_PopedEnemy = new List<byte>();
	private List<byte> m_PopedPoint = new List<byte>();
	private HashSet<byte> m_KnockDown = new HashSet<byte>();
	private int m_NextEnemyIndex;
	private int m_PendingPop;
	private bool m_IsLockWave = true;

	public MHEnemyModel(bool isMasterClient)
	{
		m_IsMasterClient = isMasterClient;
	}

	public bool IsMasterClient { get { return m_IsMasterClient; } }
	public MHMapInfo MapInfo { get { return m_MapInfo; } }

	/// <summary>True while pops are locked: between waves, or while asked pops have not come back.</summary>
	public bool LockPopEnemy { get { return m_IsLockWave || m_PendingPop > 0; } }

	/// <summary>True once every enemy of the wave was popped and knocked down.</summary>
	public bool IsEndWave
	{
		get { return m_Wave != null && m_KnockDown.Count >= m_Wave.EnemyCount; }
	}

	/// <summary>True when the wave has no enemy left to pop.</summary>
	public bool IsInValidPopEnemy
	{
		get { return m_Wave == null || m_NextEnemyIndex >= m_Wave.EnemyCount; }
	}

	/// <summary>
	/// Starts a wave on its map: nothing popped, nothing knocked down, pops locked.
	/// </summary>
	public void SetWave(MultiPlayWaveInfo wave, MHMapInfo mapInfo)
	{
		m_Wave = wave;
		m_MapInfo = mapInfo;
		m_PopedEnemy.Clear();
		m_PopedPoint.Clear();
		m_KnockDown.Clear();
		m_NextEnemyIndex = 0;
		m_PendingPop = 0;
		m_IsLockWave = true;
	}

	public void SetLockWave(bool isLock)
	{
		m_IsLockWave = isLock;
	}

	/// <summary>
	/// Takes the enemy's data out of the wave for loading it.
	/// </summary>
	public MultiPlayEnemyInfo PopEnemyLesser(int enemyIndex)
	{
		return m_Wave.PopEnemyLesser(enemyIndex);
	}

	/// <summary>
	/// Master client: the enemies to pop now, so that as many are out as the coincident count allows.
	/// </summary>
	public byte[] GetEnemyLesserIndex()
	{
		List<byte> list = new List<byte>();
		int room = GetCoincidentCount() - m_PopedEnemy.Count;
		int next = m_NextEnemyIndex;
		while (room > 0 && next < m_Wave.EnemyCount)
		{
			list.Add((byte)next);
			next++;
			room--;
		}
		return list.ToArray();
	}

	/// <summary>
	/// A pop square for each enemy: one whose silhouettes take the enemy (any when it names none),
	/// free squares first, chosen at random.
	/// </summary>
	public byte[] GetPopIndexList(byte[] enemyIndex)
	{
		byte[] result = new byte[enemyIndex.Length];
		List<int> used = new List<int>();
		foreach (byte point in m_PopedPoint)
		{
			used.Add(point);
		}
		for (int i = 0; i < enemyIndex.Length; i++)
		{
			int silhouette = m_Wave.PopEnemyLesser(enemyIndex[i], false).SilhouetteID;
			List<MHMapInfo.MHEventSquaresInfo> fits = m_MapInfo.SquaresInfo.FindAll(info => info.IsPop
				&& (info.PopSilhouetteList == null || info.PopSilhouetteList.Length == 0 || System.Array.IndexOf(info.PopSilhouetteList, silhouette) >= 0));
			List<MHMapInfo.MHEventSquaresInfo> free = fits.FindAll(info => !used.Contains(info.PopIndex));
			List<MHMapInfo.MHEventSquaresInfo> choice = (free.Count > 0) ? free : fits;
			int popIndex = (choice.Count > 0) ? choice[Random.Range(0, choice.Count)].PopIndex : 0;
			used.Add(popIndex);
			result[i] = (byte)popIndex;
		}
		return result;
	}

	/// <summary>Enemies on the map, in pop order.</summary>
	public byte[] GetPopedEnemyIndexArray()
	{
		return m_PopedEnemy.ToArray();
	}

	/// <summary>Pop squares of the enemies on the map, in the same order.</summary>
	public byte[] GetPopedPointIndexArray()
	{
		return m_PopedPoint.ToArray();
	}

	/// <summary>
	/// Master client: count enemies were asked to pop; pops stay locked until they have come.
	/// </summary>
	public void LockEnemyPop(int count)
	{
		m_PendingPop += count;
	}

	/// <summary>True when the enemy is on the map or was knocked down.</summary>
	public bool IsPoped(byte enemyIndex)
	{
		return m_PopedEnemy.Contains(enemyIndex) || m_KnockDown.Contains(enemyIndex);
	}

	public bool IsKnockDown(byte enemyIndex)
	{
		return m_KnockDown.Contains(enemyIndex);
	}

	/// <summary>
	/// The enemy came out at the pop square.
	/// </summary>
	public void AddPopedEnemy(byte enemyIndex, byte pointIndex)
	{
		m_PopedEnemy.Add(enemyIndex);
		m_PopedPoint.Add(pointIndex);
		if (enemyIndex >= m_NextEnemyIndex)
		{
			m_NextEnemyIndex = enemyIndex + 1;
		}
		if (m_PendingPop > 0)
		{
			m_PendingPop--;
		}
	}

	/// <summary>
	/// The enemy was knocked down: it leaves the map and counts toward the wave's end.
	/// </summary>
	public void KnockDown(byte enemyIndex)
	{
		int index = m_PopedEnemy.IndexOf(enemyIndex);
		if (index >= 0)
		{
			m_PopedEnemy.RemoveAt(index);
			m_PopedPoint.RemoveAt(index);
		}
		m_KnockDown.Add(enemyIndex);
	}

	/// <summary>Every enemy index of the wave.</summary>
	public byte[] GetAllEnemyIndex()
	{
		int count = (m_Wave == null) ? 0 : m_Wave.EnemyCount;
		byte[] list = new byte[count];
		for (int i = 0; i < count; i++)
		{
			list[i] = (byte)i;
		}
		return list;
	}

	/// <summary>How many enemies may be out at once now.</summary>
	private int GetCoincidentCount()
	{
		if (m_KnockDown.Count < m_Wave.ConversionCount1)
		{
			return m_Wave.CoincidentEnemy1;
		}
		if (m_KnockDown.Count < m_Wave.ConversionCount2)
		{
			return m_Wave.CoincidentEnemy2;
		}
		return m_Wave.CoincidentEnemy3;
	}

	public void Dispose()
	{
		m_Wave = null;
		m_MapInfo = null;
		m_PopedEnemy.Clear();
		m_PopedPoint.Clear();
		m_KnockDown.Clear();
	}
}
