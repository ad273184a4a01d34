using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The route check of the multi hunt map editor: plots the route an enemy would take from a pop
/// square to the nearest arrive square, with the same search the enemies use.
/// </summary>
public class MultiMapAITest : MonoBehaviour
{
	private const string PLOT_PREFAB_PATH = "MapMultiHunt/Map/Point";

	private GameObject m_LinePos;
	private MHMapInfo m_MapInfo;
	private List<GameObject> m_Plots = new List<GameObject>();

	public void Init(GameObject linePos)
	{
		m_LinePos = linePos;
	}

	public void SetMapInfo(MHMapInfo mapInfo)
	{
		m_MapInfo = mapInfo;
	}

	public void DeleteAllPlot()
	{
		foreach (GameObject plot in m_Plots)
		{
			Destroy(plot);
		}
		m_Plots.Clear();
	}

	/// <summary>
	/// Plots the route from the pop square with popIndex (-1: from every pop square).
	/// </summary>
	public void SearchRoute(int popIndex)
	{
		if (m_MapInfo == null)
		{
			return;
		}
		List<MHMapInfo.MHEventSquaresInfo> arrives = m_MapInfo.SquaresInfo.FindAll(info => info.IsArrive);
		foreach (MHMapInfo.MHEventSquaresInfo pop in m_MapInfo.SquaresInfo.FindAll(info => info.IsPop && (popIndex < 0 || info.PopIndex == popIndex)))
		{
			if (arrives.Count == 0)
			{
				Debug.Log("[MapEditor] no arrive square");
				return;
			}
			MHMapInfo.MHEventSquaresInfo goal = arrives[0];
			foreach (MHMapInfo.MHEventSquaresInfo arrive in arrives)
			{
				if (Distance(pop, arrive) < Distance(pop, goal))
				{
					goal = arrive;
				}
			}
			MHEnemyAStar aStar = new MHEnemyAStar(m_MapInfo,
				new MHEnemyAStar.MHPosInfo(pop.PosIndexX, pop.PosIndexY, pop.Height),
				new MHEnemyAStar.MHPosInfo(goal.PosIndexX, goal.PosIndexY, goal.Height), true);
			while (!aStar.SearchRoot())
			{
			}
			Debug.Log("[MapEditor] route from (" + pop.PosIndexX + "," + pop.PosIndexY + "): " + aStar.PosInfo.Count + " squares");
			foreach (MHEnemyAStar.MHPosInfo pos in aStar.PosInfo)
			{
				Plot(pos.MoveIndexX, pos.MoveIndexY);
			}
			aStar.Dispose();
		}
	}

	private void Plot(int x, int y)
	{
		GameObject obj = Instantiate(MCSceneAssets.Load(PLOT_PREFAB_PATH)) as GameObject;
		MCUIManager.AddChild(m_LinePos, obj);
		obj.GetComponent<MultiMapPointObject>().Init(x, y, MHMapInfo.Position(x, y, m_MapInfo.HorizontalGridCount, m_MapInfo.VerticalGridCount));
		m_Plots.Add(obj);
	}

	private static int Distance(MHMapInfo.MHEventSquaresInfo a, MHMapInfo.MHEventSquaresInfo b)
	{
		return Mathf.Abs(a.PosIndexX - b.PosIndexX) + Mathf.Abs(a.PosIndexY - b.PosIndexY);
	}
}
