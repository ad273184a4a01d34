/*
 * Spawns the treasure-box effect prefab, attaches its UIMHGetTresureInReward component under the
 * given parent at zero position and unit scale, and destroys it when its tween ends. Destroying
 * the component also removes the prefab root if the component sits on a child.
 */
using UnityEngine;


public class UIMHGetTresureInReward : MonoBehaviour
{
	private GameObject m_root;

	public static UIMHGetTresureInReward Open(Transform Parent)
	{
		GameObject obj = null;
		obj = Instantiate ( MCSceneAssets.Load("MultiHunt/Hunt/Tresure/Icon_Box_Direction")) as GameObject;
		UIMHGetTresureInReward parent = obj.GetComponentInChildren<UIMHGetTresureInReward>();
		// The root is kept because the component may be on a child, and destroying only that child
		// would leave the root behind.
		parent.m_root = obj;
		parent.Init(Parent);
		return parent;
	}
	
	private void Init(Transform parent)
	{
		transform.parent = parent;
		transform.localScale = new Vector3(1,1,1);
		transform.localPosition = new Vector3(0,0,0);
	}
	
	private void OnTweenEnd()
	{
		Destroy(this.gameObject); //tween終了後削除
	}
	
	private void OnDestroy()
	{
		// Skips the root when it is this same object, since that object is already being
		// destroyed.
		if (m_root != null && m_root != gameObject)
		{
			Destroy(m_root);
		}
	}
}
