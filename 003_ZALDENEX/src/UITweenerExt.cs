using System.Reflection;
using UnityEngine;

/// <summary>
/// Tween helpers.
/// </summary>
public static class UITweenerExt
{
	/// <summary>
	/// Gives the object a tween of the same kind as src (adding one when it has none) with all of
	/// src's settings (timing, curve, from, to, receiver).
	/// </summary>
	public static T CopyTweener<T>(T src, GameObject dst) where T : UITweener
	{
		T tweener = dst.GetComponent<T>();
		if (tweener == null)
		{
			tweener = dst.AddComponent<T>();
		}
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			field.SetValue(tweener, field.GetValue(src));
		}
		return tweener;
	}
}
