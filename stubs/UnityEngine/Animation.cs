// Stand-in for UnityEngine.Animation (legacy animation): named clips, which of them play, and their time advancing each frame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Holds one AnimationState per clip, in the order added. Play starts a state (stopping the others) without rewinding it;
	/// Stop stops and rewinds; each frame the playing states advance by deltaTime × speed and a non-looping state stops at its
	/// end. Enumerating yields the states. Nothing is drawn.
	/// </summary>
	public partial class Animation : Behaviour, IEnumerable
	{
		private readonly List<AnimationState> m_States = new List<AnimationState>();

		/// <summary>The default clip, played by Play() and on enable when playAutomatically.</summary>
		public AnimationClip clip { get; set; }

		public bool playAutomatically { get; set; } = true;

		public WrapMode wrapMode { get; set; }

		/// <summary>Adds a clip under a name (replacing a state of that name).</summary>
		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState old = this[newName];
			if (old != null)
			{
				m_States.Remove(old);
			}
			AnimationState s = new AnimationState();
			s.m_Name = newName;
			s.m_Clip = clip;
			s.wrapMode = clip.wrapMode;
			m_States.Add(s);
		}

		/// <summary>The state of that name, or null.</summary>
		public AnimationState this[string name]
		{
			get { return m_States.Find(s => s.name == name); }
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState s = this[name];
			return s != null ? s.clip : null;
		}

		public int GetClipCount()
		{
			return m_States.Count;
		}

		public bool isPlaying
		{
			get { return m_States.Exists(s => s.enabled); }
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		/// <summary>Plays the default clip.</summary>
		public bool Play()
		{
			return clip != null && Play(clip.name);
		}

		/// <summary>Plays the named state and stops the others; a state already playing keeps its time.</summary>
		public bool Play(string animation)
		{
			AnimationState target = this[animation];
			if (target == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState s in m_States)
			{
				if (s != target)
				{
					s.Rewind(false);
				}
			}
			target.enabled = true;
			target.weight = 1f;
			return true;
		}

		/// <summary>Stops and rewinds every state.</summary>
		public void Stop()
		{
			foreach (AnimationState s in m_States)
			{
				s.Rewind(false);
			}
		}

		public void Stop(string name)
		{
			AnimationState s = this[name];
			if (s != null)
			{
				s.Rewind(false);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return m_States.ToArray().GetEnumerator();
		}

		internal override void EngineEnable()
		{
			if (playAutomatically && clip != null && !isPlaying)
			{
				Play();
			}
		}

		internal override void EngineTick(float deltaTime)
		{
			foreach (AnimationState s in m_States)
			{
				if (!s.enabled)
				{
					continue;
				}
				s.time += deltaTime * s.speed;
				WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				if (s.time >= s.length && (mode == WrapMode.Default || mode == WrapMode.Once))
				{
					s.Rewind(false);
				}
			}
			PlayQueued();
		}

		internal override void CopyEngineState(Component source)
		{
			base.CopyEngineState(source);
			Animation a = (Animation)source;
			clip = a.clip;
			playAutomatically = a.playAutomatically;
			wrapMode = a.wrapMode;
			foreach (AnimationState s in a.m_States)
			{
				AddClip(s.clip, s.name);
				this[s.name].speed = s.speed;
			}
		}
	}
}
