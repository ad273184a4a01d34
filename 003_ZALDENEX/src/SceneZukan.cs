using System;
using UnityEngine;

/// <summary>
/// Card collection book scene ("Zukan"): reached from the zombie select after the collection was
/// fetched; returning goes back there.
/// </summary>
public class SceneZukan : SceneBase
{
	/// <summary>
	/// Fetches the collection (collection_get_cardlist_all); didEnd tells whether it came.
	/// </summary>
	public static void GoToZukan( Action<bool> didEnd )
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Collection.RequestCollectionGetCardListAll( false, didEnd );
	}

	private void Start()
	{
		AppMng.Inst.ManualFadeInAndLoadingL();
	}

	/// <summary>Return button.</summary>
	private void BtnReturn()
	{
		AppMng.Inst.SetNextScene( Define.EScene.eZombieSelect, 0.3f, 0.1f, 0.3f, null, false );
	}
}
