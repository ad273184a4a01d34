/*
 * Base for resource managers. It holds the storage cache that subclasses create in Init and starts
 * that cache's load coroutine in the style LoadType selects. Before loading, it records the id and
 * path as SmartBeat extra data.
 */
using UnityEngine;
using ElbeRix.Unity.Net;
using SmartBeat;

public class ResourceManagerBase : MonoBehaviour
{
	protected static bool GC_COLLECT_LOCK = true;

	public enum LoadType
	{
		Coroutin,
		Thread,
		Sync,
	}

	protected MCLocalAssetBundleCache m_storageCache;

	protected void StorageCacheLoad(string id
			, MCLocalAssetBundleCache.DidLoadDelegate didLoad
			, bool threadLoad = false
			, string path = ""
	)
	{
		// In the bool overload, true maps to Thread and false to Coroutin.
		StorageCacheLoad(id, didLoad, threadLoad ? LoadType.Thread : LoadType.Coroutin, path);
	}
	protected void StorageCacheLoad(string id
			, MCLocalAssetBundleCache.DidLoadDelegate didLoad
			, LoadType loadType
			, string path = ""
	)
	{
		SmartBeatBehaviour.AddExtraData(SmartBeatBehaviour.ExtraDataType.assetmanager, id + ", " + path);

		switch (loadType)
		{
			case LoadType.Coroutin: StartCoroutine(m_storageCache.Load(id, didLoad)); break;
			case LoadType.Thread: StartCoroutine(m_storageCache.ThreadLoad(id, didLoad)); break;
			case LoadType.Sync: StartCoroutine(m_storageCache.SyncLoad(id, didLoad)); break;
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
