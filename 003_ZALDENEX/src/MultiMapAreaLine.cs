using UnityEngine;

/// <summary>
/// One grid line of the map editor: the line prefab stretched from one point to another.
/// </summary>
public class MultiMapAreaLine : MonoBehaviour
{
	private const string PREFAB_PATH = "MapMultiHunt/Map/Line";

	/// <summary>
	/// Puts a line from from to to (world positions) under parent.
	/// </summary>
	public static MultiMapAreaLine Create(GameObject parent, Vector3 from, Vector3 to)
	{
		GameObject obj = Instantiate(MCSceneAssets.Load(PREFAB_PATH)) as GameObject;
		MCUIManager.AddChild(parent, obj);
		MultiMapAreaLine line = obj.AddComponent<MultiMapAreaLine>();
		line.Set(from, to);
		return line;
	}

	/// <summary>
	/// Lays the line (unit long along its z axis) between the points.
	/// </summary>
	private void Set(Vector3 from, Vector3 to)
	{
		Vector3 vec = to - from;
		transform.position = (from + to) * 0.5f;
		transform.rotation = Quaternion.LookRotation(vec.normalized);
		Vector3 scale = transform.localScale;
		scale.z = vec.magnitude;
		transform.localScale = scale;
	}
}
