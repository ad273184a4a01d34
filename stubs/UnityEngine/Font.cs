// Stand-in for UnityEngine.Font: a dynamic (OS) font, known by name.
namespace UnityEngine
{
	/// <summary>Font asset; only its name is kept.</summary>
	public sealed partial class Font : Object
	{
	}
}
