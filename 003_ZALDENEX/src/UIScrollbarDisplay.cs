/*
 * Horizontal scroll indicator loaded from a prefab, showing a position within a range through a
 * scroll bar and two arrow sprites. SetBias and SetRange map an integer position into the 0-to-1
 * scroll value. Positions outside the range shrink the bar. Any change in value or size makes the
 * panel fully visible again, and Update fades it out after a wait.
 */
using System;
using UnityEngine;

public class UIScrollbarDisplay : MCView, IDisposable {
	private const float cDefaultScale = 0.25f;
	private const float cMinimamScale = 0.065f;
	private const float cFadeoutWait = 0.5f;
	private UIPanel m_Panel;
	private UIScrollBar m_Slider;
	private int m_iWidth;
	private int m_iBias;
	private float m_ScrollVal;
	private float m_BarSize;

	/// <summary>
	/// m_Wait holds the panel fully visible after a change, and m_Timer then drives the fade from
	/// alpha 1 to 0 through PastRate.
	/// </summary>
	private Timer m_Wait = new Timer(cFadeoutWait);
	private Timer m_Timer = new Timer(1.0f);

	public bool isValid {
		get {
			// True only after SetRange has been called with a width larger than the bias.
			return (m_iWidth > 0);
		}
	}

	// 表示
	public static UIScrollbarDisplay OpenHolizon() {
		GameObject wndRes = UnityEngine.Object.Instantiate(MCSceneAssets.Load("Merge/UIScrollbar")) as GameObject;
		UIScrollbarDisplay wnd = wndRes.AddComponent<UIScrollbarDisplay>();
		wnd.Init();
		return wnd;
	}

	public static void Close() {
		UIScrollbarDisplay wnd = UnityEngine.Object.FindObjectOfType(typeof(UIScrollbarDisplay)) as UIScrollbarDisplay;
		if (wnd == null) return;
		wnd.Dispose();
	}
	public void Dispose() {
		GameObject.Destroy(gameObject);
	}

	public void SetRange(int width, int iPos = 0) {
		// The bias is subtracted here, so SetBias has to be called before SetRange for it to apply
		// to the range.
		m_iWidth = width - m_iBias;
		SetPos(iPos);
	}

	public void SetBias(int bias) {
		m_iBias = bias;
	}

	public void SetPos(int iPos) {
		int pos = iPos - m_iBias;

		float val = 0.0f;
		// A zero width keeps the value at 0 and avoids a division by zero.
		if (m_iWidth != 0) {
			val = (float)pos / (float)m_iWidth;
		}
		m_Slider.scrollValue = Mathf.Clamp(val, 0.0f, 1.0f);
		m_Slider.barSize = cDefaultScale;
		UpdateArrow(m_Slider.scrollValue);
		if (val >= 0.0f && val <= 1.0f) return;

		// Overscroll shrinks the bar by the distance past either end: with width 1000, position
		// 1100 gives val 1.1, offset 0.1 and bar size 0.225, and position -200 gives 0.2. The size
		// never drops below 0.065.
		float offset = Mathf.Abs(val);
		if (offset > 1.0f) offset -= 1.0f;
		m_Slider.barSize = Mathf.Max(cDefaultScale * (1 - offset), cMinimamScale);
		UpdateArrow(m_Slider.scrollValue);
	}

	private bool m_isDraggableSlider = false;
	public void AttachDraggableSlider(UIDraggablePanel drag) {
		// With a draggable panel attached, the panel drives the scroll bar and Update mirrors its
		// value to the arrows each frame.
		m_isDraggableSlider = drag != null;
		if (m_isDraggableSlider) drag.horizontalScrollBar = m_Slider;

		m_Wait.Set(m_isDraggableSlider ? 0.5f : cFadeoutWait);
	}

	public void dispClear() {
		m_Wait.forceEnd();
		m_Timer.forceEnd();

		// Both timers are forced to their end before the alpha is recomputed from the fade timer.
		m_Panel.alpha = Vector2.Lerp(Vector2.one, Vector2.zero, m_Timer.PastRate).x;
	}

	// 表示設定

	private void Init() {
		InitInternalSprite();
		m_Panel = GetComponentInChildren<UIPanel>();
		m_Slider = GetComponentInChildren<UIScrollBar>();
		SetPos(0);
	}

	private void UpdateArrow(float fRatio) {
		// An arrow is dimmed to half alpha at its end of the range, for example the left arrow at
		// a value of 0.
		Sprites["Arrow_L"].alpha = fRatio > 0 ? 1.0f : 0.5f;
		Sprites["Arrow_R"].alpha = fRatio < 1 ? 1.0f : 0.5f;

		// Any change in value or bar size restarts both timers, so the fade starts over.
		if (m_ScrollVal != fRatio || m_BarSize != m_Slider.barSize) {
			m_Wait.Reset();
			m_Timer.Reset();
		}
		m_BarSize = m_Slider.barSize;
		m_ScrollVal = fRatio;
	}

	private void Update() {
		if (m_isDraggableSlider) UpdateArrow(m_Slider.scrollValue);

		// While the wait timer is still running the panel stays opaque; after that the fade
		// advances until m_Timer ends.
		if (!m_Wait.Update()) {
			m_Panel.alpha = 1.0f;
			return;
		}
		if (m_Timer.End) return;
		m_Timer.Update();

		m_Panel.alpha = Vector2.Lerp(Vector2.one, Vector2.zero, m_Timer.PastRate).x;
	}
}
