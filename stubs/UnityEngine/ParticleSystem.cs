// Stand-in for UnityEngine.ParticleSystem: a particle system's settings and play clock (no particles are drawn).
namespace UnityEngine
{
	/// <summary>
	/// Particle system as a clock: Play starts <see cref="time"/> running with the game's time (times
	/// <see cref="playbackSpeed"/>) after <see cref="startDelay"/>; Simulate moves it by hand. A system that does not
	/// <see cref="loop"/> stops at <see cref="duration"/> and is alive until its last particles' <see cref="startLifetime"/> ends.
	/// </summary>
	public partial class ParticleSystem : Component
	{
		public float duration = 5f;
		public bool loop = true;
		public float startDelay = 0f;
		public float startLifetime = 5f;
		public float startRotation = 0f;
		public float playbackSpeed = 1f;
		public bool playOnAwake = true;
		public bool enableEmission = true;

		bool m_Playing = false;
		bool m_Paused = false;
		float m_ClockBase = 0f;		// system time when the clock was last set
		float m_ClockStart = 0f;		// Time.time at that moment

		/// <summary>Seconds of game time the system has run since it (re)started, before the delay and loop are applied.</summary>
		float Elapsed
		{
			get { return m_ClockBase + ((m_Playing && !m_Paused) ? (Time.time - m_ClockStart) * playbackSpeed : 0f); }
		}

		void SetElapsed(float elapsed)
		{
			m_ClockBase = elapsed;
			m_ClockStart = Time.time;
		}

		/// <summary>Playback position in seconds within the duration.</summary>
		public float time
		{
			get
			{
				float t = Mathf.Max(0f, Elapsed - startDelay);
				if (loop)
				{
					return (duration > 0f) ? t % duration : 0f;
				}
				return Mathf.Min(t, duration);
			}
			set { SetElapsed(startDelay + value); }
		}

		/// <summary>True while playing and not paused; a non-looping system stops playing once its particles are gone.</summary>
		public bool isPlaying
		{
			get { return m_Playing && !m_Paused && IsAlive(); }
		}

		public bool isPaused
		{
			get { return m_Playing && m_Paused; }
		}

		public bool isStopped
		{
			get { return !isPlaying && !m_Paused; }
		}

		/// <summary>Number of live particles: none are simulated here.</summary>
		public int particleCount
		{
			get { return 0; }
		}

		public void Play()
		{
			Play(true);
		}

		/// <summary>Starts (or resumes) the clock.</summary>
		public void Play(bool withChildren)
		{
			if (!m_Playing || !IsAlive())
			{
				SetElapsed(0f);
			}
			else if (m_Paused)
			{
				SetElapsed(m_ClockBase);
			}
			m_Playing = true;
			m_Paused = false;
			ForChildren(withChildren, ps => ps.Play(false));
		}

		public void Stop()
		{
			Stop(true);
		}

		/// <summary>Stops the clock.</summary>
		public void Stop(bool withChildren)
		{
			SetElapsed(Elapsed);
			m_Playing = false;
			m_Paused = false;
			ForChildren(withChildren, ps => ps.Stop(false));
		}

		public void Pause()
		{
			Pause(true);
		}

		/// <summary>Holds the clock where it is.</summary>
		public void Pause(bool withChildren)
		{
			SetElapsed(Elapsed);
			m_Paused = true;
			m_Playing = true;
			ForChildren(withChildren, ps => ps.Pause(false));
		}

		public void Clear()
		{
			Clear(true);
		}

		/// <summary>Removes all particles: the clock goes back to the start.</summary>
		public void Clear(bool withChildren)
		{
			SetElapsed(0f);
			ForChildren(withChildren, ps => ps.Clear(false));
		}

		public void Simulate(float t)
		{
			Simulate(t, true, true);
		}

		public void Simulate(float t, bool withChildren)
		{
			Simulate(t, withChildren, true);
		}

		/// <summary>Runs the system for t seconds (from the start when restart is true) and leaves it paused there.</summary>
		public void Simulate(float t, bool withChildren, bool restart)
		{
			SetElapsed((restart ? 0f : Elapsed) + t);
			m_Playing = true;
			m_Paused = true;
			ForChildren(withChildren, ps => ps.Simulate(t, false, restart));
		}

		public bool IsAlive()
		{
			return IsAlive(true);
		}

		/// <summary>True while the system plays, or until its last particles' lifetime ends after a non-looping run.</summary>
		public bool IsAlive(bool withChildren)
		{
			bool alive = m_Playing && (loop || Elapsed < startDelay + duration + startLifetime);
			if (!alive && withChildren)
			{
				foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
				{
					if (ps != this && ps.IsAlive(false))
					{
						return true;
					}
				}
			}
			return alive;
		}

		void ForChildren(bool withChildren, System.Action<ParticleSystem> action)
		{
			if (!withChildren)
			{
				return;
			}
			foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
			{
				if (ps != this)
				{
					action(ps);
				}
			}
		}

		internal override void CopyEngineState(Component source)
		{
			base.CopyEngineState(source);
			EngineFieldCopy.Copy(typeof(ParticleSystem), source, this);
		}
	}
}
