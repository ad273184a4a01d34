using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stage of a multi hunt: the current wave's map (its file and shelter objects) and its
/// enemies. It pops enemies where the master client says, passes hits, attacks and knock-downs to
/// them, and tells the scene when the wave is over (through MHEnemyView).
/// </summary>
public class MHStageCtrl : MonoBehaviour
{
	/// <summary>Name of the map shelter prefabs, followed by the shelter number.</summary>
	private const string SHELTER_PATH = "MultiHunt/Hunt/Shelter";

	/// <summary>At most this many enemies are hit by one shot (it goes through the nearer ones).</summary>
	private const int HIT_ENEMY_MAX = 3;

	private bool m_IsMasterClient;
	private Camera m_PlayerCamera;
	private MHEnemyModel m_Model;
	private MHEnemyView m_EnemyView;
	private Dictionary<byte, MHEnemyBase> m_Enemies = new Dictionary<byte, MHEnemyBase>();
	private HashSet<byte> m_AIStarted = new HashSet<byte>();
	private bool m_IsAIAction;
	private List<GameObject> m_MapObjects = new List<GameObject>();

	/// <summary>
	/// Sets the stage up for the first wave; didEnd follows once its map is read.
	/// </summary>
	public void Init(bool isMasterClient, Camera playerCamera, Camera uiCamera, Transform sightTransform, Action didEnd)
	{
		m_IsMasterClient = isMasterClient;
		m_PlayerCamera = playerCamera;
		m_Model = new MHEnemyModel(isMasterClient);
		m_EnemyView = gameObject.AddComponent<MHEnemyView>();
		m_EnemyView.Init(m_Model, playerCamera, uiCamera, sightTransform);
		SetNextWave();
		if (didEnd != null)
		{
			didEnd();
		}
	}

	/// <summary>
	/// Sets who is told of a hit on the player, of pops to send (master client), of a dropped reward
	/// and of the wave's end.
	/// </summary>
	public void EntryCallBack(Action<byte, short> didPlayerDamage, Action<byte[], byte[]> didPopEnemy, Action<Transform, int> didGetReward, Action didWaveFinish)
	{
		m_EnemyView.EntryCallBack(didPlayerDamage, didPopEnemy, didGetReward, didWaveFinish);
	}

	/// <summary>Current wave, counted from 1.</summary>
	public int GetWaveCount()
	{
		return GameMng.Inst.MultiPlayInfo.HuntInfo.WaveCounter;
	}

	public int GetMaxWaveCount()
	{
		return GameMng.Inst.MultiPlayInfo.HuntInfo.MaxWaveCount;
	}

	/// <summary>
	/// Clears the enemies left and starts the next wave on its map (pops locked).
	/// </summary>
	public void SetNextWave()
	{
		DisposeEnemies();
		MultiPlayWaveInfo wave = GameMng.Inst.MultiPlayInfo.HuntInfo.UpdateWaveInfo();
		m_Model.SetWave(wave, LoadMapInfo(GetWaveCount() - 1));
	}

	/// <summary>
	/// Puts the current wave's shelters on the map (in place of the last wave's); didEnd follows.
	/// </summary>
	public void UpdateMapObject(Action didEnd)
	{
		foreach (GameObject obj in m_MapObjects)
		{
			Destroy(obj);
		}
		m_MapObjects.Clear();
		if (m_Model.MapInfo != null)
		{
			foreach (MHMapInfo.MHShelterInfo info in m_Model.MapInfo.ShelterInfo)
			{
				GameObject obj = Instantiate(MCSceneAssets.Load(SHELTER_PATH + info.ObjectIndex.ToString())) as GameObject;
				obj.transform.position = info.Position;
				obj.transform.eulerAngles = info.Angles;
				Vector3 scale = info.Scale;
				// A zero or negative scale keeps the prefab's own scale on that axis.
				if (scale.x <= 0.0f) { scale.x = obj.transform.localScale.x; }
				if (scale.y <= 0.0f) { scale.y = obj.transform.localScale.y; }
				if (scale.z <= 0.0f) { scale.z = obj.transform.localScale.z; }
				obj.transform.localScale = scale;
				m_MapObjects.Add(obj);
			}
		}
		if (didEnd != null)
		{
			didEnd();
		}
	}

	public void SetLockPopEnemy(bool isLock)
	{
		m_Model.SetLockWave(isLock);
	}

