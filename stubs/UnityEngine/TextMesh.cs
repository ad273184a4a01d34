// Stand-in for UnityEngine.TextMesh: 3D text (held, not rendered).
namespace UnityEngine
{
	/// <summary>3D text; keeps its text and colour.</summary>
	public sealed partial class TextMesh : Component
	{
		public string text { get; set; }
		public Color color { get; set; } = Color.white;

		internal override void CopyEngineState(Component source)
		{
			base.CopyEngineState(source);
			EngineFieldCopy.Copy(typeof(TextMesh), source, this);
		}
	}
}
