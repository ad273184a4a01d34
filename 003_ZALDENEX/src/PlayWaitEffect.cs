/*
 * Plays the "Take 001" clip through a NonTimeScaleAnim added at start, and destroys the object
 * once that clip stops.
 */
using UnityEngine;

public class PlayWaitEffect : MonoBehaviour {
	private NonTimeScaleAnim m_AnimCtrl = null;

	private void Start()
	{
		m_AnimCtrl = gameObject.AddComponent<NonTimeScaleAnim>();
		m_AnimCtrl.Init(gameObject.GetComponent<Animation>());
		m_AnimCtrl.Play("Take 001");
	}

	private void Update()
	{
		if ( !m_AnimCtrl.IsPlaying() )
		{
			Destroy( gameObject );
		}
	}
}
