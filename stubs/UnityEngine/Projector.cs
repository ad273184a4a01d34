// Stand-in for UnityEngine.Projector: projects a material onto the scene (held, not rendered).
namespace UnityEngine
{
	/// <summary>Projector; keeps its material.</summary>
	public sealed partial class Projector : Behaviour
	{
		public Material material { get; set; }

		internal override void CopyEngineState(Component source)
		{
			base.CopyEngineState(source);
			EngineFieldCopy.Copy(typeof(Projector), source, this);
		}
	}
}
