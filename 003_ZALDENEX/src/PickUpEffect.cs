/*
 * Places an effect on the ground below a given point, waits briefly, plays its animation, fades
 * four named child renderers and destroys itself. Start and Update step through wait, display and
 * fade phases by counting down Time.deltaTime. Init must run before the fade phase, because it
 * fills the renderer list used there.
 */
using UnityEngine;

public class PickUpEffect : MonoBehaviour {
	private const float	WAIT_TIME = 0.3f;
	private const float	DISP_TIME = 3.0f;
	private const float	ALPHA_TIME = 0.5f;
	private const float CHECK_GROUND_OFS_Y = 5.0f;

	private float	m_Time;
	private Animation	m_Animation;
	private ParticleSystem	m_Particle;
	private Renderer[]	m_Renderer;
	private static string[] RENDER_OBJ_NAME = new string[]{ "parts00", "parts01", "parts02", "parts03" };

	private enum EStep{
		eWait,
		eDisp,
		eAlpha
	};

	private EStep	m_Step = EStep.eDisp;

	public void Init( Vector3 pos )
	{
		// The ray starts 5 units above the point and reaches 1000 units down against layer 8 only,
		// so ground a little above the point is still found. With no hit, the position is left
		// unchanged.
		pos.y += CHECK_GROUND_OFS_Y;
		Ray ray = new Ray( pos, Vector3.down );
		RaycastHit hit;
		Physics.Raycast( ray, out hit, 1000.0f, (1<<8) );
		if( hit.collider != null ){
			transform.position = hit.point;
		}
		m_Renderer = new Renderer[RENDER_OBJ_NAME.Length];
		for( int i = 0; i < RENDER_OBJ_NAME.Length;  i++){
			m_Renderer[i] = transform.FindChild( RENDER_OBJ_NAME[i] ).GetComponent<Renderer>();
		}
	}

	
	private void Start () {
		m_Animation = GetComponent<Animation>();
		m_Particle = GetComponentInChildren<ParticleSystem>();
		
		m_Animation.Stop();
		
		m_Time = WAIT_TIME;
		m_Step = EStep.eWait;
	}
	private void Update () {
		switch( m_Step ){
		case EStep.eWait:
			m_Time -= Time.deltaTime;
			if( m_Time < 0.0f ){
				m_Animation.Play();
				// Particle emission stops at the moment the animation starts.
				m_Particle.enableEmission = false;
				m_Time = DISP_TIME;
				m_Step = EStep.eDisp;
			}
			break;
		case EStep.eDisp:
			m_Time -= Time.deltaTime;
			if( m_Time < 0.0f ){
				m_Time = ALPHA_TIME;
				m_Step = EStep.eAlpha;
			}
			break;
		case EStep.eAlpha:
			m_Time -= Time.deltaTime;
			if( m_Time < 0.0f ){
				Destroy( gameObject );
			} else {
				// Alpha falls linearly from 1 to 0 over ALPHA_TIME: with 0.25 seconds left it is
				// 0.5.
				float alpha = m_Time / ALPHA_TIME;
				Color col;
				foreach( Renderer r in m_Renderer ){
					col = r.material.color;
					col.a = alpha;
					r.material.color = col;
				}
			}
			break;
		}
	}
}
