using UnityEngine;

/// <summary>
/// Sight of the hunt: casts a ray from the camera through the sight every frame and keeps what it
/// hits (an enemy's collider, a thrown object, a gimmick or the ground) for the shot.
/// </summary>
public class UITarget : MonoBehaviour
{
	private const float RAY_LENGTH = 1000f;

	[SerializeField] private Camera m_Camera;

	public bool IsTarget { get; private set; }
	public HuntDefine.EHitColi HitColi { get; private set; }
	public RaycastHit HitInfo { get; private set; }

	private void Update()
	{
		Camera camera = ( m_Camera != null ) ? m_Camera : Camera.main;
		if( camera == null )
		{
			IsTarget	= false;
			HitColi		= HuntDefine.EHitColi.eNone;
			return;
		}
		Vector3 screen = ( m_Camera != null ) ? m_Camera.WorldToScreenPoint( transform.position ) : new Vector3( Screen.width * 0.5f, Screen.height * 0.5f, 0f );
		Ray ray = camera.ScreenPointToRay( new Vector3( screen.x, screen.y, 0f ) );
		RaycastHit hit;
		IsTarget = Physics.Raycast( ray, out hit, RAY_LENGTH );
		HitInfo = hit;
		HitColi = IsTarget ? Classify( hit.collider ) : HuntDefine.EHitColi.eNone;
	}

	private static HuntDefine.EHitColi Classify( Collider collider )
	{
		if( collider.GetComponent<HEnemyColi>() != null )
		{
			return HuntDefine.EHitColi.eEnemy;
		}
		if( collider.GetComponent<ThrowBase>() != null )
		{
			return HuntDefine.EHitColi.eThrow;
		}
		if( collider.GetComponent<GimmickBase>() != null )
		{
			return HuntDefine.EHitColi.eGimmick;
		}
		return HuntDefine.EHitColi.eGround;
	}
}
