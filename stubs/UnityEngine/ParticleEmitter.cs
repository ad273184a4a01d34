// Stand-in for UnityEngine.ParticleEmitter: the legacy particle emitter (settings only).
namespace UnityEngine
{
	/// <summary>Legacy particle emitter; keeps whether it emits.</summary>
	public partial class ParticleEmitter : Component
	{
		public bool emit = true;

		internal override void CopyEngineState(Component source)
		{
			base.CopyEngineState(source);
			EngineFieldCopy.Copy(typeof(ParticleEmitter), source, this);
		}
	}
}
