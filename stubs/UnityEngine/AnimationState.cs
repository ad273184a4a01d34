// Stand-in for UnityEngine.AnimationState: one clip's playback in an Animation (name, time, speed, length, playing flag).
namespace UnityEngine
{
	/// <summary>Playback of one clip: enabled while it plays; time in seconds since it started.</summary>
	public partial class AnimationState
	{
		internal string m_Name;
		internal AnimationClip m_Clip;

		public string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		public AnimationClip clip
		{
			get { return m_Clip; }
		}

		/// <summary>Length of the clip in seconds.</summary>
		public float length
		{
			get { return m_Clip != null ? m_Clip.length : 0f; }
		}

		public bool enabled { get; set; }

		public float time { get; set; }

		public float speed { get; set; } = 1f;

		public float weight { get; set; }

		public int layer { get; set; }

		public WrapMode wrapMode { get; set; }

		/// <summary>time / length.</summary>
		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}

		internal void Rewind(bool keepPlaying)
		{
			enabled = keepPlaying;
			time = 0f;
			weight = 0f;
		}
	}
}
