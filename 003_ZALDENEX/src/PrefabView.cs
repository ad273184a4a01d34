using UnityEngine;

/// <summary>
/// Creates a view from its scene-asset prefab (MCSceneAssets) and returns its component T; a
/// prefab that no asset backs gives a bare object carrying T, so the view still runs.
/// </summary>
public static class PrefabView
{
	public static T Open<T>( string path ) where T : Component
	{
		GameObject prefab = MCSceneAssets.Load( path ) as GameObject;
		GameObject obj = ( prefab != null ) ? (GameObject)Object.Instantiate( prefab ) : new GameObject( typeof(T).Name );
		T view = obj.GetComponent<T>();
		if( view == null )
		{
			view = obj.AddComponent<T>();
		}
		return view;
	}
}
