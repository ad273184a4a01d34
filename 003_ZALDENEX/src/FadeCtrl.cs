using UnityEngine;
using System;

/// <summary>
/// The full-screen fade between scenes and steps. The screen starts closed (black); In opens it,
/// Out closes it, and DidEnd is called once when the running fade ends.
/// </summary>
public class FadeCtrl : MonoBehaviour
{
	/// <summary>
	/// Called once at the end of the running fade, then cleared.
	/// </summary>
	public Action DidEnd;

	float m_Alpha = 1f;
	float m_From = 1f;
	float m_To = 1f;
	float m_Time = 0f;
	float m_Elapsed = 0f;
	Action m_DidOutThenIn = null;
	float m_InTime = 0f;

	/// <summary>
	/// True while no fade runs.
	/// </summary>
	public bool End { get; private set; }

	/// <summary>
	/// True while a fade runs.
	/// </summary>
	public bool isFade { get { return !End; } }

	/// <summary>
	/// Fully open and still.
	/// </summary>
	public bool IsOpen { get { return End && m_Alpha <= 0f; } }

	/// <summary>
	/// Fully closed and still.
	/// </summary>
	public bool IsClose { get { return End && m_Alpha >= 1f; } }

	/// <summary>
	/// Draw depth of the fade, kept above the current scene's UI camera.
	/// </summary>
	public float Depth { get; private set; }

	void Awake()
	{
		End = true;
	}

	public float GetFadeAlpha()
	{
		return m_Alpha;
	}

	/// <summary>
	/// Opens the screen over time seconds.
	/// </summary>
	public void In(float time)
	{
		StartFade(0f, time);
	}

	/// <summary>
	/// Closes the screen over time seconds.
	/// </summary>
	public void Out(float time)
	{
		StartFade(1f, time);
	}

	/// <summary>
	/// Closes the screen, calls didOut while it is black, then opens it again.
	/// </summary>
	public void OutIn(Action didOut, float outTime, float inTime)
	{
		m_DidOutThenIn = didOut;
		m_InTime = inTime;
		Out(outTime);
	}

	/// <summary>
	/// Puts the fade above the UI camera of the scene just set up.
	/// </summary>
	public void SetDepth()
	{
		SceneBase scene = GameMng.Inst.Scene;
		if (scene != null && scene.UICam != null)
		{
			Depth = scene.UICam.depth + 1f;
		}
	}

	void StartFade(float to, float time)
	{
		m_From = m_Alpha;
		m_To = to;
		m_Time = time;
		m_Elapsed = 0f;
		End = false;
		if (time <= 0f) Finish();
	}

	void Update()
	{
		if (End) return;
		m_Elapsed += Time.deltaTime;
		if (m_Elapsed >= m_Time)
		{
			Finish();
			return;
		}
		m_Alpha = Mathf.Lerp(m_From, m_To, m_Elapsed / m_Time);
	}

	void Finish()
	{
		m_Alpha = m_To;
		if (m_DidOutThenIn != null && m_To >= 1f)
		{
			Action didOut = m_DidOutThenIn;
			m_DidOutThenIn = null;
			didOut();
			In(m_InTime);
			return;
		}
		End = true;
		Action didEnd = DidEnd;
		DidEnd = null;
		if (didEnd != null) didEnd();
	}
}
