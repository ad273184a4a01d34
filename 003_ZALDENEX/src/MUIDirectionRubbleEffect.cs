/*
 * Caches its ParticleSystem and resets scale at Start, then destroys its own GameObject as soon as
 * the system stops playing.
 */
using UnityEngine;

/// <summary>
/// ラスボス方向示す瓦礫演出
/// </summary>
public class MUIDirectionRubbleEffect : MonoBehaviour
{
	// パーティクル
	ParticleSystem	m_System;

	// 初期化
	void Start()
	{
		m_System	= gameObject.GetComponent<ParticleSystem>();
		transform.localScale	= Vector3.one;
	}

	// 更新
	void Update()
	{
		if(m_System.isPlaying)		return;

		Destroy(gameObject);
	}
}
