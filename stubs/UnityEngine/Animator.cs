// Stand-in for UnityEngine.Animator: the played state and the parameters of a Mecanim animator (no controller graph is run).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Animator holding one state per layer. A state runs with the game's time times <see cref="speed"/>; without clip art each
	/// state is taken to last <see cref="StateLength"/> seconds. Bool, float, int and trigger parameters are kept as set.
	/// </summary>
	public partial class Animator : Behaviour
	{
		/// <summary>Length in seconds given to every state (there are no clips to measure).</summary>
		public const float StateLength = 1f;

		class LayerState
		{
			public int hash;
			public float baseNormalized;
			public float startTime;
		}

		readonly Dictionary<int, LayerState> m_Layers = new Dictionary<int, LayerState>();
		readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
		readonly HashSet<int> m_Triggers = new HashSet<int>();
		float m_Speed = 1f;

		/// <summary>Playback speed of every layer; changing it keeps each state's progress.</summary>
		public float speed
		{
			get { return m_Speed; }
			set
			{
				foreach (LayerState s in m_Layers.Values)
				{
					s.baseNormalized = Normalized(s);
					s.startTime = Time.time;
				}
				m_Speed = value;
			}
		}

		/// <summary>Unity's hash of a state or parameter name (CRC-32 of its UTF-8 bytes).</summary>
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? string.Empty))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
				{
					crc = ((crc & 1) != 0) ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
				}
			}
			return (int)~crc;
		}

		float Normalized(LayerState s)
		{
			return s.baseNormalized + (Time.time - s.startTime) * m_Speed / StateLength;
		}

		LayerState Layer(int layer)
		{
			LayerState s;
			if (!m_Layers.TryGetValue(layer, out s))
			{
				s = new LayerState();
				s.startTime = Time.time;
				m_Layers[layer] = s;
			}
			return s;
		}

		public void Play(string stateName)
		{
			Play(StringToHash(stateName), -1, float.NegativeInfinity);
		}

		public void Play(string stateName, int layer)
		{
			Play(StringToHash(stateName), layer, float.NegativeInfinity);
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			Play(StringToHash(stateName), layer, normalizedTime);
		}

		/// <summary>
		/// Plays the state on the layer (-1: layer 0) from normalizedTime; negative infinity restarts a new state and keeps a
		/// state already playing where it is.
		/// </summary>
		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			LayerState s = Layer((layer < 0) ? 0 : layer);
			if (float.IsNegativeInfinity(normalizedTime))
			{
				if (s.hash == stateNameHash)
				{
					return;
				}
				normalizedTime = 0f;
			}
			s.hash = stateNameHash;
			s.baseNormalized = normalizedTime;
			s.startTime = Time.time;
		}

		/// <summary>The state the layer plays and its progress.</summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			LayerState s = Layer(layerIndex);
			AnimatorStateInfo info = new AnimatorStateInfo();
			info.nameHash = s.hash;
			info.normalizedTime = Normalized(s);
			info.length = StateLength;
			return info;
		}

		public void SetBool(string name, bool value)
		{
			m_Bools[StringToHash(name)] = value;
		}

		public void SetTrigger(string name)
		{
			m_Triggers.Add(StringToHash(name));
		}

		public void ResetTrigger(string name)
		{
			m_Triggers.Remove(StringToHash(name));
		}

		internal override void CopyEngineState(Component source)
		{
			base.CopyEngineState(source);
			EngineFieldCopy.Copy(typeof(Animator), source, this);
		}
	}
}
