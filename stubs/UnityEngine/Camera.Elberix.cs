// Stand-in for UnityEngine.Camera (ElbeRix's part): the component image effects sit on; its members are the engine part's.
namespace UnityEngine
{
	public partial class Camera : Behaviour
	{
	}
}
