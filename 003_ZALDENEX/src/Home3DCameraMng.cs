/*
 * Manages the cameras under this object for the home map. Init gathers a Camera from every child,
 * gives each a UICamera and lowers the parent to y = -50. After that, Update raises or lowers the
 * rig each frame from the map's scroll ratio, using the lower formula while the map sits at x <=
 * 0. Get3DCamera and Get2DCamera tell the cameras apart by the UIBackArrow layer bit.
 */
using UnityEngine;

public class Home3DCameraMng : MonoBehaviour 
{
	public float CameraAngleX { get; private set; }

	public bool SET_CAMERA_ANGLE = false;
	public float CamAngleX = 50.0f;
	
	public Camera[] m_Camera;
	Home3DMap m_Map3DMng;


	Vector3 CAM_MOVE_LOW = new Vector3( 0.0f, 45.0f, 0.0f);
	Vector3 CAM_DEFALT_POS = new Vector3( 0.0f, 70.0f, 0.0f);
	Vector3 CAM_MOVE_HEIGHT = new Vector3( 0.0f, 40.0f, 0.0f);
	

	public void Init( Home3DMap map )
	{
		m_Camera = new Camera[transform.childCount];
		m_Map3DMng = map;

		CameraAngleX= CamAngleX;

		for( int i = 0; i < transform.childCount; i++ )
		{
			m_Camera[i] = transform.GetChild(i).gameObject.GetComponent<Camera>();
			m_Camera[i].gameObject.AddComponent<UICamera>();
		}
		transform.parent.localPosition = new Vector3( 0, -50, 0);
	}

	public Camera Get3DCamera()
	{
		int id = LayerMask.NameToLayer("UIBackArrow");
		for( int i = 0; i < m_Camera.Length; i++ )
		{
			// A camera whose culling mask lacks the "UIBackArrow" layer bit counts as the
			// 3D camera; with none found, the first child is returned.
			if( (m_Camera[i].cullingMask & (1 << id)) == 0 )
			{
				return m_Camera[i];
			}
		}
		return m_Camera[0];
	}

	public Camera Get2DCamera()
	{
		int id = LayerMask.NameToLayer("UIBackArrow");
		for( int i = 0; i < m_Camera.Length; i++ )
		{
			if( (m_Camera[i].cullingMask & (1 << id)) != 0 )
			{
				return m_Camera[i];
			}
		}
		return m_Camera[0];
	}
	
	public Vector3 GetCameraPos( float RatioMoveX )
	{
		// Height is 70 + ratio*40 minus the parent's y, e.g. with the parent at -50 a ratio of 0
		// gives 120 and 1 gives 160.
		return new Vector3(CAM_DEFALT_POS.x, CAM_DEFALT_POS.y + RatioMoveX * CAM_MOVE_HEIGHT.y - transform.parent.localPosition.y, CAM_DEFALT_POS.z);
	}
	
	public Vector3 GetCameraPosMin( float RatioMoveXMin )  
	{		
		// Lowers the height by ratio*45, e.g. ratio 1 with the parent at -50 gives 70 - 45 + 50 =
		// 75.
		return new Vector3(CAM_DEFALT_POS.x, CAM_DEFALT_POS.y - RatioMoveXMin * CAM_MOVE_LOW. y- transform.parent.localPosition.y, CAM_DEFALT_POS.z);
	}
	
	void Start () {
	}
	
	void Update () 
	{
		// Needs Init first, since m_Map3DMng is set there.
		if(m_Map3DMng.transform.localPosition.x <= 0.0f)
		{			
			transform.localPosition = GetCameraPosMin(m_Map3DMng.GetMoveXRatio(true));
		}
		else {
			transform.localPosition = GetCameraPos(m_Map3DMng.GetMoveXRatio());
		}
		
	}

	void SetDebugAngle()
	{
		if( SET_CAMERA_ANGLE )
		{
			CameraAngleX = CamAngleX;

			for( int i = 0; i < m_Camera.Length; i++ )
			{
				m_Camera[i].transform.localRotation = Quaternion.AngleAxis(CameraAngleX, Vector3.right);
			}
		}
	}
}
