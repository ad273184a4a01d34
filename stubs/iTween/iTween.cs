// Stand-in for iTween: ScaleTo tweens an object's local scale to the given axes over "time" seconds (linearly);
// Hash builds the argument table.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A running tween on its object; the static methods start one.
/// </summary>
public class iTween : MonoBehaviour
{
	private Vector3 m_From;
	private Vector3 m_To;
	private float m_Time;
	private float m_Elapsed;

	/// <summary>
	/// Builds an argument table from name/value pairs, e.g. Hash("x", 0.5f, "time", 1f).
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	/// <summary>
	/// Scales the object to the axes given ("x", "y", "z"; the others keep their value) over "time" seconds.
	/// A scale tween already running on the object is replaced.
	/// </summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		foreach (iTween running in target.GetComponents<iTween>())
		{
			Destroy(running);
		}
		Vector3 from = target.transform.localScale;
		Vector3 to = from;
		if (args.Contains("x"))
		{
			to.x = Convert.ToSingle(args["x"]);
		}
		if (args.Contains("y"))
		{
			to.y = Convert.ToSingle(args["y"]);
		}
		if (args.Contains("z"))
		{
			to.z = Convert.ToSingle(args["z"]);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.m_From = from;
		tween.m_To = to;
		tween.m_Time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 0f;
	}

	void Update()
	{
		m_Elapsed += Time.deltaTime;
		if (m_Elapsed >= m_Time)
		{
			transform.localScale = m_To;
			Destroy(this);
			return;
		}
		transform.localScale = Vector3.Lerp(m_From, m_To, m_Elapsed / m_Time);
	}
}