	/// <summary>
	/// Starts the enemies' AI (those out now, and those that pop from now on).
	/// </summary>
	public void StartEnemyAIAction()
	{
		m_IsAIAction = true;
		foreach (KeyValuePair<byte, MHEnemyBase> pair in m_Enemies)
		{
			if (m_AIStarted.Add(pair.Key))
			{
				pair.Value.StartAIAction();
			}
		}
	}

	/// <summary>
	/// Stops every enemy where it is.
	/// </summary>
	public void StopEnemyAction()
	{
		m_IsAIAction = false;
		foreach (MHEnemyBase enemy in m_Enemies.Values)
		{
			enemy.StopCurrentMove();
		}
	}

	/// <summary>Every enemy index of the wave.</summary>
	public byte[] GetAllEnemyIndexInWave()
	{
		return m_Model.GetAllEnemyIndex();
	}

	/// <summary>
	/// Pops the listed enemies at their pop squares; the lists hold every enemy out, so those
	/// already there (or knocked down) are passed over.
	/// </summary>
	public void PopEnemyLesser(byte[] enemyIndexList, byte[] enemyPopIndexList)
	{
		for (int i = 0; i < enemyIndexList.Length; i++)
		{
			byte enemyIndex = enemyIndexList[i];
			if (m_Model.IsPoped(enemyIndex))
			{
				continue;
			}
			m_Model.AddPopedEnemy(enemyIndex, enemyPopIndexList[i]);
			bool isStartAI = m_IsAIAction;
			m_EnemyView.InstantiateEnemy(enemyIndex, enemyPopIndexList[i], isStartAI, (MHEnemyBase enemy) =>
			{
				// Knocked down while it was loading: it leaves at once.
				if (m_Model.IsKnockDown(enemyIndex))
				{
					enemy._Dispose();
					return;
				}
				m_Enemies[enemyIndex] = enemy;
				if (isStartAI)
				{
					m_AIStarted.Add(enemyIndex);
				}
			});
		}
	}

	/// <summary>
	/// The nearest enemy region the shot hit (HitInfo.None when it hit none).
	/// </summary>
	public MHEnemyModel.HitInfo GetHitEnemyLesserOne(RaycastHit hit)
	{
		if (hit.collider == null)
		{
			return MHEnemyModel.HitInfo.None;
		}
		MHEnemyCollider enemyCollider = hit.collider.GetComponent<MHEnemyCollider>();
		if (enemyCollider == null || !IsAlive(enemyCollider.EnemyIndex))
		{
			return MHEnemyModel.HitInfo.None;
		}
		return ToHitInfo(enemyCollider);
	}

	/// <summary>
	/// The enemies the shot goes through, nearest first (one region each, at most HIT_ENEMY_MAX).
	/// </summary>
	public MHEnemyModel.HitInfo[] GetHitEnemyLesser(RaycastHit hit)
	{
		// A shot that hit nothing goes through no enemy either.
		if (hit.collider == null)
		{
			return new MHEnemyModel.HitInfo[0];
		}
		Vector3 origin = m_PlayerCamera.transform.position;
		Ray ray = new Ray(origin, (hit.point - origin).normalized);
		Dictionary<byte, KeyValuePair<float, MHEnemyCollider>> nearest = new Dictionary<byte, KeyValuePair<float, MHEnemyCollider>>();
		foreach (KeyValuePair<byte, MHEnemyBase> pair in m_Enemies)
		{
			if (!IsAlive(pair.Key))
			{
				continue;
			}
			foreach (MHEnemyCollider enemyCollider in pair.Value.GetComponentsInChildren<MHEnemyCollider>())
			{
				Collider col = enemyCollider.GetComponent<Collider>();
				RaycastHit colHit;
				if (col == null || !col.Raycast(ray, out colHit, float.PositiveInfinity))
				{
					continue;
				}
				KeyValuePair<float, MHEnemyCollider> found;
				if (!nearest.TryGetValue(pair.Key, out found) || colHit.distance < found.Key)
				{
					nearest[pair.Key] = new KeyValuePair<float, MHEnemyCollider>(colHit.distance, enemyCollider);
				}
			}
		}
		List<KeyValuePair<float, MHEnemyCollider>> hits = new List<KeyValuePair<float, MHEnemyCollider>>(nearest.Values);
		hits.Sort((a, b) => a.Key.CompareTo(b.Key));
		int count = Mathf.Min(hits.Count, HIT_ENEMY_MAX);
		MHEnemyModel.HitInfo[] result = new MHEnemyModel.HitInfo[count];
		for (int i = 0; i < count; i++)
		{
			result[i] = ToHitInfo(hits[i].Value);
		}
		return result;
	}

