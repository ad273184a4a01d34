// Replacement for NGUI 2.x UIGrid: lays its child objects out in cells.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places its children in a grid of <see cref="cellWidth"/> x <see cref="cellHeight"/> cells, row after row
/// (<see cref="Arrangement.Horizontal"/>) or column after column, <see cref="maxPerLine"/> to a line (0: one line).
/// </summary>
public class UIGrid : MonoBehaviour
{
	/// <summary>
	/// Direction in which cells are filled.
	/// </summary>
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow = false;
	public bool sorted = false;
	public bool hideInactive = true;

	protected void Start()
	{
		Reposition();
	}

	protected void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>
	/// The children that take a cell, in cell order (by name when <see cref="sorted"/>).
	/// </summary>
	internal List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf)
			{
				list.Add(t);
			}
		}
		if (sorted)
		{
			list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		}
		return list;
	}

	/// <summary>
	/// Moves every child to its cell.
	/// </summary>
	public void Reposition()
	{
		int x = 0;
		int y = 0;
		foreach (Transform t in GetChildList())
		{
			float depth = t.localPosition.z;
			t.localPosition = (arrangement == Arrangement.Horizontal) ?
				new Vector3(cellWidth * x, -cellHeight * y, depth) :
				new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}
