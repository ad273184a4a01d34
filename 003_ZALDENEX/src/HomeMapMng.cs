/*
 * Builds the home map at runtime by adding the map, camera and building components to the children
 * "Map", "MAP_BASE/Camera" and "Map/Building". The map is initialized before the camera manager,
 * which reads it, and the camera is linked back to the map before the building step. The other
 * methods pass calls through to the map.
 */
using UnityEngine;

public class HomeMapMng : MonoBehaviour 
{	
	Home3DBuilding		m_Building3DMng;
	Home3DMap			m_Map3DMng;
	Home3DCameraMng		m_MapCamMng;
	HomeBuildingIconMng	m_BuildingMng = new HomeBuildingIconMng();
	
	/// <summary>
	/// The empty setters throw away any value assigned.
	/// </summary>
	public HomeBuildingIconMng BuildingIconMng { get { return m_BuildingMng; } private set { }}
	public Home3DMap Map { get{ return m_Map3DMng; } private set { }}
	
	public void Init(SceneHome scene)
	{
		m_Map3DMng = transform.FindChild("Map").gameObject.AddComponent<Home3DMap>();
		m_Map3DMng.Init();
		
		m_MapCamMng = transform.FindChild("MAP_BASE/Camera").gameObject.AddComponent<Home3DCameraMng>();
		m_MapCamMng.Init(m_Map3DMng);
		
		m_Map3DMng.SetCameraMng(m_MapCamMng);

		m_Building3DMng = transform.FindChild("Map/Building").gameObject.AddComponent<Home3DBuilding>();
		
		m_Building3DMng.Init(scene, BuildingIconMng, m_MapCamMng);
	}

	/// <summary>
	/// カメラを表示中のアクティブ建物にあわせる.
	/// </summary>
	public void MoveCameraActiveBuilding()
	{
		Map.MoveCameraActiveBuilding(BuildingIconMng, m_MapCamMng, m_Building3DMng);
	}

	/// <summary>
	/// マップ移動中か.
	/// </summary>
	public bool IsMove()
	{
		return Map.IsMove();
	}

		
	void Start ()
	{
	}
	
	void Update ()
	{
	}
}
