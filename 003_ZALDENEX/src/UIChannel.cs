/*
 * Instantiates the channel prefab and points its UIAnchor at the given camera. Start then removes
 * only this component and leaves the prefab object in place.
 */
using UnityEngine;

public class UIChannel : MonoBehaviour
{
	public static void Open(Camera root)
	{
		var go = UnityEngine.Object.Instantiate(MCSceneAssets.Load("Common/UIChannel")) as GameObject;
		var channel = go.AddComponent<UIChannel>();
		channel.Init(root);
	}

	void Init(Camera root)
	{
		var anchor = transform.GetComponentInChildren<UIAnchor>();
		anchor.uiCamera = root;
	}

	void Start()
	{
		UnityEngine.Object.Destroy(this);
	}

	void Update()
	{

	}
}
