// Stand-in for UnityEngine.GameObject (members the game calls): the Unity 3.x active getter.
namespace UnityEngine
{
	public partial class GameObject
	{
		/// <summary>Unity 3.x name of <see cref="activeInHierarchy"/>.</summary>
		public bool GetActive()
		{
			return activeInHierarchy;
		}
	}
}
