using UnityEngine;

/// <summary>
/// Helpers for NGUI tweens: play one from its start, stop it, get (or add) the position or alpha
/// tween of an object, and fade an object in.
/// </summary>
public static class TweenAnim
{
	/// <summary>
	/// Plays the tween from its start (forwards) or from its end (backwards).
	/// </summary>
	public static void Play(UITweener tweener, bool forward)
	{
		tweener.Play(forward);
		tweener.Reset();
	}

	/// <summary>
	/// Stops the tween where it is.
	/// </summary>
	public static void Stop(UITweener tweener)
	{
		tweener.enabled = false;
	}

	/// <summary>
	/// The position tween of the object, added (stopped) when it has none.
	/// </summary>
	public static TweenPosition GetTP(GameObject obj)
	{
		return Get<TweenPosition>(obj);
	}

	/// <summary>
	/// The alpha tween of the object, added (stopped) when it has none.
	/// </summary>
	public static TweenAlpha GetTA(GameObject obj)
	{
		return Get<TweenAlpha>(obj);
	}

	/// <summary>
	/// Fades the object in from clear to opaque after delay seconds, over duration seconds.
	/// </summary>
	public static void AlphaIn(GameObject obj, float delay, float duration)
	{
		TweenAlpha ta = GetTA(obj);
		ta.from = 0f;
		ta.to = 1f;
		ta.delay = delay;
		ta.duration = duration;
		Play(ta, true);
	}

	private static T Get<T>(GameObject obj) where T : UITweener
	{
		T tweener = obj.GetComponent<T>();
		if (tweener == null)
		{
			tweener = obj.AddComponent<T>();
			tweener.enabled = false;
		}
		return tweener;
	}
}
