using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Assets of the running scenes loaded from Resources, each loaded once and kept until Clear
/// (the reboot scene clears them).
/// </summary>
public static class MCSceneAssets
{
	private static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

	/// <summary>
	/// The prefab at the Resources path; null when there is none.
	/// </summary>
	public static GameObject Load(string path)
	{
		return Load<GameObject>(path);
	}

	/// <summary>
	/// The asset at the Resources path as T; null when there is none or it is no T (a miss is not kept).
	/// </summary>
	public static T Load<T>(string path) where T : Object
	{
		Object asset;
		if (!s_assets.TryGetValue(path, out asset) || asset == null)
		{
			asset = Resources.Load(path);
			if (asset != null)
			{
				s_assets[path] = asset;
			}
		}
		return asset as T;
	}

	/// <summary>
	/// Forgets every kept asset; with bUnloadUnusedAssets the engine also frees the assets nothing
	/// refers to any more.
	/// </summary>
	public static void Clear(bool bUnloadUnusedAssets)
	{
		s_assets.Clear();
		if (bUnloadUnusedAssets)
		{
			Resources.UnloadUnusedAssets();
		}
	}
}
