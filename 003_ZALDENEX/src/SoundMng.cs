using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The sound players on the app root's sound child. Nothing is heard here: each player keeps what
/// it was asked to play, at which volume, until it is stopped or, for a sound effect that does not
/// loop, until the next frame.
/// </summary>
public class SoundMng : MonoBehaviour
{
	/// <summary>
	/// Plays sound effects; several may play at once.
	/// </summary>
	public class SEPlayer
	{
		readonly Dictionary<SoundDefine.SE, bool> m_Playing = new Dictionary<SoundDefine.SE, bool>();

		public float Volume { get; private set; }

		public SEPlayer()
		{
			Volume = 1f;
		}

		/// <summary>
		/// Starts se; a looped one plays until stopped. With restart false an effect already
		/// playing goes on as it was.
		/// </summary>
		public void Play(SoundDefine.SE se, bool loop = false, bool restart = false)
		{
			if (!restart && m_Playing.ContainsKey(se)) return;
			m_Playing[se] = loop;
		}

		public void Stop(SoundDefine.SE se)
		{
			m_Playing.Remove(se);
		}

		public void StopAll()
		{
			m_Playing.Clear();
		}

		public bool IsPlaying(SoundDefine.SE se)
		{
			return m_Playing.ContainsKey(se);
		}

		/// <summary>
		/// True while any effect plays.
		/// </summary>
		public bool IsPlaying()
		{
			return m_Playing.Count > 0;
		}

		public void UpdateVolume(float volume)
		{
			Volume = volume;
		}

		/// <summary>
		/// A frame on: the effects that do not loop have ended (no clip holds their sound here, so
		/// they last no time).
		/// </summary>
		public void Update()
		{
			foreach (SoundDefine.SE se in new List<SoundDefine.SE>(m_Playing.Keys))
			{
				if (!m_Playing[se]) m_Playing.Remove(se);
			}
		}
	}

	/// <summary>
	/// Plays one piece of background music at a time.
	/// </summary>
	public class BGMPlayer
	{
		public bool IsPlaying { get; private set; }
		public SoundDefine.BGM Current { get; private set; }
		public float Volume { get; private set; }
		public bool IsMute { get; set; }

		public BGMPlayer()
		{
			Volume = 1f;
		}

		public void Play(SoundDefine.BGM bgm)
		{
			Current = bgm;
			IsPlaying = true;
		}

		/// <summary>
		/// The home scene's music.
		/// </summary>
		public void PlayHome()
		{
			Play(SoundDefine.BGM.City);
		}

		/// <summary>
		/// Stops the music, fading out over fadeTime seconds unless immediate.
		/// </summary>
		public void Stop(bool immediate = true, float fadeTime = 0f)
		{
			IsPlaying = false;
		}

		public void StopImmediately()
		{
			Stop(true);
		}

		public void UpdateVolume(float volume)
		{
			Volume = volume;
		}
	}

	/// <summary>
	/// Plays short jingles.
	/// </summary>
	public class JinglePlayer
	{
		public bool IsPlaying { get; private set; }
		public SoundDefine.JINGLE Current { get; private set; }

		public void Play(SoundDefine.JINGLE jingle)
		{
			Current = jingle;
			IsPlaying = true;
		}

		/// <summary>
		/// Stops the jingle, fading out over fadeTime seconds unless immediate.
		/// </summary>
		public void Stop(bool immediate = true, float fadeTime = 0f)
		{
			IsPlaying = false;
		}
	}

	public static SoundMng Inst { get { return AppMng.Inst.SoundMng; } }

	public SEPlayer SE { get; private set; }
	public BGMPlayer BGM { get; private set; }
	public JinglePlayer JINGLE { get; private set; }

	public void Init()
	{
		SE = new SEPlayer();
		BGM = new BGMPlayer();
		JINGLE = new JinglePlayer();
		UpdateVolume();
	}

	void Update()
	{
		if (SE != null) SE.Update();
	}

	public void Dispose()
	{
		SE.StopAll();
		BGM.Stop();
		JINGLE.Stop();
	}

	/// <summary>
	/// Takes the volumes saved in the player's settings.
	/// </summary>
	public void UpdateVolume()
	{
		var config = ZALDENEXApp.SharedInstance != null ? ZALDENEXApp.SharedInstance.LocalData.Config : null;
		if (config == null) return;
		BGM.UpdateVolume(config.BGMVol);
		SE.UpdateVolume(config.SEVol);
	}

	/// <summary>
	/// Lets the music be heard again after it was muted.
	/// </summary>
	public void ResumeMuteBGM()
	{
		BGM.IsMute = false;
	}
}