	/// <summary>
	/// Applies hits (enemy and region lists side by side): the master client counts the damage and
	/// gets didDead with the enemies it brought down; guests only move the gauges. Every hit shows
	/// its effect and may knock the enemy back.
	/// </summary>
	public void DamageHitEnemyLesser(byte[] enemyIndexList, byte[] regionIndexList, Action<byte[]> didDead)
	{
		List<byte> dead = new List<byte>();
		for (int i = 0; i < enemyIndexList.Length; i++)
		{
			MHEnemyBase enemy;
			if (!m_Enemies.TryGetValue(enemyIndexList[i], out enemy) || !IsAlive(enemyIndexList[i]))
			{
				continue;
			}
			int region = regionIndexList[i];
			if (m_IsMasterClient)
			{
				m_EnemyView.DamageHitEnemyLesser(enemy, region, (byte index, bool isDead) =>
				{
					if (isDead && !dead.Contains(index))
					{
						dead.Add(index);
					}
				});
			}
			else
			{
				m_EnemyView.DamageAddulationForGuest(enemy, region);
			}
			m_EnemyView.DamageEffectEnemyLesser(enemy, region);
			enemy.StartKnockBack(region);
		}
		if (dead.Count > 0 && didDead != null)
		{
			didDead(dead.ToArray());
		}
	}

	/// <summary>
	/// The listed enemies die (those already down are passed over) and leave once their death ends.
	/// </summary>
	public void KnockDownEnemy(byte[] enemyIndexList)
	{
		foreach (byte enemyIndex in enemyIndexList)
		{
			if (m_Model.IsKnockDown(enemyIndex))
			{
				continue;
			}
			m_Model.KnockDown(enemyIndex);
			MHEnemyBase enemy;
			if (!m_Enemies.TryGetValue(enemyIndex, out enemy))
			{
				continue;
			}
			m_Enemies.Remove(enemyIndex);
			m_AIStarted.Remove(enemyIndex);
			enemy.StartDead(() => enemy._Dispose());
		}
	}

	/// <summary>
	/// Guest: the enemy plays the attack the master client reported; didDamage follows when it hits.
	/// </summary>
	public void PlayerDamage(byte enemyIndex, Action<byte, short> didDamage)
	{
		MHEnemyBase enemy;
		if (m_Enemies.TryGetValue(enemyIndex, out enemy))
		{
			enemy.StartAttackForGuest(didDamage);
		}
	}

	public void Dispose()
	{
		DisposeEnemies();
		foreach (GameObject obj in m_MapObjects)
		{
			Destroy(obj);
		}
		m_MapObjects.Clear();
		if (m_EnemyView != null)
		{
			m_EnemyView.Dispose();
			Destroy(m_EnemyView);
			m_EnemyView = null;
		}
		if (m_Model != null)
		{
			m_Model.Dispose();
			m_Model = null;
		}
	}

	private bool IsAlive(byte enemyIndex)
	{
		return m_Enemies.ContainsKey(enemyIndex) && !m_Model.IsKnockDown(enemyIndex);
	}

	private MHEnemyModel.HitInfo ToHitInfo(MHEnemyCollider enemyCollider)
	{
		return new MHEnemyModel.HitInfo(enemyCollider.EnemyIndex, (byte)enemyCollider.RegionIndex, enemyCollider.IsHead);
	}

	private void DisposeEnemies()
	{
		foreach (MHEnemyBase enemy in m_Enemies.Values)
		{
			enemy._Dispose();
		}
		m_Enemies.Clear();
		m_AIStarted.Clear();
		m_IsAIAction = false;
	}

	/// <summary>
	/// Reads the map of the operation's wave from the downloaded map files; null (logged) when it
	/// cannot be read.
	/// </summary>
	private MHMapInfo LoadMapInfo(int waveIndex)
	{
		int operationID = GameMng.Inst.MultiPlayInfo.RoomInfo.OperationID;
		ZALDENEX.Net.Tm_multiplay_operation_list operation = ZALDENEXApp.SharedInstance.ParamManager.GetTmMultiplayOperationList(operationID);
		string path = ClientDefine.MapDirectoryPath + operation.map_object_id + "_" + waveIndex.ToString("00") + MultiPlayMapInfoDownloader.DATA_EXT;
		MHMapInfo mapInfo = null;
		if (!MsgPackFileRW.ReadFile(path, ref mapInfo))
		{
			Debug.LogError("MHStageCtrl: no map file " + path);
			return null;
		}
		return mapInfo;
	}
}
