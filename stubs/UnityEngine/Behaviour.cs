// Stand-in for UnityEngine.Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
	/// <summary>
	/// A component with an enabled flag; MonoBehaviours get OnEnable/OnDisable when it changes on an active object.
	/// </summary>
	public partial class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
				{
					return;
				}
				bool wasLive = EngineRuntime.IsLive(this);
				m_Enabled = value;
				EngineRuntime.EnabledChanged(this, wasLive);
			}
		}

		/// <summary>True when enabled and its GameObject is active in the hierarchy.</summary>
		public bool isActiveAndEnabled
		{
			get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; }
		}

		/// <summary>Engine work when the component becomes live (enabled on an active object).</summary>
		internal virtual void EngineEnable()
		{
		}

		/// <summary>Engine work when the component stops being live.</summary>
		internal virtual void EngineDisable()
		{
		}

		internal override void CopyEngineState(Component source)
		{
			m_Enabled = ((Behaviour)source).m_Enabled;
		}

		/// <summary>Work the engine itself does for this component each frame, between Update and LateUpdate (animation ...).</summary>
		internal virtual void EngineTick(float deltaTime)
		{
		}
	}
}
