using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ElbeRix.Unity.Net
{
	/// <summary>
	/// Coroutine host for code that is no MonoBehaviour: each instance lives on its own object that
	/// survives scene loads. With DestroyAutomatically set (the default) Exec destroys the host when
	/// its coroutine ends; otherwise the owner calls Dispose.
	/// </summary>
	public class MCCoroutineObject : MonoBehaviour
	{
		private static readonly List<MCCoroutineObject> s_objects = new List<MCCoroutineObject>();

		/// <summary>
		/// Whether the host destroys itself when the coroutine started by Exec ends.
		/// </summary>
		public bool DestroyAutomatically { get; set; } = true;

		/// <summary>
		/// Creates a new host.
		/// </summary>
		public static MCCoroutineObject Create()
		{
			GameObject obj = new GameObject("MCCoroutineObject");
			DontDestroyOnLoad(obj);
			MCCoroutineObject co = obj.AddComponent<MCCoroutineObject>();
			s_objects.Add(co);
			return co;
		}

		/// <summary>
		/// Runs the coroutine on a new host that destroys itself afterwards.
		/// </summary>
		public static MCCoroutineObject ExecCoroutine(IEnumerator routine)
		{
			MCCoroutineObject co = Create();
			co.Exec(routine);
			return co;
		}

		/// <summary>
		/// Stops the coroutines of every host and destroys them all.
		/// </summary>
		public static void StopAll()
		{
			foreach (MCCoroutineObject co in s_objects.ToArray())
			{
				co.StopAllCoroutines();
				co.Dispose();
			}
		}

		/// <summary>
		/// Runs the coroutine on this host.
		/// </summary>
		public void Exec(IEnumerator routine)
		{
			StartCoroutine(Run(routine));
		}

		private IEnumerator Run(IEnumerator routine)
		{
			yield return routine;

			if (this.DestroyAutomatically)
			{
				Dispose();
			}
		}

		/// <summary>
		/// Destroys the host (and with it its coroutines).
		/// </summary>
		public void Dispose()
		{
			s_objects.Remove(this);
			if (this != null)
			{
				Destroy(this.gameObject);
			}
		}
	}
}
