/*
 * Destroys this object after a fixed 1.5 seconds of accumulated AppMng.DeltaTime, without starting
 * the particle system itself.
 */
using UnityEngine;

public class PlayWaitParticle : MonoBehaviour {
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
		m_Length = 1.5f;	// 仕様でパーティクルが終了するまで待つことになっているが、終了するまで時間がかかりすぎなので1.5秒固定
		m_Step = EStep.ePlay;
	}
	
	private void Update()
	{
		if( m_Particle != null ){
			switch( m_Step ){
			case EStep.eStop:
				break;
			case EStep.ePlay:
				// Nothing here checks the game's pause state, so removal depends only on the time
				// accumulated from AppMng.DeltaTime.
				m_Time += AppMng.DeltaTime;
				if( m_Time > m_Length ){
					Destroy( gameObject );
				}
				break;
			}
		}
	}
}
