// Stand-in for UnityEngine.CustomYieldInstruction: a yield that waits while keepWaiting is true.
using System.Collections;

namespace UnityEngine
{
	/// <summary>Yielded from a coroutine: checked once a frame; the coroutine resumes when keepWaiting turns false.</summary>
	public abstract partial class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public void Reset()
		{
		}
	}
}
