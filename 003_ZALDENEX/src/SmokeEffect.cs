/*
 * Plays this object's particle effect and destroys the object when it ends. Outside pause it
 * follows the particle system's own time and removes the object once the system has stopped. While
 * paused it advances the counter itself and rebuilds the particles with Simulate, up to the
 * longest duration among it and its child particle systems.
 */
using UnityEngine;

public class SmokeEffect : MonoBehaviour {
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
			// Copying the system's time keeps m_Time in step, so a later paused frame carries on
			// from where the particles are.
			m_Time = m_Particle.time;
			if( m_Particle.isStopped == true ){
				Destroy( gameObject );
			}
			return;
		}
		if( m_Particle != null ){
			switch( m_Step ){
			case EStep.eStop:
				break;
			case EStep.ePlay:
				m_Time += AppMng.DeltaTime;
				if( m_Time > m_Length ){
					if( m_Particle.loop == true ){
						m_Time = 0.0f;
						m_Particle.Simulate( 0.01f );
						m_Particle.Simulate( m_Time, true );
						m_Particle.time = m_Time;
					} else {
						m_Particle.Simulate( 0.01f, true );
						m_Particle.Simulate( m_Length, true );
						m_Particle.time = m_Length;
						m_Step = EStep.eStop;
						Destroy( gameObject );
					}
				} else {
					m_Particle.Simulate( 0.01f );
					// Simulate restarts by default, so each pair of calls rebuilds the effect from
					// zero up to m_Time.
					m_Particle.Simulate( m_Time, true );
					m_Particle.time = m_Time;
				}
				break;
			}
		}
	}
}
