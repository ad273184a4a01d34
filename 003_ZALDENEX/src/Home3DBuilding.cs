using UnityEngine;

public class Home3DBuilding : MonoBehaviour 
{	
	public void Init(SceneHome home, HomeBuildingIconMng buildingMng, Home3DCameraMng mapCamMng)
	{ 


		// The camera manager is passed in but not used here; only the icon manager is set up.
		buildingMng.Init3D( home, gameObject );
	}
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}



}
