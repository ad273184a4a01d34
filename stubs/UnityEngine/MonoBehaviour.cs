// Stand-in for UnityEngine.MonoBehaviour: the base of the game's scripts, with coroutines and Invoke.
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Base of scripts. The runtime calls Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnGUI, OnDisable and
	/// OnDestroy by name (any access level) in Unity's order; see EngineRuntime.
	/// </summary>
	public partial class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;

		public bool useGUILayout { get; set; } = true;

		/// <summary>Runs the routine up to its first yield now, then resumes it each frame as its yields ask.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineRuntime.StartCoroutine(this, routine, null);
		}

		/// <summary>Starts the named method (returning IEnumerator) as a coroutine.</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			return EngineRuntime.StartCoroutine(this, methodName, value);
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine)
		{
			return StartCoroutine(routine);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			EngineRuntime.StopCoroutines(this, c => c.m_Routine == routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			EngineRuntime.StopCoroutines(this, c => c == routine);
		}

		/// <summary>Stops the coroutines started by this method name.</summary>
		public void StopCoroutine(string methodName)
		{
			EngineRuntime.StopCoroutines(this, c => c.m_MethodName == methodName);
		}

		public void StopAllCoroutines()
		{
			EngineRuntime.StopCoroutines(this, c => true);
		}

		/// <summary>Calls the named method after <paramref name="time"/> seconds of game time.</summary>
		public void Invoke(string methodName, float time)
		{
			EngineRuntime.AddInvoke(this, methodName, time, -1f);
		}

		/// <summary>Calls the named method after <paramref name="time"/> seconds, then every <paramref name="repeatRate"/> seconds.</summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineRuntime.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			EngineRuntime.CancelInvoke(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			EngineRuntime.CancelInvoke(this, methodName);
		}

		public bool IsInvoking()
		{
			return EngineRuntime.IsInvoking(this, null);
		}

		public bool IsInvoking(string methodName)
		{
			return EngineRuntime.IsInvoking(this, methodName);
		}

		/// <summary>Logs to the console as Debug.Log does.</summary>
		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
