/*
 * Spawns hit effects at a position and plays an ultra-rare hit sequence that slows time, overlays
 * a UI effect and then restores normal speed. GetUltraRareEffect either calls the callback at once
 * or starts the ExeUltraRareEffect coroutine. That coroutine holds the UI lock for its whole run
 * and calls the stored callback near its end. HitUltraRareEffect alternates between two effect
 * assets on successive calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HEnemyEffect : MonoBehaviour
{
	private System.Action m_DidEnd;

	private HEnemyAnim m_Anim;

	private UIMng m_UIMng;

	private bool m_IsEnabledExec;

	private float m_Time;

	private GameObject HIT_EFFECT_NORMAL;

	private GameObject HIT_EFFECT_CRITICAL;

	private bool m_IsL1Effect;

	private Vector3 m_HitPos = default(Vector3);

	public void Init(UIMng uiMng, HEnemyAnim anim, HEnemyEmitter enemyEmitter, CardDefine.ERank rank)
	{
		this.m_IsEnabledExec = false;
		this.m_Anim = anim;
		this.m_UIMng = uiMng;
		this.HIT_EFFECT_NORMAL = enemyEmitter.HIT_EFFECT_NORMAL;
		this.HIT_EFFECT_CRITICAL = enemyEmitter.HIT_EFFECT_CRITICAL;
	}

	public void HitEffect(Vector3 pos)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.HIT_EFFECT_NORMAL);
		gameObject.transform.position = pos;
	}

	public void HitCriticalEffect(Vector3 pos)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.HIT_EFFECT_CRITICAL);
		gameObject.transform.position = pos;
	}

	public void GetUltraRareEffect(HuntDefine.EResType type, Vector3 hitPos, System.Action didEnd)
	{
		// Non-shot result types skip all effects and call didEnd immediately; when the sequence is
		// not enabled, a normal hit effect is shown instead.
		if (type != HuntDefine.EResType.eShot)
		{
			didEnd();
			return;
		}
		if (!this.m_IsEnabledExec)
		{
			this.HitEffect(hitPos);
			didEnd();
			return;
		}
		this.m_HitPos = hitPos;
		this.m_DidEnd = didEnd;
		// The coroutine is started by name, so renaming ExeUltraRareEffect would make this call
		// fail at run time.
		base.StartCoroutine("ExeUltraRareEffect");
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void HitUltraRareEffect(Vector3 pos)
	{
		GameObject gameObject = null;
		if (this.m_IsL1Effect)
		{
			gameObject = (UnityEngine.Object.Instantiate(MCSceneAssets.Load("Hunt/Effect/maybe_use/Hit_L1")) as GameObject);
			gameObject.transform.position = pos;
		}
		else
		{
			gameObject = (UnityEngine.Object.Instantiate(MCSceneAssets.Load("Hunt/Effect/maybe_use/Hit_L2")) as GameObject);
			gameObject.transform.position = pos;
		}
		// m_IsL1Effect starts false, so the first call spawns Hit_L2, the second Hit_L1, and so
		// on.
		this.m_IsL1Effect = !this.m_IsL1Effect;
	}

	private IEnumerator ExeUltraRareEffect()
	{
		this.m_UIMng.Locked = true;
		this.m_UIMng.Timer.Stop();
		Time.timeScale = 0.6f;
		this.m_Anim.SetAnimSpeed(0.1f);
		this.m_UIMng.Flush.PlayFlush(1f, 0.2f, 0.5f);
		UIUltraRareEffect ultraEffect = UIUltraRareEffect.Open();
		float timeScale = Time.timeScale;
		do
		{
			// Lowers the scale linearly from the 0.6 set above: at m_Time 0 it is 0.6, at 0.8 it
			// is 0.35, and near 1.6 it is about 0.1.
			Time.timeScale = timeScale - 0.5f * (this.m_Time / 1.6f);
			this.m_Time += AppMng.DeltaTime;
			yield return null;
		}
		while (this.m_Time <= 1.6f);
		this.m_UIMng.Flush.PlayFlush(1f, 0.1f, 0.4f);
		this.m_Time = 0f;
		do
		{
			this.m_Time += AppMng.DeltaTime;
			yield return null;
		}
		while (this.m_Time <= 0.1f);
		UnityEngine.Object.Destroy(ultraEffect.gameObject);
		this.HitUltraRareEffect(this.m_HitPos);
		this.m_Time = 0f;
		timeScale = Time.timeScale;
		do
		{
			// Raises the scale by 0.8 over 0.8 s, from about 0.1 to about 0.9, then it is set
			// back to 1.
			Time.timeScale = timeScale + 0.8f * (this.m_Time / 0.8f);
			this.m_Time += AppMng.DeltaTime;
			yield return null;
		}
		while (this.m_Time <= 0.8f);
		Time.timeScale = 1f;
		this.m_Anim.SetAnimSpeed(1f);
		if (this.m_DidEnd != null)
		{
			this.m_DidEnd();
		}
		// The UI lock taken at the start is released only after didEnd has run.
		this.m_UIMng.Locked = false;
		yield return 0;
	}
}
