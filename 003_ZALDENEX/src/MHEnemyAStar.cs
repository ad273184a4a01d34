using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A* route search of a multi hunt enemy over the map's grid, from its pop square to its goal.
/// Squares marked IsBanMove cannot be entered; each step takes the height of the square it enters.
/// The shortest route may also step diagonally; the detour route moves along the grid's axes only.
/// </summary>
public class MHEnemyAStar
{
	/// <summary>
	/// A square of the route: its grid position and the height the enemy stands at there.
	/// </summary>
	public struct MHPosInfo
	{
		public int MoveIndexX { get; private set; }
		public int MoveIndexY { get; private set; }
		public float JumpHeight { get; private set; }

		public MHPosInfo(int moveIndexX, int moveIndexY, float jumpHeight) : this()
		{
			Set(moveIndexX, moveIndexY, jumpHeight);
		}

		public void Set(int moveIndexX, int moveIndexY, float jumpHeight)
		{
			MoveIndexX = moveIndexX;
			MoveIndexY = moveIndexY;
			JumpHeight = jumpHeight;
		}
	}

	/// <summary>Expanded squares at most per SearchRoot call.</summary>
	private const int SEARCH_STEP_NODE = 64;

	/// <summary>Cost of a straight and of a diagonal step.</summary>
	private const int COST_STRAIGHT = 10;
	private const int COST_DIAGONAL = 14;

	private class Node
	{
		public int X;
		public int Y;
		public int Cost;
		public int Score;
		public Node Parent;
	}

	private int m_Width;
	private int m_Height;
	private bool[] m_IsBan;
	private float[] m_SquareHeight;
	private bool m_IsShortest;
	private MHPosInfo m_Goal;

	private List<Node> m_Open = new List<Node>();
	private Dictionary<int, Node> m_Nodes = new Dictionary<int, Node>();
	private HashSet<int> m_Closed = new HashSet<int>();
	private bool m_IsEnd;
	private List<MHPosInfo> m_PosInfo = new List<MHPosInfo>();

	/// <summary>The route found, from the first step after the start to the goal; empty until the search ends or when there is none.</summary>
	public List<MHPosInfo> PosInfo { get { return m_PosInfo; } }

	public MHEnemyAStar(MHMapInfo mapInfo, MHPosInfo start, MHPosInfo goal, bool isShortest)
	{
		m_Width = mapInfo.HorizontalGridCount;
		m_Height = mapInfo.VerticalGridCount;
		m_IsBan = new bool[m_Width * m_Height];
		m_SquareHeight = new float[m_Width * m_Height];
		foreach (MHMapInfo.MHEventSquaresInfo info in mapInfo.SquaresInfo)
		{
			if (IsInside(info.PosIndexX, info.PosIndexY))
			{
				int key = Key(info.PosIndexX, info.PosIndexY);
				m_IsBan[key] = info.IsBanMove;
				m_SquareHeight[key] = info.Height;
			}
		}
		m_IsShortest = isShortest;
		m_Goal = goal;

		Node first = new Node() { X = start.MoveIndexX, Y = start.MoveIndexY, Cost = 0 };
		first.Score = Estimate(first.X, first.Y);
		m_Open.Add(first);
		m_Nodes[Key(first.X, first.Y)] = first;
	}

	/// <summary>
	/// Goes on with the search; true once it has ended (PosInfo then holds the route, or nothing
	/// when the goal cannot be reached).
	/// </summary>
	public bool SearchRoot()
	{
		for (int count = 0; count < SEARCH_STEP_NODE && !m_IsEnd; count++)
		{
			if (m_Open.Count == 0)
			{
				m_IsEnd = true;
				break;
			}
			Node node = m_Open[0];
			foreach (Node open in m_Open)
			{
				if (open.Score < node.Score)
				{
					node = open;
				}
			}
			m_Open.Remove(node);
			m_Closed.Add(Key(node.X, node.Y));

			if (node.X == m_Goal.MoveIndexX && node.Y == m_Goal.MoveIndexY)
			{
				MakeRoute(node);
				m_IsEnd = true;
				break;
			}
			Expand(node);
		}
		return m_IsEnd;
	}

	public void Dispose()
	{
		m_Open.Clear();
		m_Nodes.Clear();
		m_Closed.Clear();
		m_PosInfo.Clear();
	}

	private void Expand(Node node)
	{
		for (int dy = -1; dy <= 1; dy++)
		{
			for (int dx = -1; dx <= 1; dx++)
			{
				if (dx == 0 && dy == 0)
				{
					continue;
				}
				bool isDiagonal = (dx != 0 && dy != 0);
				if (isDiagonal && !m_IsShortest)
				{
					continue;
				}
				int x = node.X + dx;
				int y = node.Y + dy;
				if (!IsInside(x, y) || m_IsBan[Key(x, y)] || m_Closed.Contains(Key(x, y)))
				{
					continue;
				}
				// A diagonal step may not cut the corner of a banned square.
				if (isDiagonal && (m_IsBan[Key(node.X + dx, node.Y)] || m_IsBan[Key(node.X, node.Y + dy)]))
				{
					continue;
				}
				int cost = node.Cost + (isDiagonal ? COST_DIAGONAL : COST_STRAIGHT);
				Node next;
				if (m_Nodes.TryGetValue(Key(x, y), out next))
				{
					if (cost >= next.Cost)
					{
						continue;
					}
				}
				else
				{
					next = new Node() { X = x, Y = y };
					m_Nodes[Key(x, y)] = next;
					m_Open.Add(next);
				}
				next.Cost = cost;
				next.Score = cost + Estimate(x, y);
				next.Parent = node;
			}
		}
	}

	private void MakeRoute(Node goal)
	{
		List<MHPosInfo> route = new List<MHPosInfo>();
		for (Node node = goal; node.Parent != null; node = node.Parent)
		{
			route.Add(new MHPosInfo(node.X, node.Y, m_SquareHeight[Key(node.X, node.Y)]));
		}
		route.Reverse();
		m_PosInfo.AddRange(route);
	}

	/// <summary>Estimated cost to the goal (never above the real cost).</summary>
	private int Estimate(int x, int y)
	{
		int dx = Mathf.Abs(m_Goal.MoveIndexX - x);
		int dy = Mathf.Abs(m_Goal.MoveIndexY - y);
		if (!m_IsShortest)
		{
			return (dx + dy) * COST_STRAIGHT;
		}
		return Mathf.Min(dx, dy) * COST_DIAGONAL + Mathf.Abs(dx - dy) * COST_STRAIGHT;
	}

	private bool IsInside(int x, int y)
	{
		return x >= 0 && y >= 0 && x < m_Width && y < m_Height;
	}

	private int Key(int x, int y)
	{
		return y * m_Width + x;
	}
}
