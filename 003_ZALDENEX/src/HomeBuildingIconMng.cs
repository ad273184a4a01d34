/*
 * Builds and tracks the quest markers on the home map in one of two forms. The 2D form has one
 * building icon per building index. The 3D form has one mission arrow per building point that has
 * an active mission quest. Init creates the 2D icons when the scene has building prefabs, while
 * Init3D destroys any existing arrows and rebuilds them from the campaign and general quest lists.
 * GetActiveBuildingPos reports the local position of the active marker, preferring the arrow for
 * the last received quest, and returns zero when none is found.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class HomeBuildingIconMng
{
	private SceneHome m_SceneHome;

	private GameObject m_Parent;

	private HomeBuildingIcon[] m_BuildingIcon;

	private Home3DArrow[] m_MissionArrow;

	/// <summary>
	/// Counts the 2D icons when that array exists, and otherwise the 3D arrows.
	/// </summary>
	public int BuildingNum
	{
		get
		{
			if (m_BuildingIcon != null)
			{
				return m_BuildingIcon.Length;
			}
			return m_MissionArrow.Length;
		}
	}

	public void Init(SceneHome sceneHome, GameObject parent)
	{
		m_SceneHome = sceneHome;
		m_Parent = parent;
		if (!(m_SceneHome.BUILDING == null))
		{
			CreateIcons();
		}
	}

	public void Init3D(SceneHome sceneHome, GameObject parent)
	{
		m_SceneHome = sceneHome;
		m_Parent = parent;
		CreateIcons3D();
	}

	/// <summary>
	/// buildingID indexes the 2D icon array directly, so Init must have created the icons and the
	/// ID must be below the building count.
	/// </summary>
	public void UpdateState(int buildingID)
	{
		m_BuildingIcon[buildingID].UpdateState();
	}

	public Vector3 GetActiveBuildingPos(bool is3DIcon = false)
	{
		if (!is3DIcon)
		{
			if (m_BuildingIcon != null)
			{
				for (int i = 0; i < m_BuildingIcon.Length; i++)
				{
					if (m_BuildingIcon[i].IsActive())
					{
						return m_BuildingIcon[i].gameObject.transform.localPosition;
					}
				}
			}
			return Vector3.zero;
		}
		if (m_MissionArrow == null)
		{
			return Vector3.zero;
		}
		// With a last received quest, only an active arrow for that quest counts. Without one, the
		// first active arrow in array order is returned.
		QuestInfo lastRecieveQuestInfo = GameMng.Inst.QuestMng.GetLastRecieveQuestInfo();
		for (int j = 0; j < m_MissionArrow.Length; j++)
		{
			if (m_MissionArrow[j].IsActive())
			{
				if (lastRecieveQuestInfo == null)
				{
					return m_MissionArrow[j].gameObject.transform.localPosition;
				}
				if (m_MissionArrow[j].IsSame(lastRecieveQuestInfo))
				{
					return m_MissionArrow[j].gameObject.transform.localPosition;
				}
			}
		}
		return Vector3.zero;
	}

	private void CreateIcons()
	{
		m_BuildingIcon = new HomeBuildingIcon[QuestBuildingInfoMng.Inst.GetBuildingNum()];
		int num = 0;
		// The body runs before the bound check, so index 0 is created first. The loop ends when
		// num reaches the array length that BuildingNum reports.
		do
		{
			m_BuildingIcon[num] = CreateIcon(num);
		}
		while (++num < BuildingNum);
	}

	private HomeBuildingIcon CreateIcon(int idx)
	{
		QuestBuildingData buildingDataByIdx = QuestBuildingInfoMng.Inst.GetBuildingDataByIdx(idx);
		QuestBuildingInfo buildingInfoByIdx = QuestBuildingInfoMng.Inst.GetBuildingInfoByIdx(idx);
		Vector2 pos = buildingDataByIdx.Pos;
		// The building data's Type selects which prefab in the scene's BUILDING array is cloned,
		// so its numeric value must be a valid index into that array.
		GameObject gameObject = (GameObject)Object.Instantiate(m_SceneHome.BUILDING[(int)buildingDataByIdx.Type]);
		HomeBuildingIcon homeBuildingIcon = gameObject.AddComponent<HomeBuildingIcon>();
		homeBuildingIcon.Init(m_SceneHome, m_Parent, buildingInfoByIdx, pos);
		return homeBuildingIcon;
	}

	private void CreateIcons3D()
	{
		if (m_MissionArrow != null)
		{
			Home3DArrow[] missionArrow = m_MissionArrow;
			foreach (Home3DArrow home3DArrow in missionArrow)
			{
				Object.Destroy(home3DArrow.gameObject);
			}
			m_MissionArrow = null;
		}
		List<Home3DArrow> list = new List<Home3DArrow>();
		// Campaign quests are listed before the others. Add3DIcon skips a quest whose building
		// point already has an arrow, so when points are shared, the first quest in this order
		// that gets an arrow keeps that point.
		ArrayList arrayList = GameMng.Inst.PlayerInfo.Campaign.GetAllQuestAry();
		arrayList.AddRange(QuestInfoMng.Inst.GetAllQuestAry());
		int num = 0;
		while (num < arrayList.Count)
		{
			QuestInfo questInfo = (QuestInfo)arrayList[num];
			if (questInfo.Type == QuestDefine.EType.eMission && questInfo.isIconActive)
			{
				Add3DIcon(questInfo, ref list);
			}
			num++;
		}
		m_MissionArrow = list.ToArray();
		list.Clear();
	}

	private void Add3DIcon(QuestInfo quest, ref List<Home3DArrow> list)
	{
		QuestBuildingInfo buildingInfo = QuestBuildingInfoMng.Inst.GetBuildingInfo(quest);
		QuestBuildingData buildingData = QuestBuildingInfoMng.Inst.GetBuildingData(quest.Mission_DumgeonID);
		// A quest with no building info or no building data gets no arrow.
		if (buildingInfo == null || buildingData == null)
		{
			return;
		}
		foreach (Home3DArrow item in list)
		{
			if (item.IsDuplicatePoint(buildingInfo))
			{
				return;
			}
		}
		GameObject gameObject = null;
		// A StartingLanguage of 0 clones MISSION_ARROW, and any other value clones
		// MISSION_ARROW_EN.
		gameObject = ((Localization.instance.StartingLanguage != 0) ? ((GameObject)Object.Instantiate(m_SceneHome.MISSION_ARROW_EN)) : ((GameObject)Object.Instantiate(m_SceneHome.MISSION_ARROW)));
		SetLayer(gameObject);
		Home3DArrow home3DArrow = gameObject.AddComponent<Home3DArrow>();
		home3DArrow.Init(m_SceneHome, m_Parent, buildingInfo, buildingData.Pos);
		// An arrow whose state cannot be set from the quest is destroyed at once and never enters
		// the list, so a later quest at the same point can still get an arrow.
		if (!home3DArrow.SetState(quest))
		{
			Object.Destroy(home3DArrow.gameObject);
		}
		else
		{
			list.Add(home3DArrow);
		}
	}

	private void SetLayer(GameObject icon)
	{
		// Moves the root and every child that has a MeshRenderer onto the UIBackArrow layer, so
		// cameras can include or cull the arrows by layer.
		int num = (icon.layer = LayerMask.NameToLayer("UIBackArrow"));
		MeshRenderer[] componentsInChildren = icon.transform.GetComponentsInChildren<MeshRenderer>();
		MeshRenderer[] array = componentsInChildren;
		foreach (MeshRenderer meshRenderer in array)
		{
			meshRenderer.gameObject.layer = num;
		}
	}

	/// <summary>
	/// Returns the index of the first arrow in the list that shares the given building point, or -1
	/// if none does. Each element is cast to Home3DArrow.
	/// </summary>
	private int SeekDuplicateMapIdx(QuestBuildingInfo buildingInfo, ref ArrayList list)
	{
		Home3DArrow home3DArrow = null;
		for (int i = 0; i < list.Count; i++)
		{
			home3DArrow = (Home3DArrow)list[i];
			if (home3DArrow.IsDuplicatePoint(buildingInfo))
			{
				return i;
			}
		}
		return -1;
	}
}
