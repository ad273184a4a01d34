/*
 * Plays this object's particle effect and destroys the object once the elapsed time passes the
 * longest duration among it and its child particle systems. While the game is paused it advances
 * the same counter and rebuilds the particles up to it with Simulate. Looping effects wrap back to
 * zero; others end and are destroyed.
 */
using UnityEngine;

public class FlameGroundEffect : MonoBehaviour {
	// 演出ステップ
	private enum EStep
	{
		eStop,		//停止中
		ePlay,		//再生
	};

	private ParticleSystem	m_Particle;
	private EStep			m_Step;
	private float			m_Length = 0.0f;
	private float			m_Time = 0.0f;

	//==============================
	private void Start()
	{
		m_Particle = gameObject.GetComponent<ParticleSystem>();
		m_Time = 0.0f;
		m_Length = m_Particle.duration;

		ParticleSystem[] pc = gameObject.GetComponentsInChildren<ParticleSystem>();
		for( int i = 0; i < pc.Length; ++i ){
			if( m_Length < pc[i].duration ){
				m_Length = pc[i].duration;
			}
		}
		
		m_Particle.Play();
		m_Step = EStep.ePlay;
	}
	
	private void Update()
	{
		if (!GameMng.Inst.Pause) {
			m_Time += AppMng.DeltaTime;
			if (m_Time > m_Length) {
				Destroy (gameObject);
			}
			return;
		}
		if ( m_Particle != null ){
			switch( m_Step ){
			case EStep.eStop:
				break;
			case EStep.ePlay:
				m_Time += AppMng.DeltaTime;
				if( m_Time > m_Length ){
					if( m_Particle.loop == true ){
						m_Time = 0.0f;
						// Simulate restarts by default, so each pair of calls rebuilds the effect
						// from zero up to m_Time. The step here is 0.1, not the 0.01 used by the
						// other particle effects.
						m_Particle.Simulate( 0.1f );
						m_Particle.Simulate( m_Time, true );
						m_Particle.time = m_Time;
					} else {
						m_Particle.Simulate( 0.1f, true );
						m_Particle.Simulate( m_Length, true );
						m_Particle.time = m_Length;
						m_Step = EStep.eStop;
						Destroy( gameObject );
					}
				} else {
					m_Particle.Simulate( 0.1f );
					m_Particle.Simulate( m_Time, true );
					m_Particle.time = m_Time;
				}
				break;
			}
		}
	}
}
