using UnityEngine;
using System;

/// <summary>
/// The open and close animation of a dialog: the scale root grows from nothing to full size on
/// Open and shrinks back on Close, then DidOpen or DidClose is called.
/// </summary>
public class Dialog_DispAction : MonoBehaviour
{
	enum EState
	{
		eIdle,
		eOpening,
		eClosing,
	}

	/// <summary>
	/// Length of each animation in seconds.
	/// </summary>
	public float AnimTime = 0.2f;

	public Action DidOpen;
	public Action DidClose;

	GameObject m_ScaleRoot = null;
	Vector3 m_BaseScale = Vector3.one;
	EState m_State = EState.eIdle;
	float m_Elapsed = 0f;

	/// <summary>
	/// Sets the object whose scale is animated; without one the dialog's own object is.
	/// </summary>
	public void Init(GameObject scaleRoot = null)
	{
		m_ScaleRoot = scaleRoot != null ? scaleRoot : gameObject;
		m_BaseScale = m_ScaleRoot.transform.localScale;
		if (m_BaseScale == Vector3.zero || m_BaseScale.x < 0.1f) m_BaseScale = Vector3.one;
	}

	public void Open()
	{
		if (m_ScaleRoot == null) Init(gameObject);
		Begin(EState.eOpening);
	}

	public void Close()
	{
		FadeOut();
	}

	public void FadeOut()
	{
		if (m_ScaleRoot == null) Init(gameObject);
		Begin(EState.eClosing);
	}

	void Begin(EState state)
	{
		m_State = state;
		m_Elapsed = 0f;
		Apply(0f);
		if (AnimTime <= 0f) End();
	}

	void Update()
	{
		if (m_State == EState.eIdle) return;
		m_Elapsed += Time.deltaTime;
		if (m_Elapsed >= AnimTime)
		{
			End();
			return;
		}
		Apply(m_Elapsed / AnimTime);
	}

	void Apply(float rate)
	{
		float scale = (m_State == EState.eOpening) ? rate : 1f - rate;
		m_ScaleRoot.transform.localScale = m_BaseScale * Mathf.Max(scale, 0.01f);
	}

	void End()
	{
		EState state = m_State;
		m_State = EState.eIdle;
		if (state == EState.eOpening)
		{
			m_ScaleRoot.transform.localScale = m_BaseScale;
			if (DidOpen != null) DidOpen();
		}
		else if (state == EState.eClosing)
		{
			m_ScaleRoot.transform.localScale = m_BaseScale * 0.01f;
			if (DidClose != null) DidClose();
		}
	}
}
