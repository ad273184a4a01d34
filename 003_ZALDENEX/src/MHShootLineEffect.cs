using UnityEngine;

/// <summary>
/// The line of a shot that hit nothing: drawn from the player's camera along its view under the
/// player, and gone after a moment.
/// </summary>
public class MHShootLineEffect : MonoBehaviour
{
	private const string PREFAB_PATH = "MultiHunt/ShootLine";

	/// <summary>Seconds the line shows.</summary>
	private const float LIFE_TIME = 0.2f;

	public static MHShootLineEffect Open(Camera playerCamera, Transform parent)
	{
		GameObject obj = Instantiate(MCSceneAssets.Load(PREFAB_PATH)) as GameObject;
		obj.transform.parent = parent;
		obj.transform.position = playerCamera.transform.position;
		obj.transform.rotation = playerCamera.transform.rotation;
		MHShootLineEffect effect = obj.AddComponent<MHShootLineEffect>();
		Destroy(obj, LIFE_TIME);
		return effect;
	}
}
