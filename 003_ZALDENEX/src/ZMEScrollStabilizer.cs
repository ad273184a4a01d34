/*
 * Zeroes a drag's horizontal component until its size first reaches m_fScrValue, then passes
 * values through unchanged until Reset.
 */
using UnityEngine;

public class ZMEScrollStabilizer{

	bool m_bEnable = false;
	public float m_fScrValue = 8.0f;

	//////////////////////////////

	public void Update(ref Vector2 val)
	{
		if(m_bEnable){ return; }

		if(Mathf.Abs(val.x) < m_fScrValue)
		{
			val.x = 0f;
		}else{
			m_bEnable = true;
		}
	}

	public void Reset()
	{
		m_bEnable = false;
	}
}
