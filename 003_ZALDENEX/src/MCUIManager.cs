using UnityEngine;

/// <summary>
/// UI helpers on the app root: builds UI objects under a parent and locks touch input while a
/// flow must not be interrupted.
/// </summary>
public class MCUIManager : MonoBehaviour
{
	public static MCUIManager SharedInstance { get; private set; }

	/// <summary>
	/// While true, views ignore touches.
	/// </summary>
	public bool LockInput { get; set; }

	void Awake()
	{
		SharedInstance = this;
		LockInput = false;

		// The loading indicator lives with the app root for the whole run.
		GameObject loading = new GameObject("View_NowLoading");
		loading.transform.parent = transform;
		loading.AddComponent<View_NowLoading>();
	}

	void OnDestroy()
	{
		if (SharedInstance == this) SharedInstance = null;
	}

	/// <summary>
	/// Releases an input lock whoever set it.
	/// </summary>
	public void ForceUnlockInput()
	{
		LockInput = false;
	}

	/// <summary>
	/// Makes a copy of prefab under parent (the current scene's UI root when parent is null) and
	/// returns it. A missing prefab gives an empty object in its place.
	/// </summary>
	public static GameObject CreateChild(GameObject parent, GameObject prefab)
	{
		GameObject child = (prefab != null) ? (GameObject)Instantiate(prefab) : new GameObject("UIChild");
		if (prefab != null) child.name = prefab.name;
		if (parent == null && GameMng.Inst.Scene != null) parent = GameMng.Inst.Scene.UIBase;
		AddChild(parent, child);
		return child;
	}

	/// <summary>
	/// Puts child under parent, keeping its local position, rotation and scale and taking the
	/// parent's layer.
	/// </summary>
	public static void AddChild(GameObject parent, GameObject child)
	{
		if (parent == null || child == null) return;
		ParentChild.MakeParentChild(parent, child);
		child.layer = parent.layer;
	}
}
