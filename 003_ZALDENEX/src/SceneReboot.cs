/*
 * Reboot scene: clears scene assets and app state, collects garbage, unloads unused assets, then
 * loads Title.
 */
using UnityEngine;
using System.Collections;

public class SceneReboot : MonoBehaviour
{
	private IEnumerator Start()
	{
		try
		{
			MCSceneAssets.Clear( true );
		
			AppMng.RebootDispose();
		}
		catch( System.Exception e)
		{
			
		}
		Memory.GCCollect();
		System.GC.WaitForPendingFinalizers();
		Memory.GCCollect();
		yield return Resources.UnloadUnusedAssets();
		Application.LoadLevel("Title");
	}
}
