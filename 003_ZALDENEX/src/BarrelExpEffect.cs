/*
 * Plays the particle effect on this object and destroys the object once the effect has run out.
 * The run length comes from the longest duration among this object and its child particle systems.
 * While the game is not paused it only counts time. While paused it advances the same counter and
 * moves the particles forward by hand with Simulate.
 */
using UnityEngine;

public class BarrelExpEffect : MonoBehaviour {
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
		m_Length = m_Particle.duration / 2;

		ParticleSystem[] pc = gameObject.GetComponentsInChildren<ParticleSystem>();
		for( int i = 0; i < pc.Length; ++i ){
			// Compares and stores half of each child duration, so the longest child sets the length.
			if( m_Length < pc[i].duration / 2 ){
				m_Length = pc[i].duration / 2;
			}
		}
		
		m_Particle.Play();
		m_Step = EStep.ePlay;
	}
	
	private void Update()
	{
		if (!GameMng.Inst.Pause) {
			m_Time += AppMng.DeltaTime;
			// m_Length holds half the longest duration, so doubling it gives the full length back:
			// child durations 2 and 3 give m_Length 1.5, and the object is removed after 3
			// seconds.
			if (m_Time > m_Length * 2) {
				Destroy( gameObject );
			}
			return;
		}
		if ( m_Particle != null ){
			switch( m_Step ){
			case EStep.eStop:
				break;
			case EStep.ePlay:
				m_Time += AppMng.DeltaTime;
				// This path ends at m_Length itself, which is half the longest duration.
				if( m_Time > m_Length ){
					if( m_Particle.loop == true ){
						m_Time = 0.0f;
						m_Particle.Simulate( 0.01f );
						// Simulate restarts by default, so each pair of calls rebuilds the effect
						// from zero up to m_Time. Here m_Time is zero, which rewinds a looping
						// effect.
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
		if( m_Particle.IsAlive() == false ){
			Destroy( gameObject );
		}
	}
}
