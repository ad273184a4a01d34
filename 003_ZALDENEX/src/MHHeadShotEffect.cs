using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The head-shot mark: shown on the screen over the enemy hit (beside the player's sight, on its
/// UI layer) for a moment; didEnd follows when it goes.
/// </summary>
public class MHHeadShotEffect : MonoBehaviour
{
	private const string PREFAB_PATH = "MultiHunt/HeadShot";

	/// <summary>Seconds the mark shows.</summary>
	private const float SHOW_TIME = 0.8f;

	private Action m_DidEnd;

	public static MHHeadShotEffect Open(Camera playerCamera, Transform sightTransform, Transform viewTransform, Action didEnd)
	{
		GameObject obj = Instantiate(MCSceneAssets.Load(PREFAB_PATH)) as GameObject;
		obj.transform.parent = sightTransform.parent;
		obj.transform.localScale = Vector3.one;
		Camera uiCamera = NGUITools.FindCameraForLayer(sightTransform.gameObject.layer);
		Vector3 pos = uiCamera.ScreenToWorldPoint(playerCamera.WorldToScreenPoint(viewTransform.position));
		pos.z = sightTransform.position.z;
		obj.transform.position = pos;
		MHHeadShotEffect effect = obj.AddComponent<MHHeadShotEffect>();
		effect.m_DidEnd = didEnd;
		effect.StartCoroutine(effect.Show());
		return effect;
	}

	private IEnumerator Show()
	{
		yield return new WaitForSeconds(SHOW_TIME);
		if (m_DidEnd != null)
		{
			m_DidEnd();
			m_DidEnd = null;
		}
		Destroy(gameObject);
	}
}
