/*
 * Plays this object's particle effect and destroys the object once the elapsed time exceeds the
 * longest duration on it or any child particle system. While the game is paused it advances the
 * counter instead, and rebuilds the particles up to that time with Simulate. Looping effects wrap
 * back to the start; others end.
 */
using UnityEngine;

public class HitEffect : MonoBehaviour {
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
						m_Particle.Simulate( 0.01f );
						// Simulate restarts by default, so this pair of calls rewinds a looping
						// effect to zero.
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
					m_Particle.Simulate( m_Time, true );
					m_Particle.time = m_Time;
				}
				break;
			}
		}
		// This is reached only while paused, because the unpaused branch returns first. It also
		// destroys the object once no particles remain alive.
		if( m_Particle.IsAlive() == false ){
			Destroy( gameObject );
		}
	}
}
