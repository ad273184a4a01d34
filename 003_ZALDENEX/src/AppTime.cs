/*
 * Measures unscaled real time between frames. Start records a baseline. Update may be called many
 * times in a frame, but it recomputes DeltaTime only on the first call of each new frame.
 */
using UnityEngine;

public class AppTime
{
	public AppTime() {}

	int		m_LastFrame		= 0;
	public float	DeltaTime	{ get { return m_DeltaTime; }		private set {} }
	float	m_LastTime		= 0.0f;
	float	m_DeltaTime		= 0.0f;
	public float	RealTime		{ get { return Time.realtimeSinceStartup; } private set {} }

	public void Start()
	{
		m_LastTime = RealTime;
		m_LastFrame = Time.frameCount;
	}

	/// <summary>
	/// time update
	/// </summary>
	public void Update()
	{
		int curFrame = Time.frameCount;
		// Later calls in the same frame keep the same DeltaTime instead of dropping it to near
		// zero.
		if (curFrame != m_LastFrame) {

			float currTime = RealTime;
			m_DeltaTime = currTime - m_LastTime;
			m_LastTime = currTime;
			m_LastFrame = curFrame;
		}
	}
}
