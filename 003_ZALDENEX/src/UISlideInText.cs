/*
 * Sets up an NGUI alpha fade-in on this object and plays it on request. Init hides the panel and
 * prepares a disabled TweenAlpha. Play restarts that tween once, using this component's own
 * enabled flag as a one-shot guard that isReset re-arms.
 */
using UnityEngine;

public class UISlideInText : MonoBehaviour {

	public void Init(float duration,float delay, bool timeScale = false)
	{
		Init(0.0f,1.0f,duration,delay,timeScale);
	}

	public void Init(float from, float to, float duration,float delay,bool timeScale = false)
	{
		UIPanel panel = gameObject.GetComponent<UIPanel>();
		if(panel == null)
		{
			panel = gameObject.AddComponent<UIPanel>();
		}

		TweenAlpha tween = gameObject.AddComponent<TweenAlpha>();
		tween.from = from;
		tween.to = to;
		tween.duration = duration;
		tween.delay = delay;
		tween.ignoreTimeScale = timeScale;
		tween.Reset();
		tween.enabled = false;

		panel.alpha = 0.0f;

		TweenPosition pos = GetComponent<TweenPosition>();
		// Each Init call moves the existing TweenPosition endpoints by -1 in z, so two calls shift
		// them by -2.
		pos.from = new Vector3(pos.from.x, pos.from.y, pos.from.z - 1.0f);
		pos.to = new Vector3(pos.to.x, pos.to.y, pos.to.z - 1.0f);

	}

	public void Play(bool isReset = false)
	{
		if(isReset)
		{
			enabled = true;
		}

		if(!enabled)
		{
			return ;
		}
		TweenAlpha tween = gameObject.GetComponent<TweenAlpha>();
		tween.enabled = true;

		tween.Reset();
		tween.Play(true);

		enabled = false;
	}
}
