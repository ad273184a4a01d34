// Stand-in for UnityEngine.Animation (members the game's 3D code calls): cross-fades, played without blending.
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Animation
	{
		private readonly List<string> m_Queued = new List<string>();

		/// <summary>Switches to the named state; nothing is drawn, so the fade time has no effect and the switch is at once.</summary>
		public void CrossFade(string animation, float fadeLength = 0.3f)
		{
			m_Queued.Clear();
			Play(animation);
		}

		/// <summary>
		/// Plays the named state after the states playing now have ended (at once when none plays); the fade time has no effect.
		/// </summary>
		public AnimationState CrossFadeQueued(string animation, float fadeLength = 0.3f)
		{
			AnimationState target = this[animation];
			if (target == null)
			{
				return null;
			}
			if (!isPlaying)
			{
				Play(animation);
			}
			else
			{
				m_Queued.Add(animation);
			}
			return target;
		}

		/// <summary>Plays the named state; StopAll and StopSameLayer both stop the others (the stand-in has one layer).</summary>
		public bool Play(string animation, PlayMode mode)
		{
			return Play(animation);
		}

		/// <summary>Starts the next queued state once no state plays; the engine calls it after advancing the states.</summary>
		internal void PlayQueued()
		{
			if (m_Queued.Count > 0 && !isPlaying)
			{
				string next = m_Queued[0];
				m_Queued.RemoveAt(0);
				Play(next);
			}
		}
	}
}
