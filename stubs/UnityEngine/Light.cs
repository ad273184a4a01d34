// Stand-in for UnityEngine.Light: a light's settings (held, not rendered).
namespace UnityEngine
{
	/// <summary>Light source; keeps its colour, intensity and range.</summary>
	public partial class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
		public float range = 10f;

		internal override void CopyEngineState(Component source)
		{
			base.CopyEngineState(source);
			EngineFieldCopy.Copy(typeof(Light), source, this);
		}
	}
}
