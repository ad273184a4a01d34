/*
 * Shared base for the ball park views. InitBase caches the UI manager and the current hunt scene.
 * WaitForSecondsIgnoreTimeScale waits on real time, so changes to Time.timeScale don't lengthen or
 * shorten its waits.
 */
using System.Collections;
using UnityEngine;

public class UIBallParkBase : MCView
{
	protected SceneHunt m_Scene;
	protected UIMng m_UIMng;
	protected bool m_IsDebug;
	protected bool m_Init;
	protected bool m_IsSound;
	/// <summary>
	/// Frame timer for subclasses; the pitching view adds each frame's delta to it to drive its
	/// fades.
	/// </summary>
	protected float m_Time;

	//実質共通部分
	public void InitBase(UIMng uimng)
	{
		InitInternalSprite();
		m_UIMng = uimng;
		m_Scene = GameMng.Inst.ThisScene<SceneHunt>();
	}

	public void SetDisp(bool disp)
	{
		gameObject.SetActive(disp);
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	protected IEnumerator WaitForSecondsIgnoreTimeScale(float pauseTime)
	{
		var pauseFinishTime = Time.realtimeSinceStartup + pauseTime;
		// Yields once per frame until the real-time deadline passes. A pauseTime of zero or less
		// ends without yielding.
		while(Time.realtimeSinceStartup < pauseFinishTime)
		{
			yield return 0;
		}
	}
}
