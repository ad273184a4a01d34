// Stand-in for UnityEngine.AsyncOperation: an engine job (scene load ...) that a coroutine can wait for.
namespace UnityEngine
{
	/// <summary>
	/// An engine job in progress; a coroutine that yields it resumes once isDone. Scene loads finish at the end of the frame
	/// that asked for them (later while allowSceneActivation is false).
	/// </summary>
	public partial class AsyncOperation : YieldInstruction
	{
		internal bool m_IsDone;
		internal float m_Progress;

		public bool isDone
		{
			get { return m_IsDone; }
		}

		public float progress
		{
			get { return m_Progress; }
		}

		public int priority { get; set; }

		public bool allowSceneActivation { get; set; } = true;
	}
}
