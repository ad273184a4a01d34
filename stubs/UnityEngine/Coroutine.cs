// Stand-in for UnityEngine.Coroutine: a running routine of a MonoBehaviour, which a caller may yield on to wait for its end.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A running coroutine: a stack of routines (a yielded IEnumerator runs nested) and what it waits for.
	/// </summary>
	public sealed partial class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_MethodName;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		/// <summary>What the coroutine waits for: Frame, Seconds, EndOfFrame or Object (m_Waiting: a Coroutine or an object with isDone).</summary>
		internal int m_WaitKind;
		internal object m_Waiting;
		internal float m_WaitUntil;
		internal int m_YieldFrame;
		internal bool m_Done;

		internal Coroutine()
		{
		}
	}
}
